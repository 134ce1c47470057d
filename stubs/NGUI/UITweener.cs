// Stand-in for NGUI's UITweener and TweenScale: a linear ping-pong between from and to while enabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    float mFactor;
    float mDirection = 1f;

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        mFactor += mDirection * (duration > 0f ? delta / duration : 1f);
        if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
        if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}
