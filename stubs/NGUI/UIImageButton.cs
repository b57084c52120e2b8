// Stand-in for NGUI's UIImageButton, written from the scripts' calls: a button that can be turned off.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public bool isEnabled = true;
}
