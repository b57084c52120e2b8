using System;
using UnityEngine;

/// <summary>
/// Downloads bundles from the game server into the local Assetbundles folder.
/// </summary>
public class DownloadUpdatePanelScript : MonoBehaviour
{
    public static DownloadUpdatePanelScript Init;

    void Awake()
    {
        Init = this;
    }

    // Declared for the build; behaviour comes with its job.
    public void LoadScene(string name, string path, Action callback)
    {
    }

    // Declared for the build; behaviour comes with its job.
    public void LoadScene(string name, UISlider slider, Action callback)
    {
    }
}
