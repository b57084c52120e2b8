using System;
using UnityEngine;

/// <summary>
/// Loads resource bundles and hands them to a callback.
/// </summary>
public class ResManager : MonoBehaviour
{
    private static string mRootPath = string.Empty;
    private static string mDataPath = string.Empty;

    // The bundle path given to Init.
    public string localDataPath
    {
        get { return mDataPath; }
    }

    /// <summary>
    /// Sets the folder that bundle paths are relative to, and the bundle path kept in localDataPath.
    /// </summary>
    public static void Init(string rootPath, string dataPath)
    {
        mRootPath = rootPath;
        mDataPath = dataPath;
    }

    /// <summary>
    /// Loads the bundle at url (relative to the root) and calls back with the full url, the WWW and
    /// the helper that loaded it.
    /// </summary>
    public void GetRes(string url, Action<string, WWW, LoadHelper> callback)
    {
        LoadHelper helper = gameObject.AddComponent<LoadHelper>();
        helper.Load("file://" + mRootPath + url, callback);
    }
}
