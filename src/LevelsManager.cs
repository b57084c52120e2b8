/*
 * Sets up one level card from Global.Levels, keyed by this GameObject's name, and shows it
 * unlocked when the player has progressed far enough.
 */
using UnityEngine;
using Spine;
public class LevelsManager : MonoBehaviour
{
	private mainView_003_panel_start_new mMainView003PanelStartNew;
    public string ResourcePath;
    private SkeletonDataAsset LevelSkeletonDataAsset;
    public UiLevel MUiLevel;
    public UISprite MUiSprite;
    public UILabel MUiLabel;
    public GameObject BlackGameObject;
    public UISprite LockUiSprite;
    public SkeletonAnimation mSkeletonAnimation;

    void Start()
    {
        InitializeData();
    }
    private void InitializeData()
    {
        MUiLevel = Global.Levels[name];
        // Levels above 3 take their atlas from Global.LevelCustomAtlases, keyed by the level
        // number as text; the rest keep the current atlas and only rename it.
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
        SetOpenLevel();
    }
    private void SetOpenLevel()
    {
        int level = MUiLevel.Level;
        string levelString = (level - 1).ToString();
        // Level 1 is always open. Level n opens when completeList holds key n-1 with more than two
        // entries, so level 4 needs at least three under "3". Locked cards are left as the prefab
        // set them.
        if (level == 1)
        {
            MUiSprite.color = Color.white;
            NGUITools.SetActive(BlackGameObject, false);
            LockUiSprite.enabled = false;
        }
        else if (Global.CurrentRole.completeList.ContainsKey(levelString)
                 && Global.CurrentRole.completeList[levelString] != null
                 && Global.CurrentRole.completeList[levelString].Count > 2)
        {
            MUiSprite.color = Color.white;
            NGUITools.SetActive(BlackGameObject, false);
            LockUiSprite.enabled = false;
        }
    }
}
