/*
 * Test harness that loads NGUI atlases from asset bundles through ResManager and shows a sprite
 * from them. Start initialises ResManager and then finds its GameObject by name, so the lookup
 * depends on Init having run first. Each OnGUI button requests one bundle, and that bundle's
 * callback swaps the atlas on MUiSprite.
 */
using UnityEngine;

public class AssetBundleNew : MonoBehaviour
{
    public UISprite MUiSprite;
    private ResManager mResManager;
    void Start()
    {

        ResManager.Init(Application.dataPath + "/../Res/", "E:/PaoKu/Res/Resources/UI/myTestAtlas.unity3d");
        mResManager = GameObject.Find("ResManager").GetComponent<ResManager>();
    }
    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 200, 50), "测试ResManager"))
        {
            mResManager.GetRes(mResManager.localDataPath, this.OnLoaded);
        }
        if (GUI.Button(new Rect(100, 200, 200, 50), "测试ResManagerDay"))
        {
            mResManager.GetRes("Resources/UI/Day/dayAtlas.unity3d", this.OnLoadedDay);
        }
    }

    private void OnLoadedDay(string url, WWW wwwObj, LoadHelper self)
    {
        Debug.Log("day path: " + url);
        GameObject mGameObject = wwwObj.assetBundle.mainAsset as GameObject;
        UIAtlas uiAtlas = mGameObject.GetComponent<UIAtlas>();
        MUiSprite.atlas = uiAtlas;
        MUiSprite.spriteName = "win";
        MUiSprite.MakePixelPerfect();
        Debug.Log("wwwObject name : " + uiAtlas.name);
        // Unload(false) frees the bundle's own data but keeps the atlas already taken from it, so
        // the sprite keeps rendering.
        wwwObj.assetBundle.Unload(false);
    }
    private void OnLoaded(string url, WWW wwwObj, LoadHelper self)
    {
        GameObject mGameObject = wwwObj.assetBundle.mainAsset as GameObject;
        UIAtlas uiAtlas = mGameObject.GetComponent<UIAtlas>();
        MUiSprite.atlas = uiAtlas;
        MUiSprite.spriteName = "1";
        MUiSprite.MakePixelPerfect();
        Debug.Log("wwwObject name : " + uiAtlas.name);
        wwwObj.assetBundle.Unload(false);
    }
}
