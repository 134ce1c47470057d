/*
 * Two children, Syuriken1 and Syuriken2, each get a trail in Awake and their own cached start
 * position. CreateGimmick ignores reverse. It parents the gimmick, and MoveStart resets both
 * children and launches them with DiagonalMoveTo, using mirrored second arguments of 2 and -2.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_14 : MoveGimmickTypeAbstract
{
    GameObject m_ChildObject1;
    GameObject m_ChildObject2;

    private Vector3 m_ChildDefaultPosition1;
    private Vector3 m_ChildDefaultPosition2;

    private void Awake()
    {
        m_ChildObject1 = transform.Find("Syuriken1").gameObject;
        m_ChildObject2 = transform.Find("Syuriken2").gameObject;

        m_ChildDefaultPosition1 = m_ChildObject1.transform.localPosition;
        m_ChildDefaultPosition2 = m_ChildObject2.transform.localPosition;

        GameObject trailGameObject1 =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject1.transform.position, Quaternion.identity) as GameObject;
        trailGameObject1.transform.parent = m_ChildObject1.transform;

        GameObject trailGameObject2 =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject2.transform.position, Quaternion.identity) as GameObject;
        trailGameObject2.transform.parent = m_ChildObject2.transform;

        m_ItemPositions = new List<Vector3>(){
            new Vector3(-1.7f,0,0),new Vector3(1.7f,0,0),
            new Vector3(0,-2.55f,0),
            new Vector3(-1.7f,-1.95f,0),
            new Vector3(-1.7f,-3.15f,0),new Vector3(-1.7f,-5.1f,0),new Vector3(1.7f,-5.1f,0)
        };
    }

    /// <summary>
    /// reverse is unused, so both orientations produce the same motion.
    /// </summary>
    public override void CreateGimmick(GameObject parent, GimmickReverse reverse)
    {
        SetParent(parent);

        MoveStart();
    }

    private void MoveStart()
    {
        m_ChildObject1.transform.localPosition = m_ChildDefaultPosition1;
        // The last argument is a fresh random float on every call, from 0 to 0.1 here and from 0
        // to 0.5 for the second child, so it differs between spawns.
        DiagonalMoveTo(m_ChildObject1, -3, 2, true, 15, false, Random.Range(0f, 0.1f));


        m_ChildObject2.transform.localPosition = m_ChildDefaultPosition2;
        // Unlike the first child's call, this one passes true as the sixth argument.
        DiagonalMoveTo(m_ChildObject2, -3, -2, true, 15, true, Random.Range(0f, 0.5f));
    }

}
