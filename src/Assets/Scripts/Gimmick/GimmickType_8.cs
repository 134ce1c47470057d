/*
 * Same structure as GimmickType_7: a SyurikenSet child with two trails half a unit left and right
 * of its centre. It is reset to its Awake position, the gimmick is parented, and MoveTo starts it
 * with 2 for N and -2 otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_8 : MoveGimmickTypeAbstract
{
    // 横に動く手裏剣
    GameObject m_ChildObject;
    private Vector3 m_ChildDefaultPosition;

    private void Awake()
    {
        m_ChildObject = transform.Find("SyurikenSet").gameObject;

        m_ChildDefaultPosition = m_ChildObject.transform.localPosition;

        // The trails are built once here and parented to the set, so they travel with it on every
        // later spawn.
        GameObject trailGameObject1 =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject.transform.position + Vector3.left * 0.5f, Quaternion.identity) as GameObject;
        trailGameObject1.transform.parent = m_ChildObject.transform;

        GameObject trailGameObject2 =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject.transform.position + Vector3.right * 0.5f, Quaternion.identity) as GameObject;
        trailGameObject2.transform.parent = m_ChildObject.transform;


        // Six positions at x -1.7, 0 and 1.7, each with y 1.5 and -1.5.
        m_ItemPositions = new List<Vector3>(){
           new Vector3(-1.7f,1.5f,0), new Vector3(-1.7f,-1.5f,0),
           new Vector3(0,-1.5f,0), new Vector3(0,1.5f,0),
           new Vector3(1.7f,1.5f,0), new Vector3(1.7f,-1.5f,0)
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
            // Reverse flips only the sign of the second argument. The third argument stays true in
            // both branches.
            MoveTo(m_ChildObject, 2, true);
        }
        else
        {
            MoveTo(m_ChildObject, -2, true);
        }
    }
}
