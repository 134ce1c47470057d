using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 忍者選択画面
/// 想定する階層:
///   UIChangeNinja
///     └ スクロールビュー
///         └ リストの親 (NinjaManager.m_ListObjectParent)
///             └ 忍者ごとのリスト項目 (名前 = NinjaInfo.ObjectName, Animator, BoxCollider,
///                 UIButtonMessage: target = この画面, functionName = "OnPushNinja")
///                 └ 解放ボタン (UIUnlockNinja, UIButton -> UIUnlockNinja.UnlockNinja)
/// </summary>
public class UIChangeNinja : UIController
{
    [SerializeField]
    private UILabel m_ItemCount;

    public override void Open()
    {
        base.Open();
        UpdateItemCount();
        // Both are redone on each open, so items gained or spent elsewhere show here.
        UpdateUnlockableEffect();
    }

    /// <summary> 所持アイテム数の表示 </summary>
    public void UpdateItemCount()
    {
        // The label is optional; without it the count is simply not shown.
        if (m_ItemCount != null)
        {
            m_ItemCount.text = GameController.I.ItemCount.ToString();
        }
    }

    /// <summary> アイテムで解放できる忍者に解放マークを出す </summary>
    public void UpdateUnlockableEffect()
    {
        int itemCount = GameController.I.ItemCount;
        foreach (NinjaInfo info in NinjaManager.I.NinjaInfoMap.Values)
        {
            // Ninjas with no list item on this screen are skipped.
            if (info.ListObject == null)
            {
                continue;
            }
            // All three must hold: still locked, an item unlock, and the cost within the items
            // held; Target 100 with 130 items gives true.
            bool canUnlock = !info.IsUnlocked && info.Type == UnlockType.ITEM && info.Target <= itemCount;
            // true takes inactive children too, so a button hidden earlier is found and can be
            // shown again.
            foreach (UIUnlockNinja unlock in info.ListObject.GetComponentsInChildren<UIUnlockNinja>(true))
            {
                // 解放済みの忍者には解放ボタンを出さない
                unlock.gameObject.SetActive(!info.IsUnlocked);
                if (canUnlock)
                {
                    unlock.MoveUnlockableObjects();
                }
                else
                {
                    unlock.ResetUnlockableObjects();
                }
            }
        }
    }

    /// <summary> 忍者を選ぶ(解放済みのみ)。選んだらメニューへ戻る </summary>
    private void OnPushNinja(GameObject button)
    {
        foreach (KeyValuePair<NinjaType, NinjaInfo> pair in NinjaManager.I.NinjaInfoMap)
        {
            // The list item sent by UIButtonMessage is matched by reference; a button matching no
            // ninja does nothing.
            if (pair.Value.ListObject != button)
            {
                continue;
            }
            // A locked ninja is not chosen and the screen stays.
            if (!pair.Value.IsUnlocked)
            {
                return;
            }
            // pair is a new variable on each foreach pass, so the callback keeps this ninja's key.
            OnButtonPush(() =>
            {
                GameController.I.CurrentNinjaType = pair.Key;
                App.State.Change(ApplicationManager.STATE.MENU);
            });
            return;
        }
    }

    private void OnPushBack()
    {
        OnButtonPush(() =>
        {
            App.State.Change(ApplicationManager.STATE.MENU);
        });
    }
}
