// Stand-in for NGUI's UIButton, written from the scripts' calls: a button that can be turned off.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}
