using System;
using System.Collections;
using System.IO;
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

    // ServerSource + path + name goes to Assetbundles/<path><name>; callback once it is written.
    public void LoadScene(string name, string path, Action callback)
    {
        StartCoroutine(Download(name, path, null, callback));
    }

    // ServerSource + name goes to Assetbundles/<name>, the progress shown on the slider.
    public void LoadScene(string name, UISlider slider, Action callback)
    {
        StartCoroutine(Download(name, string.Empty, slider, callback));
    }

    IEnumerator Download(string name, string path, UISlider slider, Action callback)
    {
        WWW www = new WWW(Global.ServerSource + path + name);
        while (!www.isDone)
        {
            if (slider != null)
            {
                slider.sliderValue = www.progress;
            }
            yield return null;
        }
        if (slider != null)
        {
            slider.sliderValue = www.progress;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("download " + path + name + ": " + www.error);
            yield break;
        }
        string file = LocalPath() + path + name;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, www.bytes);
        callback();
    }

    // The folder the scripts' FileLocalPath read from on each platform.
    string LocalPath()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return "/mnt/sdcard/Assetbundles/";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Application.persistentDataPath + "/Assetbundles/";
        }
        return Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "Assetbundles" + Path.DirectorySeparatorChar;
    }
}
