/*
 * Checks the launch path: the splash scene hands over to PreLoadLevel after three seconds, the
 * first PreLoadLevel run saves starting progress and opens the tutorial while a later run opens
 * the menu, and the AppMetrica and UIData objects outlive scene loads as single instances.
 */
using UnityEngine;
using Xunit;

public class StartTests : HostTest
{
    [Fact]
    public void SplashOpensPreLoadLevelAfterThreeSeconds()
    {
        Program.Start("zhonggao");
        // At 2.9 seconds the splash is still shown; the next 0.2 passes three seconds, and because
        // nothing is saved yet PreLoadLevel goes on to the tutorial.
        Program.Run(2.9f);
        Assert.Equal("zhonggao", Scene);
        Program.Run(0.2f);
        Assert.Equal("tutorial", Scene);
    }

    [Fact]
    public void FirstLaunchSavesProgressAndOpensTutorialThenLaterStartsOpenMainMenu()
    {
        Program.Start("PreLoadLevel");
        Engine.Frame();
        Assert.Equal("tutorial", Scene);
        foreach (var (key, value) in new[] { ("bow1", 1), ("arrow1", 1), ("bow", 1), ("arrow", 1), ("gold", 250), ("record", 1), ("FirstStarts", 1) })
            Assert.Equal(value, PlayerPrefs.GetInt(key));
        Program.Start("PreLoadLevel");
        Engine.Frame();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MetricaIsKeptAcrossLoadsAndReturnsToTheOrigin()
    {
        Program.Start("zhonggao");
        Engine.Frame();
        var metrica = GameObject.Find("AppMetrica");
        Program.Start("PreLoadLevel");
        Assert.Same(metrica, GameObject.Find("AppMetrica"));
        // Moved off the origin by hand, the object is back at y 0 after one frame.
        metrica.transform.position = new Vector3(0, 8, 0);
        Engine.Frame();
        Assert.Equal(0, metrica.transform.position.y);
    }

    [Fact]
    public void UIDataStaysOneAcrossLoadsAndReachesTheActivity()
    {
        Program.Start("zhonggao");
        Engine.Frame();
        var ui = UIData._Instance;
        StartMenu();
        Assert.Same(ui, UIData._Instance);
        Assert.Single(Engine.Objects, g => g.GetComponent<UIData>());
        ui.ShowAdZS();
        ui.ShowAdBN();
        ui.hideAdBN();
        ui.QuitGame();
        ui.UnityStar();
        foreach (var call in new[] { "exitGame(2)", "showBannerInGame", "hideBannerInGame", "QuitGame", "JavaStar" })
            Assert.Equal(1, Logged("android: " + call));
        ui.SwitchPay("1");
        Assert.Equal(1, ui.Switch);
        ui.viewsuccess();
        Assert.Equal(1, Logged("android: showAdInGame"));
        Assert.Equal("550", Text("t_gold"));
        // The first call records the day, so a second call on the same day returns false.
        Assert.True(UIData.isNewDay());
        Assert.False(UIData.isNewDay());
        Assert.True(ui.Probability(100));
        Assert.False(ui.Probability(0));
    }
}
