using UnityEngine;

/// <summary>
/// The run scene's UI.
/// </summary>
public class gameStartUI : MonoBehaviour
{
    public static gameStartUI Init;

    void Awake()
    {
        Init = this;
    }

    // Declared for the build; behaviour comes with its job.
    public void ShowShouchong()
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void SetIsSave(bool isSave)
    {
    }
}
