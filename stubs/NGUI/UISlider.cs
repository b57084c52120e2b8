// Stand-in for NGUI's UISlider, written from the scripts' calls: a value kept in 0..1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue;

    public float sliderValue
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
