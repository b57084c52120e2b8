// Stand-in for NGUI's SpringPanel, written from the scripts' calls: springs its object's
// localPosition to target, then turns itself off and calls onFinished.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    public OnFinished onFinished { get; set; }

    // Closer than this to the target, the object snaps onto it.
    const float SnapDistance = 0.5f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Transform t = transform;
        // A stronger spring covers more of the remaining distance each second.
        float step = 1f - (float)Math.Exp(-strength * Time.deltaTime);
        Vector3 pos = Vector3.Lerp(t.localPosition, target, step);
        if (Vector3.Distance(pos, target) > SnapDistance)
        {
            t.localPosition = pos;
            return;
        }
        t.localPosition = target;
        enabled = false;
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
