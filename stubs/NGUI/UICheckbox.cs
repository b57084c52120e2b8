// Stand-in for NGUI's UICheckbox, written from the scripts' calls: a checked state, optionally one
// of a radio group (the checkboxes under radioButtonRoot).
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public bool startsChecked;
    public Transform radioButtonRoot;
    bool mChecked;

    public OnStateChange onStateChange { get; set; }

    // Setting a new state fires onStateChange; checking one of a group unchecks the others.
    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (mChecked == value)
            {
                return;
            }
            mChecked = value;
            if (value && radioButtonRoot != null)
            {
                foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
                {
                    if (other != this)
                    {
                        other.isChecked = false;
                    }
                }
            }
            if (onStateChange != null)
            {
                onStateChange(value);
            }
        }
    }

    void Start()
    {
        isChecked = startsChecked;
    }
}
