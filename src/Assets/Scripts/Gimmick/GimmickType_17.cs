/*
 * Moves a SyurikenSet child across with AccrossTo and switches four particle systems on and off
 * around that motion. Awake attaches two trail instances to the set, half a unit left and right of
 * its centre, and looks up the SmokeEffect and SplatEffect children. The strings passed to
 * AccrossTo name PlayParticle and EndPartile, so those methods must keep exactly these names.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickType_17 : MoveGimmickTypeAbstract
{
    GameObject m_ChildObject;
    private Vector3 m_ChildDefaultPosition;

    private ParticleSystem m_SmokeEffect;
    private ParticleSystem m_SplatEffect;
    private ParticleSystem m_syurikenTrailParticle1;
    private ParticleSystem m_syurikenTrailParticle2;


    private void Awake()
    {
        m_ChildObject = transform.Find("SyurikenSet").gameObject;
        m_ChildDefaultPosition = m_ChildObject.transform.localPosition;

        GameObject trailGameObject1 =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject.transform.position + Vector3.left * 0.5f, Quaternion.identity) as GameObject;
        trailGameObject1.transform.parent = m_ChildObject.transform;
        // Kept so that emission on each trail can be switched in PlayParticle and EndPartile.
        m_syurikenTrailParticle1 = trailGameObject1.GetComponent<ParticleSystem>();

        GameObject trailGameObject2 =
            Instantiate(GimmickManager.I.SyurikenTrailPrefab, m_ChildObject.transform.position + Vector3.right * 0.5f, Quaternion.identity) as GameObject;
        trailGameObject2.transform.parent = m_ChildObject.transform;
        m_syurikenTrailParticle2 = trailGameObject2.GetComponent<ParticleSystem>();

        m_SmokeEffect = transform.Find("SmokeEffect").GetComponent<ParticleSystem>();
        m_SplatEffect = transform.Find("SplatEffect").GetComponent<ParticleSystem>();

        m_ItemPositions = new List<Vector3>(){
           new Vector3(-1.7f,1.5f,0), new Vector3(-1.7f,-1.5f,0),
           new Vector3(0,1.5f,0), new Vector3(0,-1.5f,0),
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
            // Uses 5 for N and -5 for any other reverse value. Both calls pass the same two
            // callback names.
            AccrossTo(m_ChildObject, 5, true, "PlayParticle", "EndPartile");
        }
        else
        {
            AccrossTo(m_ChildObject, -5, true, "PlayParticle", "EndPartile");
        }
    }

    /// <summary>
    /// Play is called before emission is enabled, so the smoke and splat systems start even if they
    /// were stopped. The trails are only re-enabled, not restarted.
    /// </summary>
    private void PlayParticle()
    {
        m_SmokeEffect.Play();
        m_SplatEffect.Play();
        m_SmokeEffect.enableEmission  = true;
        m_SplatEffect.enableEmission  = true;
        m_syurikenTrailParticle1.enableEmission = true;
        m_syurikenTrailParticle2.enableEmission = true;
    }

    /// <summary>
    /// Only emission is turned off, so particles already emitted finish their lifetime instead of
    /// vanishing. A later PlayParticle can turn emission on again.
    /// </summary>
    private void EndPartile()
    {
        m_SmokeEffect.enableEmission = false;
        m_SplatEffect.enableEmission = false;
        m_syurikenTrailParticle1.enableEmission = false;
        m_syurikenTrailParticle2.enableEmission = false;
    }
}
