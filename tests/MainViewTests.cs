using System;
using System.Linq;
using UnityEngine;
using Xunit;

// J2 main view, J10 daily reward, J11 notice, J12 lucky draw, J13 first-charge offer, J29 old main
// menu, and the rules they rest on.
public class MainViewTests
{
    public MainViewTests()
    {
        Scene.Reset();
    }

    static void Today(int daysAgo, int continuous)
    {
        PlayerPrefs.SetInt("date", DateTime.Now.DayOfYear - daysAgo);
        PlayerPrefs.SetInt("continuous", continuous);
    }

    [Fact]
    public void MainViewDrawsTheRoleAndOpensItsWindows()
    {
        MainViewScene.Tables();
        Global.Fashions["31"] = new UiFashion { ID = "31", Type = "0", Gold = "2", Life = "1", Slow = "0", Speed = "3" };
        Global.CurrentRole.HoldEntitys["0"] = "31";
        Global.CurrentRole.CompleteChallengeList["c1"] = new ChallengeOp();
        PlayerPrefs.SetInt("date", 0);
        mainviewUI ui = MainViewScene.Build();

        Assert.Equal("1250", MainViewScene.Digits(ui.GetComponent<StringToNumimage>()));
        Assert.Equal("30", MainViewScene.Digits(ui.DiamondStringToNumimage));
        Assert.Equal("1", MainViewScene.Digits(ui.DiamondStringToNumimage_PK));
        Assert.Equal("5", MainViewScene.Digits(ui.PowerStringToNumimage));
        Assert.True(ui.mainviewPanel.GetComponent<panel_mainview>().TipGameObject.activeSelf);
        Assert.NotNull(MainViewScene.Window("mainView_010_day"));
        Assert.Equal(new[] { 2, 1, 0, 3 }, new[] { Global.goldBuff, Global.lifeBuff, Global.slowBuff, Global.speedBuff });
        Assert.True(Global.isHat);
        Assert.Equal("31", Global.HaveFashions["0"].ID);

        Global.CurrentRole.power = 12;
        Global.DaoShuShiJian = "04:59";
        Host.Frame();
        Assert.Equal("12", MainViewScene.Digits(ui.PowerStringToNumimage));
        Assert.Equal("04:59", ui.CountdownLabel.text);

        Scene.Click(ui.btnMainViewStart);
        Host.Run(0.4f);
        Assert.NotNull(MainViewScene.Window("mainView_003_panel_start_new"));
        Assert.False(ui.mainviewPanel.activeSelf);
        Scene.Click(ui.btnAddGold);
        Scene.Click(ui.btnAddPower);
        Host.Run(0.7f);
        Assert.Null(MainViewScene.Window("mainView_003_panel_start_new"));
        Assert.Equal(1, ui.contectsTransform.Cast<Transform>().Count(t => t.name == "mainView_008_panel_gold(Clone)"));
        Assert.Equal(Vector3.one, ui.mainBGPanel.transform.localScale);
        Scene.Click(ui.btnMoney);
        Host.Run(0.4f);
        Assert.NotNull(MainViewScene.Window("mainView_009_recharge"));
        Scene.Click(ui.btnMainSystem);
        Assert.Equal("015systemInterface", Application.loadedLevelName);
        Scene.NoErrors();
    }
}
