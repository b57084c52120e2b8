// Stand-in for NGUI's UITweener, written from the scripts' calls: runs a tween over duration
// (scaled time), then turns itself off and calls onFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public delegate void OnFinished(UITweener tween);

    public float duration = 1f;

    public OnFinished onFinished { get; set; }

    float mFactor;

    // Starts again from the beginning; Begin clears onFinished.
    protected void Restart(float duration)
    {
        this.duration = duration;
        mFactor = 0f;
        onFinished = null;
        enabled = true;
    }

    // Applies the tween at factor 0..1.
    protected abstract void OnUpdate(float factor);

    void Update()
    {
        mFactor = duration > 0f ? mFactor + Time.deltaTime / duration : 1f;
        if (mFactor < 1f)
        {
            OnUpdate(mFactor);
            return;
        }
        mFactor = 1f;
        OnUpdate(1f);
        enabled = false;
        // A handler may Begin again on this object.
        OnFinished handler = onFinished;
        if (handler != null)
        {
            handler(this);
        }
    }
}
