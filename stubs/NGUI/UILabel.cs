// Stand-in for NGUI's UILabel, written from the scripts' calls: holds its text.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
}
