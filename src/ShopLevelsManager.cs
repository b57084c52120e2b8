/*
 * Sets up one purchasable level card from Global.Levels, keyed by this GameObject's name, with its
 * price drawn as digit sprites. Clicking the buy button or the level sprite forwards the level and
 * atlas to the scene panel. Initialization finds that panel by its clone name, so clicks depend on
 * Start having run.
 */
using UnityEngine;
using Spine;
public class ShopLevelsManager : MonoBehaviour
{
    public UiLevel MUiLevel;
    public UISprite MUiSprite;
    public UILabel MUiLabel;
    public GameObject BuyBtn;
    public StringToNumimage MStringToNumimage;
	private mainView_007_panel_scene_new2 mMainView007PanelSceneNew2;

	void Awake(){
        UIEventListener.Get(BuyBtn).onClick = OnClick;
		UIEventListener.Get(MUiSprite.gameObject).onClick=OnClick;
	}

	private void OnClick(GameObject go){
		// The two targets are told apart by name; if both shared a name, the buy path would win.
		if(go.name.Equals(BuyBtn.name)){
			mMainView007PanelSceneNew2.SetUISpriteUILabel(MUiLevel,MUiSprite.atlas,gameObject);
		}else if(go.name.Equals(MUiSprite.gameObject.name)){
			mMainView007PanelSceneNew2._SetUISpriteUILabel(MUiLevel,MUiSprite.atlas);
		}
	}
    void Start()
    {
        Initialization();
    }

    void Update()
    {
    }

    private void Initialization()
    {
        MUiLevel = Global.Levels[name];
        if (MUiLevel.Level > 3)
        {
            MUiSprite.atlas = Global.LevelCustomAtlases[MUiLevel.Level.ToString()];
        }
        else
        {
            MUiSprite.atlas.name = MUiLevel.AtlasName;
        }
        MUiSprite.spriteName = MUiLevel.SpriteName;
        MUiLabel.text = MUiLevel.Name;
        MStringToNumimage.SetNumToImage(MUiLevel.Diamond.ToString());
        SetOpenLevel();
		mMainView007PanelSceneNew2=GameObject.Find("mainView_007_panel_scene_new2(Clone)").GetComponent<mainView_007_panel_scene_new2>();
    }

    private void SetOpenLevel()
    {
        int level = MUiLevel.Level;
        string levelString = (level - 1).ToString();
        // Level 1, and any level whose previous level has more than two entries in completeList,
        // hides the buy button; other levels keep it visible.
        if (level == 1)
        {
            NGUITools.SetActive(BuyBtn, false);
        }
        else if (Global.CurrentRole.completeList.ContainsKey(levelString)
                 && Global.CurrentRole.completeList[levelString] != null
                 && Global.CurrentRole.completeList[levelString].Count > 2)
        {
            NGUITools.SetActive(BuyBtn, false);
        }
        else
        {
        }
    }
}
