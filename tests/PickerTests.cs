/*
 * Tests the chapter picker, stage picker and shop windows built by MainViewScene, plus the rules
 * that lock chapters and stages. Tests open windows from the hub or construct tiles directly. They
 * press named buttons with a 0.4 s run after each so spring movements settle, then read panel
 * positions, tile names, scales, colours and loaded levels. Open tiles turn white, and locked ones
 * keep the prefab's gray.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static MainViewScene;

// Chapter picker, stage picker, shop, and the locking rules.
public class PickerTests
{
    public PickerTests()
    {
        Scene.Reset();
        Tables();
    }

    static float X(GameObject window)
    {
        // The scrolling panel's x position shows which tile or page is centred.
        return window.transform.Find("panel").localPosition.x;
    }

    static void Press(GameObject window, string button)
    {
        Scene.Click(Button(window, button));
        // The 0.4 s run lets the spring movement and any window change finish before the next
        // check.
        Host.Run(0.4f);
    }

    static Transform[] Tiles(GameObject window, string grid)
    {
        return window.transform.Find("panel/" + grid).Cast<Transform>().ToArray();
    }

    [Fact]
    public void ChapterPickerShowsChaptersAndOpensTheStageWindow()
    {
        // Three completed stages of chapter 1 open chapter 2, while chapter 3 stays gray.
        Global.CurrentRole.completeList["1"] = new List<int> { 1, 2, 3 };
        // The chapter 2 bundle is deleted first, so the later File.Exists check shows that opening
        // chapter 2 fetched it.
        File.Delete(Path.Combine(Directory.CreateDirectory("Assetbundles").FullName, "Scene2.u32"));
        Serve();
        mainviewUI ui = Build();
        Scene.Click(ui.btnMainViewStart);
        Host.Run(1f);
        GameObject picker = Window("mainView_003_panel_start_new");
        Transform[] tiles = Tiles(picker, "grids");
        Assert.Equal(new[] { "1", "2", "3" }, tiles.Select(t => t.name));
        LevelsManager third = tiles[2].GetComponent<LevelsManager>();
        Assert.Equal("level3 chapter3", third.MUiSprite.spriteName + " " + third.MUiLabel.text);
        Assert.Equal(new[] { true, true, false }, tiles.Select(t => t.GetComponent<LevelsManager>().MUiSprite.color == Color.white));
        // The picker starts centred on the second tile, one 320 step to the left.
        Assert.Equal(-320f, X(picker));

        Press(picker, "right");
        Press(picker, "right");
        // The first right press reaches the last chapter at -640, and the second does not move
        // past it.
        Assert.Equal(-640f, X(picker));
        Press(picker, "btnStartNext");
        // Next on the locked third chapter opens no stage window; windowList holds only 2.
        Assert.Equal(new List<int> { 2 }, WindowConstans.windowList);
        Press(picker, "left");
        // The center handler is first called with a null sender and must cope with it. The real
        // press that follows opens chapter 2's stages.
        UIEventListener.Get(Button(picker, "center")).onClick(null);
        Press(picker, "center");
        Assert.True(File.Exists("Assetbundles/Scene2.u32"));
        Assert.Single(ui.contectsTransform.Cast<Transform>(), t => t.name == "mainView_004_panel_start_levels_new2(Clone)");
        GameObject stages = Window("mainView_004_panel_start_levels_new2");
        Assert.Equal(new[] { "12101", "12102" }, Tiles(stages, "grid").Select(t => t.name));

        Press(stages, "backBtnGameObject");
        Assert.True(stages == null);
        picker = Window("mainView_003_panel_start_new");
        // A drag of 3 to the right snaps the picker back to the first chapter at 0.
        UIEventListener.Get(Button(picker, "dragNor")).onDrag(null, new Vector2(3, 0));
        Host.Run(0.4f);
        Assert.Equal(0f, X(picker));
        Press(picker, "btnStartNext");
        stages = Window("mainView_004_panel_start_levels_new2");
        Assert.Equal("chapter1", stages.GetComponent<mainView_004_panel_start_levels_new2>().levelUiLabel.text);
        Press(stages, "backBtnGameObject");
        Press(Window("mainView_003_panel_start_new"), "btnStartBack");
        Assert.Null(Window("mainView_003_panel_start_new"));
        Assert.True(ui.mainviewPanel.activeSelf);
        Scene.NoErrors();
    }

    [Fact]
    public void StagePickerScrollsToTheFirstStageNotDoneAndStartsIt()
    {
        Global.CurrentRole.completeList["1"] = new List<int> { 1 };
        // With returnCustom set, the stage picker is open after Build without any click.
        Global.returnCustom = true;
        Build();
        Host.Run(1.5f);
        GameObject picker = Window("mainView_004_panel_start_levels_new2");
        Transform[] tiles = Tiles(picker, "grid");
        Assert.Equal(new[] { "11101", "11102", "11103", "11104" }, tiles.Select(t => t.name));
        // The third stage is centred at -500, two 250 steps, and scaled to 1 while the others stay
        // at 0.8.
        Assert.Equal(-500f, X(picker));
        Assert.Equal(new[] { 0.8f, 0.8f, 1f, 0.8f }, tiles.Select(t => t.localScale.x));

        Press(picker, "RightGameObject");
        Press(picker, "CenterBtnGameObject");
        Assert.Equal(new List<int> { 3 }, WindowConstans.windowList);
        Press(picker, "LeftBtnGameObject");
        // With no power, next only adds 4 to windowList and loads no level. With one power it
        // loads 005buyAction for stage 11103, whose noLevel 2 is the Customs index Tables gave it.
        Global.CurrentRole.power = 0;
        Press(picker, "nextBtnGameObject");
        Assert.Equal(new List<int> { 3, 4 }, WindowConstans.windowList);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Global.CurrentRole.power = 1;
        Press(picker, "nextBtnGameObject");
        Assert.Equal("005buyAction", Application.loadedLevelName);
        Assert.Equal(new object[] { 1, 2, "11103", "run11103", "stage11103" },
            new object[] { Global.levels, Global.noLevel, Global.customId, Global.SceneName, Global.LevelName });
        Scene.NoErrors();
    }

    [Fact]
    public void ShopPagesBetweenItsThreeCardsAndOpensTheSettledOne()
    {
        mainviewUI ui = Build();
        Scene.Click(ui.btnMainviewShop);
        Host.Run(0.7f);
        GameObject shop = Window("mainView_005_panel_shop");
        SpringPanel spring = shop.transform.Find("panel").GetComponent<SpringPanel>();
        List<float> targets = new List<float>();
        foreach (string button in new[] { "btnShopLeft", "btnShopRight", "btnShopRight", "btnShopRight", "btnShopLeft" })
        {
            // Each press moves the spring target one 660 step, held between 0 and -1320 for the
            // three cards, as the repeated right press shows.
            Press(shop, button);
            targets.Add(spring.target.x);
        }
        Assert.Equal(new[] { 0f, -660f, -1320f, -1320f, -660f }, targets);
        Host.Run(1f);
        // After the spring settles, the fashion card leaves the shop open, while the scene card
        // closes it and opens the scene window.
        Press(shop, "panel/fashion");
        Assert.False(shop == null);
        Press(shop, "panel/scene");
        Assert.True(shop == null);
        Assert.NotNull(Window("mainView_007_panel_scene_new2"));

        Scene.Click(ui.btnMainviewShop);
        Host.Run(0.7f);
        // Back closes the shop and shows the hub panel again.
        Press(Window("mainView_005_panel_shop"), "btnShopBack");
        Assert.Null(Window("mainView_005_panel_shop"));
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
        // A stage tile is given its table entry and asked directly whether it is open, with no
        // window involved.
        CustomManager tile = new GameObject(stage).AddComponent<CustomManager>();
        tile.MUiCustom = Global.Customs[stage];
        return tile.GetOpen();
    }

    [Fact]
    public void ChaptersOpenAfterThreeStagesOfTheOneBeforeAndStagesInTurn()
    {
        // Chapter 4 has only a table entry and its own atlas, which its tile must pick up.
        Global.Levels["4"] = new UiLevel { ID = "4", Level = 4 };
        Global.LevelCustomAtlases["4"] = Scene.Prefab("atlas4").AddComponent<UIAtlas>();
        Global.CurrentRole.completeList["2"] = new List<int> { 1, 2 };
        Global.CurrentRole.completeList["3"] = new List<int> { 1, 2, 3 };
        GameObject prefab = ChapterTile();
        LevelsManager[] tiles = new[] { "1", "2", "3", "4" }.Select(n => Chapter(prefab, n, null)).ToArray();
        Host.Frame();
        // Chapter 1 is open. Chapter 2 is locked because chapter 1 has no completed stages, and
        // chapter 3 is locked because chapter 2 has only two. Chapter 4 is open because chapter 3
        // has three.
        Assert.Equal(new[] { true, false, false, true }, tiles.Select(t => t.MUiSprite.color == Color.white));
        Assert.Same(Global.LevelCustomAtlases["4"], tiles[3].MUiSprite.atlas);

        // With nothing completed in chapter 1, 11101 and 11102 are open and 11103 and 11104 are
        // not.
        Assert.Equal(new[] { true, true, false, false }, new[] { "11101", "11102", "11103", "11104" }.Select(Open));
        Assert.Equal(new[] { true, true }, new[] { "12101", "12102" }.Select(Open));
        Global.CurrentRole.completeList["2"].Clear();
        // With chapter 2's list at {1, 2} both its stages are open; once cleared, only the first
        // is.
        Assert.Equal(new[] { true, false }, new[] { "12101", "12102" }.Select(Open));
        Scene.NoErrors();
    }

    [Fact]
    public void PagedChaptersGrowAndAnimateTheCentredOne()
    {
        GameObject panel = Scene.Root("panel");
        UIDraggablePanel drag = panel.AddComponent<UIDraggablePanel>();
        panel.AddComponent<SpringPanel>();
        UIGrid grid = Scene.Child<UIGrid>(panel, "grids");
        grid.cellWidth = 320;
        grid.repositionNow = true;
        GameObject prefab = ChapterTile();
        string[] names = { "DiYiZhang", "DiErZhang", "DiSanZhang" };
        LevelsManager[] pages = names.Select((n, i) => Chapter(prefab, (i + 1).ToString(), grid.transform)).ToArray();
        GameObject[] animations = names.Select((n, i) => Scene.Child(pages[i].gameObject, n)).ToArray();
        panel.AddComponent<MyCenter>().NorGameUiDraggablePanel = drag;
        panel.AddComponent<LevelAnimation>().NorGameUiDraggablePanel = drag;
        // Three 320-wide pages are dragged by one panel. MyCenter and LevelAnimation share that
        // panel, and each page holds an animation child named after it.
        Scene.Start(panel);

        foreach (int page in new[] { 0, 1, 2, 1 })
        {
            Host.Run(1.5f);
            // The panel steps -320 per page, the grid's cell width.
            Assert.Equal(-320f * page, panel.transform.localPosition.x);
            for (int i = 0; i < 3; i++)
            {
                // The centred page grows to 1.6 and shows its animation child while hiding its own
                // sprite; the other pages stay at 1 with their sprites shown.
                Assert.Equal(i == page ? 1.6f : 1f, pages[i].transform.localScale.x, 2);
                Assert.Equal(i == page, animations[i].activeSelf);
                Assert.Equal(i != page, pages[i].MUiSprite.enabled);
            }
            // E moves to the next page and Q back, which gives the page sequence 0, 1, 2, 1.
            Host.KeyDown(page < 2 ? KeyCode.E : KeyCode.Q);
        }
        Scene.NoErrors();
    }
}
