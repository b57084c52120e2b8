// Stand-in for NGUI's UIAtlas, written from the scripts' calls: its name is its GameObject's.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
