/*
 * One Syuriken child with a trail orbits a point half a cell beside the gimmick. CreateGimmick
 * restores the child's Awake position, calls ResetCacheData and parents the gimmick. It then
 * shifts the child and the centre together before calling CircleMove.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_6 : MoveGimmickTypeAbstract
{
    // 中心で回る手裏剣
    GameObject m_ChildObject;

    private Vector3 m_ChildDefaultPosition;

    private void Awake()
    {
        m_ChildObject = transform.Find("Syuriken").gameObject;

        m_ChildDefaultPosition = m_ChildObject.transform.localPosition;

        GameObject trailGameObject =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject.transform.position, Quaternion.identity) as GameObject;
        trailGameObject.transform.parent = m_ChildObject.transform;

        m_ItemPositions = new List<Vector3>(){
            new Vector3(-1.7f,-1.7f,0),new Vector3(-1.7f,1.7f,0),
            new Vector3(0,1.5f,0),new Vector3(0,-1.5f,0),
            new Vector3(-1.7f,0,0),new Vector3(0,0,0)
        };
    }

    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        m_ChildObject.transform.localPosition = m_ChildDefaultPosition;

        // Called before SetParent and CircleMove, the same order as in GimmickType_5.
        ResetCacheData();

        SetParent(parent);

        MoveStart(reverse);
    }

    private void MoveStart(GimmickReverse reverse)
    {
        if (reverse == GimmickReverse.N)
        {
            // 位置がスレスレの為、少しずらして動作させる
            var moveVec = new Vector3(-0.85f, 0f, 0f); // 1/2のマス
            m_ChildObject.transform.position += moveVec;
            // The centre is the gimmick's world position plus the same shift, so the child keeps
            // its original offset from it. For example, a gimmick at (4,0,0) and a child at
            // (4,1,0) become a centre at (3.15,0,0) and a child at (3.15,1,0). N turns -230, any
            // other value +230.
            CircleMove(m_ChildObject, transform.position + moveVec, -230f, true, 15);
        }
        else
        {
            // 位置がスレスレの為、少しずらして動作させる
            var moveVec = new Vector3(0.85f, 0f, 0f); // 1/2のマス
            m_ChildObject.transform.position += moveVec;
            CircleMove(m_ChildObject, transform.position + moveVec, 230f, true, 15);
        }
    }
}
