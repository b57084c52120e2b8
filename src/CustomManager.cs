using UnityEngine;

/// <summary>
/// One stage tile of the stage picker.
/// </summary>
public class CustomManager : MonoBehaviour
{
    public UiCustom MUiCustom;

    // Declared for the build; behaviour comes with its job.
    public bool GetOpen()
    {
        return false;
    }
}
