using UnityEngine;

/// <summary>
/// The scene shop window.
/// </summary>
public class mainView_007_panel_scene_new2 : MonoBehaviour
{
    // Declared for the build; behaviour comes with its job.
    public void SetUISpriteUILabel(UiLevel level, UIAtlas atlas, GameObject tile)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void _SetUISpriteUILabel(UiLevel level, UIAtlas atlas)
    {
    }
}
