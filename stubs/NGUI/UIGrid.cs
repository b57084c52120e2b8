// Stand-in for NGUI's UIGrid, written from the scripts' calls: lays its children out in a row,
// one cellWidth apart along x.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool repositionNow;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.localPosition = new Vector3(cellWidth * i, 0f, child.localPosition.z);
        }
    }
}
