/*
 * Two Syuriken children, each with a trail, circle around a point offset one cell from the
 * gimmick. CreateGimmick restores their Awake positions, calls ResetCacheData and parents the
 * gimmick. MoveStart then shifts both children and the centre by the same vector before starting
 * CircleMove.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_5 : MoveGimmickTypeAbstract
{
    // 中心で回転する水車歯車


    GameObject m_ChildObject1;
    GameObject m_ChildObject2;

    private Vector3 m_ChildDefaultPosition1;
    private Vector3 m_ChildDefaultPosition2;

    GameObject m_Gimmick;

    private void Awake()
    {
        m_ChildObject1 = transform.FindChild("Syuriken1").gameObject;
        m_ChildObject2 = transform.FindChild("Syuriken2").gameObject;

        m_ChildDefaultPosition1 = m_ChildObject1.transform.localPosition;
        m_ChildDefaultPosition2 = m_ChildObject2.transform.localPosition;

        GameObject trailGameObject1 =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject1.transform.position, Quaternion.identity) as GameObject;
        trailGameObject1.transform.parent = m_ChildObject1.transform;

        GameObject trailGameObject2 =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject2.transform.position, Quaternion.identity) as GameObject;
        trailGameObject2.transform.parent = m_ChildObject2.transform;

        m_ItemPositions = new List<Vector3>(){
            new Vector3(-1.7f,0,0),
            new Vector3(-1.7f,2.5f,0),new Vector3(-1.7f,-2.5f,0),
            new Vector3(-1.7f,0.8f,0),new Vector3(-1.7f,-0.8f,0),
            new Vector3(0,2.2f,0),new Vector3(0,-2.2f,0)
        };
    }

    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        m_ChildObject1.transform.localPosition = m_ChildDefaultPosition1;
        m_ChildObject2.transform.localPosition = m_ChildDefaultPosition2;

        // Called before any CircleMove starts, as in GimmickType_6, the other CircleMove user
        // here.
        ResetCacheData();

        SetParent(parent);

        MoveStart(reverse);
    }

    private void MoveStart(GimmickReverse reverse)
    {
        if (reverse == GimmickReverse.N)
        {
            // 位置がスレスレの為、少しずらして動作させる
            var moveVec = new Vector3(-1.7f, 0f, 0f);
            // 1.7 is one cell, twice the 0.85 half cell used in GimmickType_6. The shift is made
            // in world space after SetParent, so it uses the gimmick's new position. For example,
            // a gimmick at (10,0,0) orbits about (8.3,0,0), and a child at (10,2,0) moves to
            // (8.3,2,0), still 2 above the centre.
            var gimmickCenter = transform.position + moveVec;

            m_ChildObject1.transform.position += moveVec;
            // Only the first child gets the extra arguments true and 30. The second child's call
            // leaves them at their defaults.
            CircleMove(m_ChildObject1, gimmickCenter, -140f, true, 30);

            m_ChildObject2.transform.position += moveVec;
            CircleMove(m_ChildObject2, gimmickCenter, -140f);
        }
        else
        {
            // Mirrors the N branch: the centre moves one cell to the right, and the angle is +140
            // instead of -140.
            var moveVec = new Vector3(1.7f, 0f, 0f);
            var gimmickCenter = transform.position + moveVec;

            m_ChildObject1.transform.position += moveVec;
            CircleMove(m_ChildObject1, gimmickCenter, 140f, true, 30);

            m_ChildObject2.transform.position += moveVec;
            CircleMove(m_ChildObject2, gimmickCenter, 140f);
        }
    }
}
