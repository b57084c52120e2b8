using UnityEngine;

/// <summary>
/// The runner ("Ren").
/// </summary>
public class Parkour : MonoBehaviour
{
    // Declared for the build; behaviour comes with its job.
    public void pause()
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void Resurgence()
    {
    }
}
