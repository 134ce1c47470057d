/*
 * Restores the Dragon child to its Awake position, parents the gimmick and starts DragonMoveTo,
 * with +1 for GimmickReverse.N and -1 for any other value.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_4 : MoveGimmickTypeAbstract
{
    // Ｔ字型に曲がる竜
    GameObject m_ChildObject;
    private Vector3 m_ChildDefaultPosition;

    private void Awake()
    {
        m_ChildObject = transform.Find("Dragon").gameObject;
        m_ChildDefaultPosition = m_ChildObject.transform.localPosition;

        m_ItemPositions = new List<Vector3>(){
            new Vector3(0,0,0),
            new Vector3(0,-1.7f,0),new Vector3(0,1.7f,0),
            new Vector3(-1.7f,-2f,0),new Vector3(-1.7f,2f,0)
        };
    }

    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        // Reset on every call so a reused gimmick does not start from where the previous motion
        // ended.
        m_ChildObject.transform.localPosition = m_ChildDefaultPosition;

        SetParent(parent);

        MoveStart(reverse);
    }

    private void MoveStart(GimmickReverse reverse)
    {
        if (reverse == GimmickReverse.N)
        {
            DragonMoveTo(m_ChildObject, 1, false, 0f);
        }
        else
        {
            DragonMoveTo(m_ChildObject, -1, false, 0f);
        }
    }
}
