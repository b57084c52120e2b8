// Stand-in for NGUI's UICenterOnChild, written from the scripts' calls: springs the draggable panel
// above it so that the child nearest the panel's centre sits in the centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished { get; set; }

    GameObject mCenteredObject;
    UIDraggablePanel mDrag;

    const float SpringStrength = 8f;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    void Start()
    {
        // Recentre now and whenever a drag of the panel ends.
        for (Transform t = transform; t != null && mDrag == null; t = t.parent)
        {
            mDrag = t.GetComponent<UIDraggablePanel>();
        }
        if (mDrag != null)
        {
            mDrag.onDragFinished += Recenter;
        }
        Recenter();
    }

    public void Recenter()
    {
        if (mDrag == null)
        {
            return;
        }
        Transform panel = mDrag.transform;
        Transform grid = transform;
        // The view's centre is the panel's unscrolled origin: the panel sits at -p to centre a
        // child at p (in the panel's own space).
        Transform nearest = null;
        Vector3 nearestPos = Vector3.zero;
        float nearestDistance = float.MaxValue;
        for (int i = 0; i < grid.childCount; i++)
        {
            Transform child = grid.GetChild(i);
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            Vector3 p = PositionInPanel(child, panel);
            float distance = Mathf.Abs(p.x + panel.localPosition.x) + Mathf.Abs(p.y + panel.localPosition.y);
            if (distance < nearestDistance)
            {
                nearest = child;
                nearestPos = p;
                nearestDistance = distance;
            }
        }
        if (nearest == null)
        {
            mCenteredObject = null;
            return;
        }
        mCenteredObject = nearest.gameObject;
        Vector3 target = new Vector3(-nearestPos.x, -nearestPos.y, panel.localPosition.z);
        SpringPanel.Begin(panel.gameObject, target, SpringStrength).onFinished = OnSpringFinished;
    }

    static Vector3 PositionInPanel(Transform child, Transform panel)
    {
        Vector3 p = child.localPosition;
        for (Transform t = child.parent; t != null && t != panel; t = t.parent)
        {
            Vector3 s = t.localScale;
            p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
        }
        return p;
    }

    void OnSpringFinished()
    {
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
