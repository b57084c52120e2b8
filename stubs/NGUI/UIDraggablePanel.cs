// Stand-in for NGUI's UIDraggablePanel, written from the scripts' calls. Nothing is dragged here;
// whoever ends a drag calls onDragFinished.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished { get; set; }
}
