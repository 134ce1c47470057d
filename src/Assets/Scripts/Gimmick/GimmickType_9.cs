/*
 * Restores a Syuriken child, which carries a trail added in Awake, to its cached position. It then
 * parents the gimmick and starts DiagonalMoveTo.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_9 : MoveGimmickTypeAbstract
{
    GameObject m_ChildObject;
    private Vector3 m_ChildDefaultPosition;

    private void Awake()
    {
        m_ChildObject = transform.Find("Syuriken").gameObject;

        m_ChildDefaultPosition = m_ChildObject.transform.localPosition;

        GameObject trailGameObject =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject.transform.position, Quaternion.identity) as GameObject;
        trailGameObject.transform.parent = m_ChildObject.transform;


        // Four positions. Unlike the other shifted values, (0,0,0) and (0,-3.2,0) lie on the
        // centre column.
        m_ItemPositions = new List<Vector3>(){
                new Vector3(-1.7f,1.5f,0), new Vector3(-1.7f,-1.7f,0),
                new Vector3(0,0,0), new Vector3(0,-3.2f,0)
            };
    }

    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        m_ChildObject.transform.localPosition = m_ChildDefaultPosition;

        SetParent(parent);

        MoveStart(reverse);
    }

    private void MoveStart(GimmickReverse reverse)
    {
        if (reverse == GimmickReverse.N)
        {
            // Same call shape as GimmickType_13 with smaller values: -1, then 1 or -1 for the
            // second argument, and 7 instead of 15. Only the second argument follows reverse.
            DiagonalMoveTo(m_ChildObject, -1, 1, true, 7, false, 0f);
        }
        else
        {
            DiagonalMoveTo(m_ChildObject, -1, -1, true, 7, false, 0f);

        }
    }

}
