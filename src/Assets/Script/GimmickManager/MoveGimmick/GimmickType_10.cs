/*
 * Moving gimmick that drives its Syuriken child diagonally. The child's start offset is captured
 * once in Awake and restored each time CreateGimmick places the instance, so pooled reuse starts
 * from the same spot.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_10 : MoveGimmickTypeAbstract
{
    private GameObject m_ChildObject;
    private Vector3 m_ChildDefaultPosition;


    void Awake()
	{
        m_ChildObject = this.transform.Find("Syuriken").gameObject;
		m_ChildDefaultPosition = m_ChildObject.transform.localPosition;

        // 軌跡パーティクルの生成
        GameObject trailGeneric = Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject.transform.position, Quaternion.identity) as GameObject;
        // Each instance makes its trail once, and the trail follows the child because it is
        // parented to it.
        trailGeneric.transform.parent = m_ChildObject.transform;

        m_ItemPositions = new List<Vector3>()
        {
            new Vector3(-1.7f, 0f, 0f),
            new Vector3(-1.7f, -3.2f, 0f),
            new Vector3(0f, 1.5f, 0f),
            new Vector3(0f, -1.5f, 0f),
        };
	}

    public override void CreateGimmick( GameObject parent, GimmickReverse reverse )
    {
        // 初期化
        m_ChildObject.transform.localPosition = m_ChildDefaultPosition;

        // 親を付けてね
        SetParent( parent );

        // 動かす
        MoveStart( reverse );
    }

    private void MoveStart( GimmickReverse reverse )
    {
        // R flips only the second direction argument.
        if ( reverse == GimmickReverse.N )
        {
            DiagonalMoveTo(m_ChildObject, -1, -1, true, 7, false, 0f);
        }
        else
        {
            DiagonalMoveTo(m_ChildObject, -1, 1, true, 7, false, 0f);
        }
    }
}
