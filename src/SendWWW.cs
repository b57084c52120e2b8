/*
 * Downloads an image and puts it on adGameObject's material. BeginWWW asks GlobalMethod for the ad
 * config of an id, and its callback starts the download from the config's url. The OnGUI button
 * downloads from the fixed address set in Start instead.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class SendWWW : MonoBehaviour
{
	public string adId;
    private Texture2D texture2DWeb;
    public GameObject adGameObject;
    private string webTexturePath;
    private GlobalMethod myGlobalMethod;
    private string url;
    void OnGUI()
    {
        if (GUILayout.Button("下载网络贴图"))
        {
            StartCoroutine(loadWeb(webTexturePath, adGameObject));
        }
    }
    void Awake()
    {
        myGlobalMethod = GetComponent<GlobalMethod>();
    }
    void Start()
    {
        webTexturePath = "http://ads.example:1080/bdlogo.gif";
    }

    private IEnumerator loadWeb(string url, GameObject mGameObject)
    {
        WWW wwwData = new WWW(url);
        yield return wwwData;
        // A failed download leaves the banner's texture as it was.
        if (string.IsNullOrEmpty(wwwData.error))
        {
            texture2DWeb = wwwData.texture;
            mGameObject.renderer.material.mainTexture = texture2DWeb;
        }
        // Dispose runs on success and failure alike, releasing the request after its texture has
        // been taken.
        wwwData.Dispose();
    }

    public void BeginWWW(string id)
    {
        myGlobalMethod.GetAdConfig(id, GetAdConfigCallback);
    }

    private void GetAdConfigCallback(AdModelConfig mAdModelConfig)
    {
        // With no config the request ends silently and no download starts.
        if (mAdModelConfig == null)
        {
            return;
        }
        url = mAdModelConfig.url;
        StartCoroutine(loadWeb(url, adGameObject));
    }
}
