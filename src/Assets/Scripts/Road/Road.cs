/*
 * A road segment that, when recycled through UpdateRoad, clears what sat on it and asks
 * GimmickManager for a new gimmick. Children whose names contain both Gimmick and Bonus, and
 * children tagged Item, are destroyed; another Gimmick child is handed back through
 * ReleaseGimmick.
 */
using UnityEngine;
public class Road : MonoBehaviour
{
    [SerializeField]
    private BackGround m_BackgroundPrefab = null;

    [SerializeField]
    private BackGround m_ClearedPrefab = null;

    private BackGround m_CreatedBackground;

    private SpriteRenderer m_CreatedBackgroundSprite;
    private SpriteRenderer m_BackgroundPrefabSprite;
    private SpriteRenderer m_ClearedPrefabSprite;

    public void Init()
    {
    }

    public void UpdateRoad()
    {
        // Holds a single object, so if several non-bonus gimmicks are children, only the last one
        // visited is released.
        GameObject releaseGimmickObject = null;

        foreach (Transform child in this.transform)
        {
            if (child.name.IndexOf("Gimmick") >= 0)
            {
                if (child.name.IndexOf("Bonus") >= 0)
                {
                    // Destroy takes effect at the end of the frame, so the child list is not
                    // altered during this loop.
                    Destroy(child.gameObject);
                }
                else if (child.name == "Gimmick_CLEAR")
                {
                    releaseGimmickObject = child.gameObject;
                }
                else
                {
                    releaseGimmickObject = child.gameObject;
                }
            }
            else if (child.tag == "Item")
            {
                Destroy(child.gameObject);
            }
            else
            {

            }
        }

        if (releaseGimmickObject != null)
        {
            GimmickManager.I.ReleaseGimmick(releaseGimmickObject);
        }
        // A new gimmick is requested even when nothing was released.
        GimmickManager.I.Create(this);
    }

    public void ChangeClearedBackground()
    {
    }

    public void ResetBackground()
    {
    }
}
