/*
 * Handles a lane's unlock button and its highlight. On press, the ninja whose ObjectName equals
 * the lane object's name is unlocked through NinjaManager. On success the button is hidden, the
 * lane Animator gets START, and the UIChangeNinja counts and effects are refreshed.
 * MoveUnlockableObjects and ResetUnlockableObjects switch the highlight sprites, tweens, sound and
 * button scaling on or off together.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 解放レーンに付けるスクリプト
/// </summary>
public class UIUnlockNinja : UIController
{

    [SerializeField]
    private List<UITweener> m_UnlockableTweens;
    [SerializeField]
    private List<UISprite> m_UnlockableSprites;

    private GameObject m_ParentNinjaObject;

    /// <summary>
    /// 開くボタンが押されたとき忍者を解禁する
    /// </summary>
    public void UnlockNinja() {
        OnButtonPush(() => {
            var uiButtonTransform = UIButton.current.transform;
            var laneParent = uiButtonTransform.parent;
            // Assumes UIChangeNinja sits four parents above the lane object.
            var changeNinja = laneParent.parent.parent.parent.GetComponent<UIChangeNinja>();

            foreach (var ninjaPair in NinjaManager.I.NinjaInfoMap) {
                var ninjaInfo = ninjaPair.Value;
                if (ninjaInfo.ObjectName == laneParent.name) {
                    if (NinjaManager.I.UnlockNinja(ninjaPair.Key)) {
                        UIButton.current.gameObject.SetActive(false);
                        laneParent.gameObject.GetComponent<Animator>().SetTrigger("START");

                        ResetUnlockableObjects();
                        changeNinja.UpdateItemCount();
                        changeNinja.UpdateUnlockableEffect();
                    }
                    // Stops at the first name match whether or not the unlock succeeded, so later
                    // entries are never tried.
                    break;
                }
            }
        });
    }

    /// <summary>
    /// 開放演出の移動の時に使われる
    /// </summary>
    public void MoveUnlockableObjects() {
        m_UnlockableSprites.ForEach(o => o.enabled = true);
        m_UnlockableTweens.ForEach(t => t.enabled = true);
        GetComponent<UIPlaySound>().enabled = true;
        GetComponent<UIButtonScale>().enabled = true;
    }

    /// <summary>
    /// アニメーションでOpening_SelectedがOff状態にする
    /// </summary>
    public void ResetUnlockableObjects() {
        m_UnlockableSprites.ForEach(o => o.enabled = false);
        // Scale is reset to one so a tween stopped partway does not leave the object resized.
        m_UnlockableTweens.ForEach(t => { t.enabled = false; t.transform.localScale = Vector3.one; });
        GetComponent<UIPlaySound>().enabled = false;
        GetComponent<UIButtonScale>().enabled = false;
    }
}
