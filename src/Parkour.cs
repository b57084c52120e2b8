using UnityEngine;

/// <summary>
/// The runner ("Ren").
/// </summary>
public class Parkour : MonoBehaviour
{
    /// <summary>
    /// Pauses the run, or resumes it when it is paused (Time.timeScale below 1).
    /// </summary>
    public void pause()
    {
        Time.timeScale = Time.timeScale < 1 ? 1f : 0f;
    }

    /// <summary>
    /// Brings the runner back: a heart again if none was left, and the run goes on.
    /// </summary>
    public void Resurgence()
    {
        if (Global.power == 0)
        {
            Global.power = 1;
        }
        Time.timeScale = 1f;
    }
}
