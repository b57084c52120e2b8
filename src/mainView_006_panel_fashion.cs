using UnityEngine;

/// <summary>
/// The outfit category picker.
/// </summary>
public class mainView_006_panel_fashion : MonoBehaviour
{
    // Declared for the build; behaviour comes with its job.
    public void onBtnFashionNext(GameObject go)
    {
    }
}
