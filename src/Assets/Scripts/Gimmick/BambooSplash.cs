/*
 * Fires the animator's PLAY trigger when a collider whose name contains "Bamboo" enters, and
 * NORMAL when it leaves.
 */
using UnityEngine;
public class BambooSplash : MonoBehaviour
{
    public Animator BambooSplashAnimator;
    private bool m_IsPlaying = false;

    void OnTriggerEnter2D(Collider2D collider)
    {
        // A substring match, so instance names such as "Bamboo(Clone)" also count.
        if (collider.name.IndexOf("Bamboo") >= 0)
        {
            m_IsPlaying = true;
            this.BambooSplashAnimator.SetTrigger("PLAY");
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name.IndexOf("Bamboo") >= 0)
        {
            m_IsPlaying = false;
            this.BambooSplashAnimator.SetTrigger("NORMAL");
        }
    }
}
