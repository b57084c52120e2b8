using UnityEngine;

/// <summary>
/// The item and gift shop window (its prefab is named mainView_008_panel_gold).
/// </summary>
public class mainView_008_panel_tool : MonoBehaviour
{
    // Declared for the build; behaviour comes with its job.
    public void UpdateNum()
    {
    }
}
