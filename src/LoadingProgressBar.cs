using UnityEngine;

public class LoadingProgressBar : MonoBehaviour
{
    private UISlider mUiSlider;

    void Awake()
    {
        mUiSlider = GetComponent<UISlider>();
    }
    void Start()
    {
        // Ticks every 0.5 s after a 0.1 s delay, adding 0.1 each time. The bar stops once a tick
        // starts at 0.8 or more, which is about 0.9 after float rounding.
        InvokeRepeating("AddPbValue", 0.1f, 0.5f);
    }
    private void AddPbValue()
    {
        if (mUiSlider.sliderValue < 0.8)
        {
            mUiSlider.sliderValue += 0.1f;
        }
    }
}
