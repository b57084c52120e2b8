// Stand-in for NGUI's UIEventListener, written from the scripts' calls. The host clicks a button
// by calling UIEventListener.Get(btn).onClick(btn), as NGUI's camera would.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    // Properties, so that cloning an object does not copy the handlers (the engine does not keep them).
    public VoidDelegate onClick { get; set; }
    public VectorDelegate onDrag { get; set; }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}
