/*
 * Static gimmick offering two item spots 1.5 above and below its road's origin; creating it only
 * attaches it to the road.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * GimmickType1のプリハブクラス
 */
public class GimmickType_1 : GimmickTypeAbstract
{
    void Awake() {
		m_ItemPositions = new List<Vector3>() 
		{
            new Vector3(0f, 1.5f, 0f),
            new Vector3(0f, -1.5f, 0f),
		};
	}

    public override void CreateGimmick( GameObject parent, GimmickReverse reverse )
    {
        // 親を付けてね
        SetParent(parent);
    }
}
