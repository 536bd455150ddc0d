/*
 * Drives the splash, menu, level selection and store through the Play base's host, setting coins,
 * stock, open levels and owned machines in PlayerPrefs before each scene. Ads, opened addresses,
 * purchases and notifications are checked in the captured output text. The stock timer tests save
 * a remaining time and a quit time, then restart the app into the selection to see how the time
 * away is counted. BuyAtPrice runs the same short-by-one and exact-price purchase for any machine
 * offer.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The splash, the menu, the level selection, its machine offers, the store and the stock timer,
// then the rules these rest on: offline stock count, machine prices, pack caps, unpaid coin packs.
public class MenuAndStoreTests : Play
{
    /// <summary>
    /// Coin pack ids are this base with the pack number 1 to 4 appended.
    /// </summary>
    const string Sku = "com.syrinia.restaurant.cooking.management.coins";

    // ---------- small helpers ----------

    static bool Shown(string name) => Find(name) != null;
    static int Coins => PlayerPrefs.GetInt("TotalCoins");
    static int Stock => PlayerPrefs.GetInt("StockValue");
    static string SpriteOf(string name) => Find(name).GetComponent<Image>().sprite.name;
    static float X(string name) => Find(name).transform.localPosition.x;
    /// <summary>
    /// Splitting on the part gives one more piece than it occurs: "a, b, c" split on ", " gives 3
    /// pieces, so 2.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    // mm:ss as seconds
    static int Clock(string text) => int.Parse(text.Substring(0, 2)) * 60 + int.Parse(text.Substring(3, 2));

    void ToMenu()
    {
        // Scene 0 is the splash; four seconds cover its three and a half.
        Host.Open(0);
        Wait(4f);
        Assert.Equal("Menu", Host.SceneName);
    }

    /// <summary>
    /// The first n of 20 levels are open.
    /// </summary>
    static void OpenLevels(int n) => PlayerPrefsX.SetIntArray("LevelsUnlockArray", Enumerable.Range(0, 20).Select(i => i < n ? 1 : 0).ToArray());

    static void OwnMachines(params int[] machines)
    {
        PlayerPrefs.SetInt("MachineArraySet", 1);
        // Machine 1, the fry pan, is always owned.
        PlayerPrefsX.SetIntArray("Machines", Enumerable.Range(1, 10).Select(id => id == 1 || machines.Contains(id) ? 1 : 0).ToArray());
        PlayerPrefsX.SetIntArray("MachinesUpgraded", new int[10]);
    }

    // Into the selection with these coins and this stock (the stock timer already set up once),
    // until the machine offers show (0.7 s after the scene starts).
    void ToSelection(int coins, int stock, int levels = 1)
    {
        PlayerPrefs.SetInt("TotalCoins", coins);
        PlayerPrefs.SetInt("StockSetOnce", 1);
        PlayerPrefs.SetInt("StockValue", stock);
        OpenLevels(levels);
        ToSelection();
        Wait(0.5f);
    }

    void ToStoreTab(string tab)
    {
        Tap("Store");
        Tap(tab);
    }

    // The app was closed with `left` seconds on the stock timer, `away` seconds ago; started again into the selection.
    void ReopenAfter(int left, int away, int stock, bool focusAtStart = false)
    {
        PlayerPrefs.SetInt("StockSetOnce", 1);
        PlayerPrefs.SetInt("TimeSaved", 1);
        PlayerPrefs.SetInt("TimerShowSave", left);
        // The quit time is saved as local time text, `away` seconds back.
        PlayerPrefs.SetString("DateTime", (DateTime.Now - TimeSpan.FromSeconds(away)).ToString());
        PlayerPrefs.SetInt("StockValue", stock);
        if (focusAtStart)
        {
            Host.Open("SelectionScene");
            // The focus comes right after opening, before any frame has run.
            Host.Focus(true);
            Wait(0.5f);
        }
        else
        {
            Restart();
            ToSelection();
        }
    }

    // The timer shows `expected` seconds, less the half second played in the selection and the fraction of a
    // second that the saved clock drops.
    static void TimerShows(int expected)
    {
        int shown = Clock(TextOf("StockTimer"));
        // Allows two seconds below: a little played time plus the dropped fraction.
        Assert.InRange(shown, expected - 2, expected);
    }

    // Short of the price by one coin: the popup, nothing bought; with the price: bought, the offer goes away.
    static void BuyAtPrice(string offer, int price, Action tap)
    {
        // One coin short: the popup shows and nothing is spent; with the exact price the coins
        // fall to 0 and the offer goes.
        PlayerPrefs.SetInt("TotalCoins", price - 1);
        tap();
        Assert.True(Shown("NotEnoughPop"), offer + " at " + (price - 1));
        Assert.Equal(price - 1, Coins);
        Tap("NotEnoughClose");
        Assert.False(Shown("NotEnoughPop"));
        PlayerPrefs.SetInt("TotalCoins", price);
        tap();
        Assert.False(Shown("NotEnoughPop"), offer + " at " + price);
        Assert.Equal(0, Coins);
        Assert.Equal("0", TextOf("TotalCoins"));
        Assert.False(Shown(offer));
    }

    // ---------- one test per job ----------

    [Fact]
    public void SplashOpensTheMenuAfterThreeAndAHalfSeconds()
    {
        Host.Open(0);
        Wait(3.4f);
        Assert.Equal("Splash", Host.SceneName);
        Assert.True(Shown("SplashImage"));
        Wait(0.2f);
        Assert.Equal("Menu", Host.SceneName);
        Assert.True(Shown("Play"));
    }

    [Fact]
    public void MenuIntroPlaysThenPlayShowsLoadingAndOpensSelection()
    {
        ToMenu();
        // By now the intro has moved the logo to 200 and the reward button to -520, and the fade
        // is gone.
        Wait(1f);
        Assert.False(Shown("Fade"));
        Assert.Equal(200f, Find("Logo").transform.localPosition.y);
        Assert.Equal(-520f, X("Reward"));
        Assert.Contains("ad: interstitial 0", output.ToString());

        Tap("Play");
        Assert.True(Shown("LoadingScreen"));
        Assert.Contains("ad: interstitial 1", output.ToString());
        Wait(1.4f);
        Assert.Equal("Menu", Host.SceneName);
        Wait(0.2f);
        Assert.Equal("SelectionScene", Host.SceneName);
    }

    [Theory]
    [InlineData("More", "https://play.google.com/store/apps/developer?id=Syrinia")]
    [InlineData("RateUs", "market://details?id=com.syrinia.restaurant.cooking.management")]
    [InlineData("Privacy", "http://appmaker.example/privacy.html")]
    public void MenuLinkOpensItsAddressAfterAThirdOfASecond(string link, string url)
    {
        ToMenu();
        Tap(link);
        Wait(0.24f);
        // No address opens in the first 0.24 seconds; by 0.34 exactly one has opened.
        Assert.DoesNotContain("open URL", output.ToString());
        Wait(0.1f);
        Assert.Equal(1, Count(output.ToString(), "open URL " + url));
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(0, 1)]
    public void MusicAndSoundObeyTheSettingsAndOneSoundControllerIsKept(int musicOff, int soundOff)
    {
        // A saved 1 turns music or sound off.
        PlayerPrefs.SetInt("Music", musicOff);
        PlayerPrefs.SetInt("Sound", soundOff);
        ToMenu();
        var controller = Get<SoundController>();
        Assert.Equal(musicOff == 0, Find("BgMusic").GetComponent<AudioSource>().isPlaying);

        Tap("Play");
        Assert.Equal(soundOff == 0, Find("SplashTapSound").GetComponent<AudioSource>().isPlaying);
        Wait(2f);
        Assert.Equal("SelectionScene", Host.SceneName);
        // The controller carried over from the menu is the same one, and there is only one.
        Assert.Same(controller, Get<SoundController>());
        Assert.Single(Host.Objects, g => g.GetComponent<SoundController>() != null);
        Tap("Level2");
        Assert.Equal(soundOff == 0, Find("SelectionTapSound").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LevelSelectionStartsOpenLevelsOnlyAndReadsSavedProgress()
    {
        ToSelection();
        Assert.Equal("levelOpen", SpriteOf("Level1"));
        Assert.Equal("levelLocked", SpriteOf("Level2"));
        Tap("Level2");
        Wait(0.1f);
        // A locked level does not leave the selection.
        Assert.Equal("SelectionScene", Host.SceneName);

        // level 1 finished, as UIButtonsTap saves it; the tutorial done
        selectionscript.LevelsArrayUnlock[1] = 1;
        PlayerPrefsX.SetIntArray("LevelsUnlockArray", selectionscript.LevelsArrayUnlock);
        Tap("Level1");
        Wait(0.1f);
        // Until TutorialDone is set, level 1 opens the tutorial.
        Assert.Equal("TutorialScene", Host.SceneName);
        PlayerPrefs.SetInt("TutorialDone", 1);

        Restart();
        ToSelection();
        Assert.Equal("levelOpen", SpriteOf("Level2"));
        Assert.Equal("levelLocked", SpriteOf("Level3"));
        Tap("Level2");
        Wait(0.1f);
        Assert.Equal("kitchen_game", Host.SceneName);
        Assert.Equal(2, LevelManagerScript.CurrentLevel);
    }

    [Theory]
    [InlineData(7, new int[0], "Unlock2 Unlock3 Unlock4 Unlock5")]   // level 7 needs oven, chopping board, pot, mixer
    [InlineData(4, new[] { 2, 3 }, "Upgrade1")]                      // level 4's machines owned: the fry pan upgrade
    public void SelectionShowsTheOffersOfTheHighestOpenLevelInARow(int levels, int[] owned, string offers)
    {
        OwnMachines(owned);
        ToSelection(0, 50, levels);
        var row = offers.Split(' ');
        var shown = Host.Objects.Where(g => g.activeInHierarchy && g.transform.parent == Find("MachineShow").transform).Select(g => g.name);
        Assert.Equal(row.OrderBy(n => n), shown.OrderBy(n => n));
        for (int i = 0; i < row.Length; i++)
            Assert.Equal(-230f + i * 180, X(row[i]));
    }

    [Fact]
    public void BuyAMachineWithCoins()
    {
        ToSelection(24, 50, levels: 2);
        Tap("Unlock2");
        // The oven costs 25, so 24 coins bring the popup; 30 buy it and leave 5.
        Assert.True(Shown("NotEnoughPop"));
        Assert.True(Shown("Unlock2"));
        Assert.Equal(0, MachineShow.MachinesUnlockArray[1]);
        Tap("NotEnoughClose");

        PlayerPrefs.SetInt("TotalCoins", 30);
        Tap("Unlock2");
        Assert.False(Shown("Unlock2"));
        Assert.Equal("5", TextOf("TotalCoins"));
        Assert.Equal(1, MachineShow.MachinesUnlockArray[1]);
        // The owned machines are saved as comma-separated text.
        Assert.Equal("1,1,0,0,0,0,0,0,0,0", PlayerPrefs.GetString("Machines"));

        Restart();
        ToSelection();
        Wait(0.5f);
        Assert.True(Shown("Level2"));
        Assert.False(Shown("Unlock2"));
    }

    [Fact]
    public void UpgradeAMachineWithCoins()
    {
        OwnMachines(2, 3);
        // The fry pan upgrade costs exactly 1100.
        ToSelection(1100, 50, levels: 4);
        Tap("Upgrade1");
        Assert.False(Shown("Upgrade1"));
        Assert.Equal(0, Coins);
        Assert.Equal("0", TextOf("TotalCoins"));
        Assert.Equal(1, MachineShow.MachinesUpgradeArray[0]);
        Assert.Equal("1,0,0,0,0,0,0,0,0,0", PlayerPrefs.GetString("MachinesUpgraded"));
    }

    [Fact]
    public void BuyStockPacksWithCoins()
    {
        ToSelection(3000, 10);
        ToStoreTab("SuppliesTab");
        Tap("Stock20");
        // Stock20 costs 2000 coins (3000 to 1000) and Stock5 500.
        Assert.Equal((30, 1000), (Stock, Coins));
        Tap("Stock5");
        Assert.Equal((35, 500), (Stock, Coins));
        Assert.Equal("35", TextOf("StockValue"));
        Assert.Equal("500", TextOf("TotalCoins"));
        // Stock50 sells only when the stock is 0; at 35 the tap does nothing and shows no popup.
        Tap("Stock50");     // only at 0 stock
        Assert.Equal((35, 500), (Stock, Coins));
        Assert.False(Shown("NotEnoughPop"));
    }

    [Fact]
    public void StoreTabsSwitchThePages()
    {
        ToSelection();
        Tap("Store");
        Assert.True(Shown("InAppMain"));
        (string tab, string page, string icon)[] tabs = {
            ("MachinesTab", "MachinesParentMain", "storeMachinesIcon"),
            ("SuppliesTab", "SuppliesMain", "storeSuppliesIcon"),
            ("CoinsTab", "InAppMain", "storeCoinsIcon") };
        foreach (var (tab, page, icon) in tabs)
        {
            Tap(tab);
            // Exactly one page shows for each tab.
            Assert.Equal(new[] { page }, tabs.Select(t => t.page).Where(Shown));
            Assert.Equal(icon, SpriteOf("StoreIcon"));
        }
    }

    [Fact]
    public void RewardedVideoGivesStockOrCoins()
    {
        ToSelection(100, 20);
        ToStoreTab("SuppliesTab");
        Tap("WatchStock");
        Assert.Contains("ad: rewarded video", output.ToString());
        // A rewarded video gives 5 stock on the supplies tab and 500 coins on the coins tab.
        Assert.Equal((25, 100), (Stock, Coins));
        Assert.Equal("25", TextOf("StockValue"));

        Tap("CoinsTab");
        Tap("WatchCoins");
        Assert.Equal((25, 600), (Stock, Coins));
        Assert.Equal("600", TextOf("TotalCoins"));
    }

    [Fact]
    public void CoinPackIsCreditedOnlyWhenPaid()
    {
        ToSelection(100, 50);
        ToStoreTab("CoinsTab");
        Tap("Coins1");
        Assert.Contains("purchase: " + Sku + "1 not paid", output.ToString());
        Assert.Equal(100, Coins);
        Assert.Equal("100", TextOf("TotalCoins"));

        Get<StoreScript>().PurchaseSuccessful(Sku + "1");
        // Pack 1 credits 12500 coins once paid: 100 becomes 12600.
        Assert.Equal(12600, Coins);
        Assert.Equal("12600", TextOf("TotalCoins"));
    }

    [Fact]
    public void StockRegeneratesEveryFiveMinutesAlsoWhileClosed()
    {
        ToSelection(0, 8);
        Assert.Equal(8, int.Parse(TextOf("StockValue")));
        // With 8 stock the timer starts in its fifth minute.
        Assert.Equal(4, Clock(TextOf("StockTimer")) / 60);
        Wait(300f);
        Assert.Equal(9, Stock);
        Assert.Equal(9, int.Parse(TextOf("StockValue")));
        Assert.Contains("notification: stock reminder in 300 s", output.ToString());

        // closed for ten minutes
        PlayerPrefs.SetString("DateTime", (DateTime.Now - TimeSpan.FromSeconds(600)).ToString());
        Restart();
        ToSelection();
        // Ten minutes closed gives two stock: 9 becomes 11.
        Assert.Equal(11, Stock);
        Assert.Equal(11, int.Parse(TextOf("StockValue")));

        // closed for a day: full
        PlayerPrefs.SetString("DateTime", (DateTime.Now - TimeSpan.FromDays(1)).ToString());
        Restart();
        ToSelection();
        // A day away fills the stock to its cap of 50 and the timer reads FULL.
        Assert.Equal(50, Stock);
        Assert.Equal("FULL", TextOf("StockTimer"));
    }

    // ---------- the rules underneath ----------

    [Fact]
    public void StockTimerCountsTheTimeAwayFromTheTimeThatWasLeft()
    {
        // 200 of the 250 seconds away finish the running count (+1); the other 50 are spent from a
        // new 300, so 250 remain.
        ReopenAfter(left: 200, away: 250, stock: 10);
        Assert.Equal(11, Stock);
        TimerShows(250);            // 04:10

        // 100 seconds finish the count, 300 more add a second stock, and 100 are spent from the
        // next, leaving 200.
        ReopenAfter(left: 100, away: 500, stock: 10);
        Assert.Equal(12, Stock);
        TimerShows(200);            // 03:20

        // started straight into the selection: Start and the focus gained at start come before any frame
        ReopenAfter(left: 200, away: 250, stock: 10, focusAtStart: true);
        Assert.Equal(11, Stock);

        // The stock stops at 50, and the timer shows FULL.
        ReopenAfter(left: 100, away: 1000, stock: 48);
        Assert.Equal(50, Stock);
        Assert.Equal("50", TextOf("StockValue"));
        Assert.Equal("FULL", TextOf("StockTimer"));
    }

    [Fact]
    public void MachineOffersCostTheirPriceAndShowThePopupWhenShort()
    {
        PlayerPrefs.SetInt("UpgradeOven", 1);
        // UpgradeOven is set before entering, and the oven upgrade (Upgrade2) is then bought at
        // 6000.
        ToSelection(0, 50, levels: 20);      // level 20 needs pot, mixer, waffle maker and toaster
        BuyAtPrice("Unlock4", 75, () => Tap("Unlock4"));
        BuyAtPrice("Unlock8", 1000, () => Tap("Unlock8"));
        BuyAtPrice("Unlock9", 1250, () => Tap("Unlock9"));
        BuyAtPrice("Upgrade2", 6000, () => Tap("Upgrade2"));
        // no level offers the coffee machine: its store buttons, as wired to the offers
        var store = Get<StoreScript>();
        // Coffee machine unlock and upgrade each cost 2000.
        BuyAtPrice("Unlock10", 2000, store.CoffeeMachineUnlock);
        BuyAtPrice("Upgrade10", 2000, store.UpgradeCoffeeMachine);
        // Slot 0 is the default fry pan; 3, 7, 8 and 9 are the machines just bought, and upgrade
        // slots 1 and 9 were set.
        Assert.Equal("1,0,0,1,0,0,0,1,1,1", PlayerPrefs.GetString("Machines"));
        Assert.Equal("0,1,0,0,0,0,0,0,0,1", PlayerPrefs.GetString("MachinesUpgraded"));
    }

    [Theory]
    [InlineData("Stock5", 500, 5, 45)]
    [InlineData("Stock20", 2000, 20, 30)]
    [InlineData("Stock50", 5000, 50, 0)]
    public void StockPackSellsOnlyUpToItsCap(string pack, int price, int size, int cap)
    {
        // Coins one short at the cap stock bring the popup.
        ToSelection(price - 1, cap);
        ToStoreTab("SuppliesTab");
        Tap(pack);
        Assert.True(Shown("NotEnoughPop"));
        Assert.Equal((cap, price - 1), (Stock, Coins));
        Tap("NotEnoughClose");

        PlayerPrefs.SetInt("TotalCoins", price);
        // With the price but one stock over the cap the pack is refused without a popup: a pack
        // sells only when stock plus its size stays within 50.
        PlayerPrefs.SetInt("StockValue", cap + 1);
        Tap(pack);
        Assert.False(Shown("NotEnoughPop"));
        Assert.Equal((cap + 1, price), (Stock, Coins));

        PlayerPrefs.SetInt("StockValue", cap);
        Tap(pack);
        // At the cap the pack fills to 50 and spends all the coins; the stock shows with two
        // digits.
        Assert.Equal((cap + size, 0), (Stock, Coins));
        Assert.Equal((cap + size).ToString("00"), TextOf("StockValue"));
    }

    [Fact]
    public void UnpaidCoinPacksCreditNothing()
    {
        ToSelection(100, 50);
        ToStoreTab("CoinsTab");
        foreach (var pack in new[] { "Coins1", "Coins2", "Coins3", "Coins4" })
            Tap(pack);
        for (int k = 1; k <= 4; k++)
            Assert.Contains("purchase: " + Sku + k + " not paid", output.ToString());
        Assert.Equal(100, Coins);
        Assert.Equal("100", TextOf("TotalCoins"));
        // With no payment InAppDoneOnce stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt("InAppDoneOnce"));
    }
}
