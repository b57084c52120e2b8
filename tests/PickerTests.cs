using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J3 chapter picker, J4 stage picker, J6 shop, and the locking rules.
public class PickerTests
{
    public PickerTests()
    {
        Scene.Reset();
        MainViewScene.Tables();
    }

    static float X(GameObject window)
    {
        return window.transform.Find("panel").localPosition.x;
    }

    static void Press(GameObject window, string button)
    {
        Scene.Click(MainViewScene.Button(window, button));
        Host.Run(0.4f);
    }

    [Fact]
    public void ChapterPickerShowsChaptersAndOpensTheStageWindow()
    {
        Global.CurrentRole.completeList["1"] = new List<int> { 1, 2, 3 };
        mainviewUI ui = MainViewScene.Build();
        Scene.Click(ui.btnMainViewStart);
        Host.Run(1f);
        GameObject picker = MainViewScene.Window("mainView_003_panel_start_new");
        Transform[] tiles = picker.transform.Find("panel/grids").Cast<Transform>().ToArray();
        Assert.Equal(new[] { "1", "2", "3" }, tiles.Select(t => t.name));
        Assert.Equal(640f, tiles[2].localPosition.x);
        LevelsManager third = tiles[2].GetComponent<LevelsManager>();
        Assert.Equal("level3", third.MUiSprite.spriteName);
        Assert.Equal("chapter3", third.MUiLabel.text);
        Assert.Equal(new[] { true, true, false }, tiles.Select(t => t.GetComponent<LevelsManager>().MUiSprite.color == Color.white));
        Assert.True(third.LockUiSprite.enabled);
        Assert.False(tiles[1].GetComponent<LevelsManager>().LockUiSprite.enabled);
        Assert.Equal(-320f, X(picker));

        Press(picker, "right");
        Press(picker, "right");
        Assert.Equal(-640f, X(picker));
        Press(picker, "next");
        Assert.Equal(new List<int> { 2 }, WindowConstans.windowList);
        Press(picker, "left");
        UIEventListener.Get(picker.transform.Find("drag").gameObject).onDrag(null, new Vector2(3, 0));
        Host.Run(0.4f);
        Assert.Equal(0f, X(picker));
        Press(picker, "center");
        Assert.True(picker == null);
        GameObject stages = MainViewScene.Window("mainView_004_panel_start_levels_new2");
        Assert.Equal("chapter1", stages.transform.Find("chapter").GetComponent<UILabel>().text);

        Press(stages, "back");
        Assert.True(stages == null);
        picker = MainViewScene.Window("mainView_003_panel_start_new");
        Press(picker, "back");
        Assert.True(picker == null);
        Assert.True(ui.mainviewPanel.activeSelf);
        Scene.NoErrors();
    }

    [Fact]
    public void StagePickerScrollsToTheFirstStageNotDoneAndStartsIt()
    {
        Global.CurrentRole.completeList["1"] = new List<int> { 1 };
        Global.returnCustom = true;
        mainviewUI ui = MainViewScene.Build();
        Host.Run(1.5f);
        GameObject picker = MainViewScene.Window("mainView_004_panel_start_levels_new2");
        Transform[] tiles = picker.transform.Find("panel/grid").Cast<Transform>().ToArray();
        Assert.Equal(new[] { "11101", "11102", "11103", "11104" }, tiles.Select(t => t.name));
        Assert.Equal(750f, tiles[3].localPosition.x);
        Assert.Equal("chapter1", picker.transform.Find("chapter").GetComponent<UILabel>().text);
        Assert.Equal(-500f, X(picker));
        Assert.Equal(new[] { 0.8f, 0.8f, 1f, 0.8f }, tiles.Select(t => t.localScale.x));

        Press(picker, "right");
        Press(picker, "center");
        Assert.Equal(new List<int> { 3 }, WindowConstans.windowList);
        Press(picker, "left");
        Global.CurrentRole.power = 0;
        Press(picker, "next");
        Assert.Equal(new List<int> { 3, 4 }, WindowConstans.windowList);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Global.CurrentRole.power = 1;
        Press(picker, "next");
        Assert.Equal("005buyAction", Application.loadedLevelName);
        Assert.Equal(new object[] { 1, 2, "11103", "run11103", "stage11103" },
            new object[] { Global.levels, Global.noLevel, Global.customId, Global.SceneName, Global.LevelName });
        Scene.NoErrors();
    }

    [Fact]
    public void ShopPagesBetweenItsThreeCardsAndOpensTheSettledOne()
    {
        mainviewUI ui = MainViewScene.Build();
        Scene.Click(ui.btnMainviewShop);
        Host.Run(0.7f);
        GameObject shop = MainViewScene.Window("mainView_005_panel_shop");
        SpringPanel spring = shop.transform.Find("panel").GetComponent<SpringPanel>();
        Press(shop, "left");
        Assert.Equal(0f, spring.target.x);
        Press(shop, "right");
        Press(shop, "right");
        Press(shop, "right");
        Assert.Equal(-1320f, spring.target.x);
        Press(shop, "left");
        Assert.Equal(-660f, spring.target.x);
        Host.Run(1f);
        Press(shop, "panel/fashion");
        Assert.False(shop == null);
        Press(shop, "panel/scene");
        Assert.True(shop == null);
        Assert.NotNull(MainViewScene.Window("mainView_007_panel_scene_new2"));

        Scene.Click(ui.btnMainviewShop);
        Host.Run(0.7f);
        shop = MainViewScene.Window("mainView_005_panel_shop");
        Press(shop, "back");
        Assert.True(shop == null);
        Assert.True(ui.mainviewPanel.activeSelf);
        Scene.NoErrors();
    }

    static LevelsManager Chapter(GameObject prefab, string name, Transform parent)
    {
        GameObject tile = (GameObject)Object.Instantiate(prefab);
        tile.name = name;
        tile.transform.parent = parent;
        return tile.GetComponent<LevelsManager>();
    }

    static bool Open(string stage)
    {
        CustomManager tile = new GameObject(stage).AddComponent<CustomManager>();
        tile.MUiCustom = Global.Customs[stage];
        return tile.GetOpen();
    }

    [Fact]
    public void ChaptersOpenAfterThreeStagesOfTheOneBeforeAndStagesInTurn()
    {
        Global.Levels["4"] = new UiLevel { ID = "4", Level = 4 };
        Global.LevelCustomAtlases["4"] = Scene.Prefab("atlas4").AddComponent<UIAtlas>();
        Global.CurrentRole.completeList["2"] = new List<int> { 1, 2 };
        Global.CurrentRole.completeList["3"] = new List<int> { 1, 2, 3 };
        GameObject prefab = MainViewScene.ChapterTile();
        LevelsManager[] tiles = new[] { "1", "2", "3", "4" }.Select(n => Chapter(prefab, n, null)).ToArray();
        Host.Frame();
        Assert.Equal(new[] { true, false, false, true }, tiles.Select(t => t.MUiSprite.color == Color.white));
        Assert.Equal(new[] { false, true, true, false }, tiles.Select(t => t.BlackGameObject.activeSelf));
        Assert.Same(Global.LevelCustomAtlases["4"], tiles[3].MUiSprite.atlas);

        Assert.Equal(new[] { true, true, false, false }, new[] { "11101", "11102", "11103", "11104" }.Select(Open));
        Assert.Equal(new[] { true, true }, new[] { "12101", "12102" }.Select(Open));
        Global.CurrentRole.completeList["2"].Clear();
        Assert.Equal(new[] { true, false }, new[] { "12101", "12102" }.Select(Open));
        Scene.NoErrors();
    }

    [Fact]
    public void PagedChaptersGrowAndAnimateTheCentredOne()
    {
        GameObject panel = Scene.Root("panel");
        UIDraggablePanel drag = panel.AddComponent<UIDraggablePanel>();
        panel.AddComponent<SpringPanel>();
        GameObject grids = Scene.Child(panel, "grids");
        grids.AddComponent<UIGrid>().cellWidth = 320;
        grids.GetComponent<UIGrid>().repositionNow = true;
        GameObject prefab = MainViewScene.ChapterTile();
        string[] names = { "DiYiZhang", "DiErZhang", "DiSanZhang" };
        LevelsManager[] pages = names.Select((n, i) => Chapter(prefab, (i + 1).ToString(), grids.transform)).ToArray();
        GameObject[] animations = names.Select((n, i) => Scene.Child(pages[i].gameObject, n)).ToArray();
        panel.AddComponent<MyCenter>().NorGameUiDraggablePanel = drag;
        panel.AddComponent<LevelAnimation>().NorGameUiDraggablePanel = drag;
        Scene.Start(panel);

        for (int page = 0; page < 3; page++)
        {
            Host.Run(1.5f);
            Assert.Equal(-320f * page, panel.transform.localPosition.x);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(i == page ? 1.6f : 1f, pages[i].transform.localScale.x, 2);
                Assert.Equal(i == page ? 1.5f : 1f, pages[i].transform.localScale.y, 2);
                Assert.Equal(i == page, animations[i].activeSelf);
                Assert.Equal(i != page, pages[i].MUiSprite.enabled);
            }
            Host.KeyDown(page < 2 ? KeyCode.E : KeyCode.Q);
        }
        Host.Run(1.5f);
        Assert.Equal(-320f, panel.transform.localPosition.x);
        Assert.True(animations[1].activeSelf);
        Scene.NoErrors();
    }
}
