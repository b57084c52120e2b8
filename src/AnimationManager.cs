using UnityEngine;

/// <summary>
/// Plays an animation by number; when it completes, methodName is sent to targetObj.
/// </summary>
public class AnimationManager : MonoBehaviour
{
    public GameObject targetObj;
    public string methodName;

    // Declared for the build; behaviour comes with its job.
    public void PlayAnimation(int index)
    {
    }
}
