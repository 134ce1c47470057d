// Replacement of NGUI's UITweener and TweenScale: a linear ping-pong between from and to while enabled, in unscaled time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float mFactor;
    float mDirection = 1f;

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    void Update()
    {
        mFactor += mDirection * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f);
        // Always ping-pongs here, whereas NGUI's UITweener plays once by default unless its style
        // is set to loop or ping-pong.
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
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
