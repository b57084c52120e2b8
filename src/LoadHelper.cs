using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads one resource for ResManager, then removes itself.
/// </summary>
public class LoadHelper : MonoBehaviour
{
    public void Load(string url, Action<string, WWW, LoadHelper> callback)
    {
        StartCoroutine(LoadRes(url, callback));
    }

    private IEnumerator LoadRes(string url, Action<string, WWW, LoadHelper> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        callback(url, www, this);
        Destroy(this);
    }
}
