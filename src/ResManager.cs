using System;
using UnityEngine;

/// <summary>
/// Loads resource bundles and hands them to a callback.
/// </summary>
public class ResManager : MonoBehaviour
{
    public string localDataPath;

    // Declared for the build; behaviour comes with its job.
    public static void Init(string rootPath, string dataPath)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void GetRes(string url, Action<string, WWW, LoadHelper> callback)
    {
    }
}
