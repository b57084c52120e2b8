// Stand-in for NGUI's TweenScale, written from the scripts' calls: tweens localScale.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = go.GetComponent<TweenScale>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenScale>();
        }
        tween.from = go.transform.localScale;
        tween.to = scale;
        // A zero duration still waits for the next Update here, whereas NGUI's Begin applies the
        // target scale at once.
        tween.Restart(duration);
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
