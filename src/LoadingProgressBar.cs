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
        // Ticks every 0.5 s after a 0.1 s delay, adding 0.1 each time, up to about 0.9.
        InvokeRepeating("AddPbValue", 0.1f, 0.5f);
    }
    private void AddPbValue()
    {
        if (mUiSlider.sliderValue < 0.85)
        {
            mUiSlider.sliderValue += 0.1f;
        }
    }
}
