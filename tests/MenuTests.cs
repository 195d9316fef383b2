/*
 * Drives the main menu through taps and named button steps, and checks the saved preferences,
 * texts, menu position and logged sound, ad and store calls each action leaves. The constructor's
 * first launch means every test starts with 250 coins, record 1, and the first bow and arrow owned
 * and selected. The menu's x offset tells which panel is shown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    public MenuTests() => StartMenu();

    static float MenuX => GameObject.Find("MainMenu").transform.position.x;

    static Transform Item(string panel, string id) => GameObject.Find(panel).transform.Cast<Transform>().First(t => t.name == id);

    /// <summary>
    /// Returns null when the item has no child of that name, which is how the tests see that a
    /// price label is gone once an item is owned.
    /// </summary>
    static TextMesh Label(Transform item, string name) => item.Cast<Transform>().FirstOrDefault(t => t.name == name)?.GetComponent<TextMesh>();

    static string Icon(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void MenuShowsRecordAndCoinsAndResetsWatchAndRevive()
    {
        // Both flags are set opposite to what the menu leaves, so the asserts below show that
        // loading it resets watch100 to 0 and revive to 1.
        PlayerPrefs.SetInt("watch100", 1);
        PlayerPrefs.SetInt("revive", 0);
        Program.Start("MainMenu");
        Engine.Frame();
        Assert.Equal("1 关卡", Text("t_record"));
        Assert.Equal("1 关卡", Text("t_record2"));
        Assert.Equal("250", Text("t_gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("watch100"));
        Assert.Equal(1, PlayerPrefs.GetInt("revive"));
    }

    [Fact]
    public void TapPlaysTheClickAndOnePressAnimationBeforeTheAction()
    {
        var button = GameObject.Find("b_shop").transform;
        // A non-uniform scale shows that the press animation restores the button's own scale, not
        // a fixed scale of 1.
        button.localScale = new Vector3(1, 2, 1);
        var point = Camera.main.WorldToScreenPoint(button.position);
        Engine.Tap(point);
        Engine.Frame();
        Engine.Frame();
        Assert.InRange(button.localScale.x, 0.85f, 0.9f);
        // A second tap during the press animation still plays a click, yet only one ad and one
        // move to -300 follow.
        Engine.Tap(point);
        Program.Run(0.5f);
        Assert.Equal(1, button.localScale.x);
        Assert.Equal(2, button.localScale.y);
        Assert.Equal(-300, MenuX);
        Assert.Equal(2, Logged("sound: click"));
        Assert.Equal(1, Logged("android: showAdInGame"));
    }

    [Fact]
    public void PanelButtonsMoveTheMenuWithAnAdAndBackReturns()
    {
        // Each panel button shifts the menu left by its own multiple of 100, back returns it to 0,
        // and one ad is logged per panel opened.
        foreach (var (button, x) in new[] { ("b_bow", -100), ("b_arrow", -200), ("b_shop", -300), ("b_play1", -400) })
        {
            Program.Step(button);
            Assert.Equal(x, MenuX);
            Program.Step("b_back");
            Assert.Equal(0, MenuX);
        }
        Assert.Equal(4, Logged("android: showAdInGame"));
    }

    [Fact]
    public void NoAdOnceAdsAreRemoved()
    {
        PlayerPrefs.SetInt("showads", 1);
        Program.Step("b_bow");
        Assert.Equal(-100, MenuX);
        Assert.Equal(0, Logged("android: showAdInGame"));
    }

    [Fact]
    public void PlayOpensBattle()
    {
        Program.Step("b_play1");
        Program.Step("b_play");
        Assert.Equal("Battle", Scene);
    }

    [Fact]
    public void WatchVideoSetsWatch100AndMovesTheOfferOffScreen()
    {
        Program.Step("b_play1");
        Program.Step("b_watchvideo");
        Assert.Equal(1, PlayerPrefs.GetInt("watch100"));
        Assert.Equal(-999, GameObject.Find("b_watchvideo").transform.localPosition.x);
    }

    [Fact]
    public void GoldVideoAddsThreeHundredCoins()
    {
        Program.Step("b_watchvideoGold");
        Assert.Equal(1, Logged("android: showVideoInGame"));
        Assert.Equal(550, PlayerPrefs.GetInt("gold"));
        Assert.Equal("550", Text("t_gold"));
    }

    [Fact]
    public void ShopShowsItemsAndBuysOnlyWhenTheCoinsSuffice()
    {
        var second = Item("bows", "2");
        Assert.Null(Label(Item("bows", "1"), "cost"));
        Assert.Equal("200", Label(second, "cost").text);
        Assert.Equal("Hunting bow", Label(second, "name").text);
        Assert.Equal(Item("bows", "1").position, GameObject.Find("select_bow").transform.position);
        Assert.Equal("bow1", Icon("button_bow"));
        Program.Step("b_bow");
        // Buying item 2 takes its 200 from the starting 250, leaving 50, saves ownership, selects
        // it and moves the selection frame onto it.
        Program.Step("2");
        Assert.Equal("50", Text("t_gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("bow2"));
        Assert.Equal(2, PlayerPrefs.GetInt("bow"));
        Assert.Equal("bow2", Icon("button_bow"));
        Assert.Null(Label(second, "cost"));
        Assert.Equal(second.position, GameObject.Find("select_bow").transform.position);
        // With 50 coins left, item 3 is not bought, and gold, ownership and selection stay
        // unchanged.
        Program.Step("3");
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("bow3"));
        Assert.Equal(2, PlayerPrefs.GetInt("bow"));
    }

    [Fact]
    public void OwnedItemIsSelectedAgainAndMarksMetrica()
    {
        PlayerPrefs.SetInt("gold", 1000);
        var metrica = GameObject.Find("AppMetrica").transform;
        foreach (var (panel, prefix, mark) in new[] { ("bows", "bow", 8), ("arrows", "arrow", 9) })
        {
            Program.Step("b_" + prefix);
            Program.Step("2");
            var gold = PlayerPrefs.GetInt("gold");
            // Tapping an owned item reselects it without charging; AppMetrica is raised to a
            // per-panel height (8 for bows, 9 for arrows) for some frames, which the 30 sampled
            // frames catch before it returns to 0.
            Engine.Tap(Camera.main.WorldToScreenPoint(Item(panel, "1").position));
            var marks = new List<float>();
            for (int i = 0; i < 30; i++)
            {
                Engine.Frame();
                marks.Add(metrica.position.y);
            }
            Assert.Contains(mark, marks);
            Assert.Equal(0, metrica.position.y);
            Assert.Equal(1, PlayerPrefs.GetInt(prefix));
            Assert.Equal(prefix + "1", Icon("button_" + prefix));
            Assert.Equal(gold, PlayerPrefs.GetInt("gold"));
            Program.Step("b_back");
        }
    }

    [Fact]
    public void PurchaseAsksTheStoreAndGrantsNothingUnpaid()
    {
        Program.Step("b_shop");
        // Starting a purchase only logs the store request; nothing is granted until the store
        // answers through buysuccess.
        Program.Step("removeads");
        Assert.Equal(1, Logged("android: startbuy(removeads)"));
        Assert.Equal(0, PlayerPrefs.GetInt("showads"));
        Assert.Equal(250, PlayerPrefs.GetInt("gold"));
        Assert.NotNull(GameObject.Find("removeads"));
    }

    [Fact]
    public void PaidStoreGrantsEachProduct()
    {
        // The test acts as the paid store, which calls buysuccess.
        var ui = UIData._Instance;
        ui.buysuccess("removeads");
        Assert.Equal(1, PlayerPrefs.GetInt("showads"));
        Assert.Null(GameObject.Find("removeads"));
        Assert.Equal(1, Logged("android: hideBannerInGame"));
        // Each coin product adds to the running total: 250 + 5000 = 5250, then + 20000 = 25250,
        // then + 50000 = 75250.
        foreach (var (product, gold) in new[] { ("gold5000", 5250), ("gold20000", 25250), ("gold50000", 75250) })
        {
            ui.buysuccess(product);
            Assert.Equal(gold, PlayerPrefs.GetInt("gold"));
            Assert.Equal(gold.ToString(), Text("t_gold"));
        }
    }
}
