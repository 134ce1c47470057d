/*
 * Drives a revive effect made of three particle systems and two halo transforms found under this
 * object; Init must run before Play or Stop, and it leaves the object inactive until Play.
 */
using UnityEngine;

public class RevivedEffect : MonoBehaviour
{
	private ParticleSystem m_HeartRing = null;
	private ParticleSystem m_HeartGlitter = null;
	private ParticleSystem m_HeartGlitterColor = null;
	private Transform m_Halo1 = null;
	private Transform m_Halo2 = null;

	public void Init()
	{
		Transform target = transform.FindChild("Effect_HeartRing");
		if (target != null)
		{
			m_HeartRing = target.GetComponent<ParticleSystem>();
		}
        
		// The glitter systems are children of the heart ring rather than of this object, so they
		// are looked up only through the ring.
		if (m_HeartRing != null)
		{
			target = m_HeartRing.transform.FindChild("Effect_HeartGlitter");
		}
		if (target != null)
		{
			m_HeartGlitter = target.GetComponent<ParticleSystem>();
		}
        
		if (m_HeartRing != null)
		{
			target = m_HeartRing.transform.FindChild("Effect_HeartGlitterColor");
		}
		if (target != null)
		{
			m_HeartGlitterColor = target.GetComponent<ParticleSystem>();
		}

		m_Halo1 = transform.FindChild("Halo1");
		m_Halo2 = transform.FindChild("Halo2");

		gameObject.SetActive(false);
	}

	public void Play()
	{
		m_HeartRing.Clear();
		// Play(false) starts only the ring itself, so each glitter system is started by its own
		// call.
		m_HeartRing.Play(false);
		m_HeartGlitter.Play(false);
		m_HeartGlitterColor.Play(false);

		gameObject.SetActive(true);
	}

	public void Stop()
	{
		// Clear(true) also clears child systems, while Stop(false) stops only the ring, hence the
		// explicit stops of both glitter systems.
		m_HeartRing.Clear(true);
		m_HeartRing.Stop(false);
		m_HeartGlitter.Stop(false);
		m_HeartGlitterColor.Stop(false);

		gameObject.SetActive(false);
	}
}
