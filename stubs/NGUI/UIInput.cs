// Stand-in for NGUI's UIInput, written from the scripts' calls: its text is shown on its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    [SerializeField] string mText = "";

    public string text
    {
        get { return mText; }
        set
        {
            mText = value;
            if (label != null)
            {
                label.text = value;
            }
        }
    }
}
