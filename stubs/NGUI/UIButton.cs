// Stand-in for NGUI's UIButton, written from the scripts' calls: only fetched as a component.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
