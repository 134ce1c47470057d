/*
 * Two Bamboo children are restored to their Awake positions, the gimmick is parented, and both are
 * started with BambooMoveTo in the same direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_15 : MoveGimmickTypeAbstract
{
    GameObject m_ChildObject1;
    GameObject m_ChildObject2;
    private Vector3 m_ChildDefaultPosition1;
    private Vector3 m_ChildDefaultPosition2;

    private void Awake()
    {
        m_ChildObject1 = transform.Find("Bamboo1").gameObject;
        m_ChildObject2 = transform.Find("Bamboo2").gameObject;
        m_ChildDefaultPosition1 = m_ChildObject1.transform.localPosition;
        m_ChildDefaultPosition2 = m_ChildObject2.transform.localPosition;

        // Six positions, symmetric about both axes: straight above and below the centre, plus the
        // four corners at x ±1.7 and y ±1.7.
        m_ItemPositions = new List<Vector3>(){
           new Vector3(0,1.7f,0), new Vector3(0, -1.7f,0),
           new Vector3(1.7f,1.7f,0), new Vector3(-1.7f,1.7f,0),
           new Vector3(1.7f,-1.7f,0), new Vector3(-1.7f,-1.7f,0)
        };
    }

    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        m_ChildObject1.transform.localPosition = m_ChildDefaultPosition1;
        m_ChildObject2.transform.localPosition = m_ChildDefaultPosition2;

        SetParent(parent);

        MoveStart(reverse);
    }

    private void MoveStart(GimmickReverse reverse)
    {
        if (reverse == GimmickReverse.N)
        {
            // For N both children get 2, with -1.1f and -1.3f. Otherwise they get -2, with 1.1f
            // and 1.3f. The two children always differ by 0.2 in the fourth argument, and reverse
            // flips every sign.
            BambooMoveTo(m_ChildObject1, 2, false, -1.1f, false);
            BambooMoveTo(m_ChildObject2, 2, false, -1.3f, false);
        }
        else
        {
            BambooMoveTo(m_ChildObject1, -2, false, 1.1f, false);
            BambooMoveTo(m_ChildObject2, -2, false, 1.3f, false);
        }
    }

}
