/*
 * Checks small standalone behaviours, each against a freshly reset scene: the quit dialog's two
 * buttons, the KongZhi input component's pause toggle and its click flags for keys and touches, a
 * sprite frame animation, effects that destroy themselves when their skeleton loop ends, the heart
 * refill, and the sample profiles that localDate writes into Global. Each test builds only the
 * objects it needs. It advances time through Host.Frame or Host.Run and reads the outcome back
 * from those objects or from Global. Tests that also demand a clean log end with Scene.NoErrors.
 */
using UnityEngine;
using Xunit;

// Quit dialog, run controls, effects, sample profiles.
public class BasicJobsTests
{
    public BasicJobsTests()
    {
        // xUnit creates a new instance for every test, so this reset runs before each one and
        // keeps globals, keys and scene objects from leaking between tests.
        Scene.Reset();
    }

    [Fact]
    public void QuitDialogYesQuitsAndNoClosesOnlyTheDialog()
    {
        GameObject prefab = Scene.Prefab("mainView_004_quitwindows");
        Scene.Child(prefab, "004_btn_yes");
        Scene.Child(prefab, "005_btn_no");
        prefab.AddComponent<mainView_004_quitwindows>();
        // Instantiating copies the prefab's button children and script together. The Host.Frame
        // that follows gives the copy a frame to start before any button is clicked.
        GameObject dialog = (GameObject)Object.Instantiate(prefab);
        Host.Frame();

        Scene.Click(dialog.transform.FindChild("005_btn_no").gameObject);
        // A destroyed Unity object compares equal to null, so this shows that No destroyed the
        // whole dialog. The false quitRequested shows it did not quit as well.
        Assert.True(dialog == null);
        Assert.False(Application.quitRequested);

        // The second copy is clicked with no frame in between, so Yes must act straight after
        // instantiation.
        dialog = (GameObject)Object.Instantiate(prefab);
        Scene.Click(dialog.transform.FindChild("004_btn_yes").gameObject);
        Assert.True(Application.quitRequested);
        Scene.NoErrors();
    }

    KongZhi RunControls(bool touchMode)
    {
        // showKeys is set before the component is added, so it sees the chosen mode from its first
        // frame. The camera is named Camera2 because the pause test looks it up by that exact
        // name.
        Global.showKeys = touchMode;
        new GameObject("Camera2").AddComponent<Camera>();
        KongZhi controls = new GameObject("KongZhi").AddComponent<KongZhi>();
        Host.Frame();
        return controls;
    }

    [Fact]
    public void ReturnTogglesPauseOncePerPress()
    {
        KongZhi controls = RunControls(false);
        Host.KeyDown(KeyCode.Return);
        Host.Frame();
        // Two ZanTing calls during one Return press must toggle only once, ending paused with
        // Camera2 disabled rather than pausing and resuming.
        controls.ZanTing();
        controls.ZanTing();
        Assert.Equal(0, Time.timeScale);
        Assert.False(GameObject.Find("Camera2").camera.enabled);

        // Another frame with Return still held must not toggle again. Only after KeyUp and a fresh
        // KeyDown does ZanTing resume, giving a time scale of 1.25 and re-enabling the camera.
        Host.Frame();
        controls.ZanTing();
        Assert.Equal(0, Time.timeScale);
        Host.KeyUp(KeyCode.Return);
        Host.Frame();
        controls.ZanTing();
        Host.KeyDown(KeyCode.Return);
        Host.Frame();
        controls.ZanTing();
        Assert.Equal(1.25f, Time.timeScale);
        Assert.True(GameObject.Find("Camera2").camera.enabled);
    }

    [Fact]
    public void ButtonFlagsCountOnce()
    {
        KongZhi controls = RunControls(false);
        // The flags are set directly. Each Clicked call reports true once and false after that, so
        // reading a flag consumes it.
        controls.isLeft = true;
        controls.isRight = true;
        Assert.True(controls.LeftClicked());
        Assert.False(controls.LeftClicked());
        Assert.True(controls.RightClicked());
        Assert.False(controls.RightClicked());
    }

    [Fact]
    public void TouchesCountOnTheirHalf()
    {
        KongZhi controls = RunControls(true);
        // In touch mode, a touch at (100, 100) counts as a left click and as Clicked1, but not as
        // a right click.
        Host.Touch(new Vector2(100, 100));
        Host.Frame();
        Assert.True(controls.LeftClicked());
        Assert.False(controls.RightClicked());
        Assert.True(controls.Clicked1());

        // A touch on the left at 90% of the screen height must not count as a left click.
        Host.Touch(new Vector2(100, Screen.height * 0.9f));
        Host.Frame();
        Assert.False(controls.LeftClicked());

        // A touch near the right edge counts as a right click and as Clicked.
        Host.Touch(new Vector2(Screen.width - 10, 10));
        Host.Frame();
        Assert.True(controls.RightClicked());
        Assert.True(controls.Clicked());

        // After a frame with no new touch, Clicked1 reports false.
        Host.Frame();
        Assert.False(controls.Clicked1());
    }

    [Fact]
    public void FrameAnimationCyclesSpriteNames()
    {
        GameObject go = Scene.Root("effect");
        go.AddComponent<UISprite>();
        FrameAnimation anim = go.AddComponent<FrameAnimation>();
        anim.spriteName = "gold";
        anim.starIndex = 9;
        anim.endIndex = 10;
        anim.distance = 0.1f;
        Scene.Start(go);
        string seen = string.Empty;
        // Each 0.15 s frame is longer than the 0.1 s distance, so each frame advances one index:
        // 9, then 10, then back to starIndex. Indices are written with two digits, which gives
        // gold09 gold10 gold09 gold10.
        for (int i = 0; i < 4; i++)
        {
            Host.Frame(0.15f);
            seen += go.GetComponent<UISprite>().spriteName + " ";
        }
        Assert.Equal("gold09 gold10 gold09 gold10 ", seen);
    }

    [Fact]
    public void OneShotEffectsRemoveThemselvesWhenTheirAnimationCompletes()
    {
        GameObject gold = Scene.Root("gold");
        gold.AddComponent<SkeletonAnimation>().loopLength = 0.5f;
        gold.AddComponent<GoldAnimation>();
        GameObject damage = Scene.Root("damage");
        damage.AddComponent<SkeletonAnimation>().loopLength = 1f;
        damage.AddComponent<SetDamage>();
        Scene.Start(gold);
        Scene.Start(damage);

        // At 0.7 s the 0.5 s gold loop has ended and its object is gone, while the 1 s damage loop
        // is still running. Another 0.5 s, 1.2 s in all, removes damage too.
        Host.Run(0.7f);
        Assert.True(gold == null);
        Assert.False(damage == null);
        Host.Run(0.5f);
        Assert.True(damage == null);
        Scene.NoErrors();
    }

    [Fact]
    public void RefilledHeartIsReplacedByAnIdleOne()
    {
        GameObject hearts = new GameObject("006_Image_heart");
        hearts.AddComponent<UIGrid>().cellWidth = 40;
        Scene.Child(hearts, "1_life");
        Scene.Child(hearts, "2_life");
        GameObject idle = Scene.Prefab("idle_life");
        GameObject refill = Scene.Root("refill");
        refill.AddComponent<SkeletonAnimation>().loopLength = 0.5f;
        ReplyPower reply = refill.AddComponent<ReplyPower>();
        reply.IdleLifeGameObject = idle;
        Scene.Start(refill);

        // When the 0.5 s refill animation ends, the refill object is destroyed and a copy of the
        // idle heart joins the grid as its third child. It is named 2_life and placed at x 80,
        // which is index 2 times the 40 cell width.
        Host.Run(0.7f);
        Assert.True(refill == null);
        Assert.Equal(3, hearts.transform.childCount);
        Transform added = hearts.transform.GetChild(2);
        Assert.Equal("2_life", added.name);
        Assert.Equal(80f, added.localPosition.x);
        Scene.NoErrors();
    }

    [Fact]
    public void SampleProfilesFillTheRankingsAndTheCurrentRole()
    {
        // Starting a localDate component by itself fills every sample table checked below; nothing
        // else in the scene is needed.
        Scene.Start(new GameObject("localDate").AddComponent<localDate>().gameObject);

        Assert.Equal(10, Global.TenRoles.Count);
        Assert.Equal("01-RoleName", Global.TenRoles["01"].name);
        Assert.Equal(19, Global.returnRoles.Count);
        Assert.Equal("11", Global.returnRoles[11]._id);
        Assert.False(Global.returnRoles.ContainsKey(21));
        Assert.Equal("21", Global.CurrentRole._id);
        Assert.Equal(new[] { "22", "23", "24" }, Global.CurrentRole.ChallengeList.Values);
        Assert.Equal(new[] { "25", "26", "27" }, Global.CurrentRole.WaitForAcceptChallenge.Values);
        Assert.Equal(new[] { "30" }, Global.CurrentRole.AcceptedChallengeList.Values);
        Assert.Equal(160000, Global.CurrentRole.Score);
    }
}
