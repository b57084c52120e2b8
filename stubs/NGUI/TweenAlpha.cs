// Stand-in for NGUI's TweenAlpha, written from the scripts' calls: tweens the alpha of the widgets
// on the object and under it.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenAlpha>();
        }
        UIWidget widget = go.GetComponentInChildren<UIWidget>();
        tween.from = widget != null ? widget.color.a : 1f;
        tween.to = alpha;
        tween.Restart(duration);
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        float alpha = Mathf.Lerp(from, to, factor);
        foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
        {
            Color c = widget.color;
            widget.color = new Color(c.r, c.g, c.b, alpha);
        }
    }
}
