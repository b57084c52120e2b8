using UnityEngine;

/// <summary>
/// Stamina countdown of the current role.
/// </summary>
public class updatePower : MonoBehaviour
{
    // Declared for the build; behaviour comes with its job.
    public void SetPower()
    {
    }
}
