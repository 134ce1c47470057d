/*
 * Restores the Dragon and Dragon_Fire children to their Awake positions and parents the gimmick.
 * After a random wait, it sets the PLAY trigger on the Animator of this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_16 : MoveGimmickTypeAbstract
{
    // 炎を吐く竜

    Animator m_Animator;
    GameObject m_ChildObject;
    GameObject m_FireObject;

    private Vector3 m_ChildDefaultPosition;
    private Vector3 m_FireDefaultPosition;

    private void Awake()
    {
        m_ChildObject = transform.Find("Dragon").gameObject;
        m_FireObject = transform.Find("Dragon_Fire").gameObject;
        // Taken from the root object, not from the Dragon child.
        m_Animator = GetComponent<Animator>();
        m_ChildDefaultPosition = m_ChildObject.transform.localPosition;
        m_FireDefaultPosition = m_FireObject.transform.localPosition;

        m_ItemPositions = new List<Vector3>(){
            new Vector3(-1.7f,1.5f,0),new Vector3(-1.7f,-1.5f,0),
            new Vector3(0,1.5f,0),new Vector3(0,-1.5f,0),
            new Vector3(1.7f,1.5f,0),new Vector3(1.7f,-1.5f,0),
            new Vector3(0,0,0),
            new Vector3(1.7f,0,0)
        };
    }

    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        m_ChildObject.transform.localPosition = m_ChildDefaultPosition;
        m_FireObject.transform.localPosition = m_FireDefaultPosition;

        SetParent(parent);

        MoveStart(reverse);
    }

    private void MoveStart(GimmickReverse reverse)
    {
        // reverse is ignored. The value handed to NinjaUtil.I.SetTimeOut is a random float from
        // 0.4 to 1, drawn anew on each CreateGimmick.
        NinjaUtil.I.SetTimeOut(Random.Range(0.4f, 1f), () =>
        {
            // The string must match a trigger parameter in the Animator controller, or nothing is
            // triggered.
            m_Animator.SetTrigger("PLAY");
        });
    }
}
