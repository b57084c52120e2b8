// Stand-in for NGUI's UIWidget, written from the scripts' calls: a coloured widget, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}
