using UnityEngine;

/// <summary>
/// Loads one resource for ResManager.
/// </summary>
public class LoadHelper : MonoBehaviour
{
}
