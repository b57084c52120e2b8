using UnityEngine;

/// <summary>
/// The scene shop window: a tile per level and the level looked at, shown large.
/// </summary>
public class mainView_007_panel_scene_new2 : MonoBehaviour
{
    public GameObject LevelPrefab;
    public UIGrid LevelGrid;
    public UISprite LevelSprite;
    public UILabel LevelLabel;

    void Start()
    {
        Global.CurrentViewGo = gameObject;
        // ShopLevelsManager finds its level by its object's name.
        foreach (string id in Global.Levels.Keys)
        {
            GameObject go = Instantiate(LevelPrefab) as GameObject;
            go.name = id;
            go.transform.parent = LevelGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        LevelGrid.repositionNow = true;
    }

    // The buy button of a locked tile: shows its level the same way.
    public void SetUISpriteUILabel(UiLevel level, UIAtlas atlas, GameObject tile)
    {
        _SetUISpriteUILabel(level, atlas);
    }

    public void _SetUISpriteUILabel(UiLevel level, UIAtlas atlas)
    {
        LevelSprite.atlas = atlas;
        LevelSprite.spriteName = level.SpriteName;
        LevelLabel.text = level.Name;
    }
}
