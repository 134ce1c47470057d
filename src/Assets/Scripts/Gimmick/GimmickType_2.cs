/*
 * A static gimmick. Awake sets four item positions, and CreateGimmick only parents the object,
 * ignoring reverse.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_2 : GimmickTypeAbstract
{
    private void Awake()
    {
        m_ItemPositions = new List<Vector3>(){
            new Vector3(-1.7f,1.5f,0), new Vector3(-1.7f,-1.5f,0),
            new Vector3(0,1.5f,0),new Vector3(0,-1.5f,0)
        };
    }

    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        SetParent(parent);
    }
}
