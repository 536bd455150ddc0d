/*
 * Drives the kitchen scenes through the Play base's host: each test sets saved state in
 * PlayerPrefs, opens a scene, taps objects by name and advances time with Wait. It then asserts on
 * what the scene shows: popup heights (0 on screen, -800 off), sprites, texts, held item ids,
 * coins and saved arrays. The static helpers read the managers found by Get, and StartLevel, Go
 * and WalkTo carry the cook through a level. Going to a station only acts once the walk is over,
 * so Go steps frames until the mover stops.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The kitchen, played: settings, tutorial, level start, Play, walking, picking, cooking, dustbin, serving, coins,
// level end, the clock, pause/book/store/home, pinch zoom, backgrounds, machines bought in a level;
// then the rules these rest on: recipes, dropping, the path, stars and coins, the level's end.
public class KitchenTests : Play
{
    // ---------- small helpers ----------

    static GameplayManageScript Cook => Get<GameplayManageScript>();
    static LevelManagerScript Level => Get<LevelManagerScript>();
    static UIButtonsTap UI => Get<UIButtonsTap>();
    static PlayerMove Mover => Get<PlayerMove>();
    /// <summary>
    /// The cook's held item ids, copied out so they compare as a sequence; picking the egg then
    /// Ingredient2 gives {1, 2}.
    /// </summary>
    static int[] Held => Cook.ItemInStackArray.ToArray();
    static bool Shows(string name) => Find(name) != null;
    static Vector3 At(string name) => Find(name).transform.localPosition;
    static int Coins => PlayerPrefs.GetInt("TotalCoins");
    static float CameraSize => Camera.main.orthographicSize;
    /// <summary>
    /// Reads "mm:ss" at fixed positions, so both fields need two digits: "02:50" gives 2*60 + 50 =
    /// 170.
    /// </summary>
    static int Seconds(string clock) => int.Parse(clock.Substring(0, 2)) * 60 + int.Parse(clock.Substring(3, 2));

    /// <summary>
    /// The object must carry a SpriteRenderer or an Image; world objects are tried first, then UI
    /// images.
    /// </summary>
    static string SpriteOf(string name)
    {
        var go = Find(name);
        return (go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>().sprite).name;
    }

    /// <summary>
    /// Only direct children of the chair named "Customer(Clone)" count; the first one found is
    /// returned, and null if the chair is empty.
    /// </summary>
    static GameObject CustomerAt(int chair)
    {
        var t = Find("Chair" + chair).transform;
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).name == "Customer(Clone)") return t.GetChild(i).gameObject;
        return null;
    }

    /// <summary>
    /// Zero patience makes the customer leave within a tenth of a second, as the serving test
    /// shows.
    /// </summary>
    static void Patience(int chair, float seconds) => CustomerAt(chair).GetComponent<CustomerManageScript>().Patience = seconds;

    // Every customer but those on the chairs kept runs out of patience, the ones who come after too.
    static void SendAwayAllBut(params int[] keep)
    {
        // Eight rounds half a second apart cover four seconds, and the chair filter is
        // re-evaluated each round, so customers who sit down during the rounds are sent away too.
        for (int i = 0; i < 8; i++)
        {
            foreach (int chair in Enumerable.Range(1, 4).Where(c => !keep.Contains(c) && CustomerAt(c) != null)) Patience(chair, 0);
            Wait(0.5f);
        }
    }

    // Owned machines (ids), read by MachineShow in the selection on the way to a level.
    static void Machines(params int[] ids)
    {
        // Marks the machines array as set.
        PlayerPrefs.SetInt("MachineArraySet", 1);
        // Ids 1 to 10 map to indexes 0 to 9: Machines(1, 2, 3) stores {1,1,1,0,0,0,0,0,0,0}.
        PlayerPrefsX.SetIntArray("Machines", Enumerable.Range(1, 10).Select(id => ids.Contains(id) ? 1 : 0).ToArray());
        // No machine is upgraded, so the plain version of each owned machine shows.
        PlayerPrefsX.SetIntArray("MachinesUpgraded", new int[10]);
    }

    // Into a level and Play; the first customer sits down at once, the next after `between` seconds.
    void StartLevel(int level, float between = 1000)
    {
        ToKitchen(level);
        Wait(0.5f);
        // Set after the scene is loaded and before Play; the default of 1000 seconds keeps any
        // later customer away for the whole test.
        Get<CustomerGeneration>().TimeBetweenCustomers = between;
        Tap("Play");
        Wait(1);
    }

    // Tap a station; the cook walks there and acts.
    static void Go(string name)
    {
        Tap(name);
        // The 500-frame cap keeps an endless walk from hanging the test; the short wait lets the
        // station act on arrival.
        for (int i = 0; i < 500 && Mover.isMoving; i++) Host.Frame();
        Wait(0.1f);
    }

    // An egg fried and picked: 46 in hand.
    static void CookEgg()
    {
        Go("Egg");
        Go("FryPan");
        // A fried egg is ready 11.5 seconds after going on the pan; the cooking test checks it is
        // ready then and not yet burnt.
        Wait(11.5f);
        Go("FryPan");
    }

    // Taps `name` and checks the path the cook takes: its steps are walkable neighbours from where it stood
    // to `name`'s tile, where it ends; the body faces the last step's way.
    List<GameObject> WalkTo(string name)
    {
        // Before the first walk the mover has no current tile, so the walk starts from its start
        // tile.
        var from = Mover.currentTile ?? Mover.startTile;
        var target = Find(name).GetComponent<ItemSelect>().TargetObject;
        Tap(name);
        // The stored path runs from the target back, so it is reversed; it holds no tile for the
        // spot the cook starts on, which is why the first step is checked against `from`.
        var path = Mover.ShortestPath.AsEnumerable().Reverse().ToList();
        Assert.Equal(target, path.Last());
        var previous = from;
        foreach (var tile in path)
        {
            Assert.True(tile.GetComponent<Tile>().Walkable, tile.name + " is blocked");
            Assert.Contains(tile, previous.GetComponent<Tile>().neighbors);
            previous = tile;
        }
        for (int i = 0; i < 500 && Mover.isMoving; i++) Host.Frame();
        Assert.Equal(target, Mover.currentTile);
        Assert.Equal(target.transform.localPosition, Mover.transform.localPosition);
        // With a one-step path the step before the last is the starting tile.
        Tile last = path.Last().GetComponent<Tile>(), before = (path.Count > 1 ? path[path.Count - 2] : from).GetComponent<Tile>();
        // Walking to a higher column flips the body (x scale -1); any other last step leaves it at
        // 1.
        Assert.Equal(last.ColumnNumber > before.ColumnNumber ? -1 : 1, Find("PlayerBody").transform.localScale.x);
        Assert.Equal(last.RowNumber > before.RowNumber, Find("PlayerBody").GetComponent<Animator>().GetBool("UpAnim"));
        return path;
    }

    // ---------- one test per job ----------

    [Fact]
    public void Settings_SlideTheBar_ToggleSoundAndMusic_Saved()
    {
        ToKitchen(1);
        var music = Find("BgMusic").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Tap("Settings");
        Wait(0.3f);
        // Open, the bar sits 70 below its closed height of 0.
        Assert.Equal(new Vector3(230, -70, 0), At("SettingsBar"));

        // A saved 1 means sound off.
        Tap("Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("soundOff", SpriteOf("Sound"));
        Tap("Music");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal("musicOff", SpriteOf("Music"));
        Assert.False(music.isPlaying);
        Tap("Music");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal("musicOn", SpriteOf("Music"));
        Assert.True(music.isPlaying);

        Tap("Settings");
        Wait(0.3f);
        Assert.Equal(new Vector3(230, 0, 0), At("SettingsBar"));
        // The saved setting survives a restart.
        Restart();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void Tutorial_PlayedThrough_SetsTutorialDone_OpensKitchen()
    {
        PlayerPrefs.SetInt("TotalCoins", 50);
        ToSelection();
        Tap("Level1");
        Wait(1.5f);
        Assert.Equal("TutorialScene", Host.SceneName);
        // Host.Tap returns false: the egg takes no tap before the popups have run.
        Assert.False(Host.Tap("Egg"));                    // not yet
        Wait(1.5f);
        Assert.True(Shows("Popup1"));
        Wait(4);
        Assert.True(Shows("Popup2"));
        Wait(5);
        Assert.True(Shows("Popup3"));
        Assert.True(Shows("Customer"));
        Wait(8);
        Assert.True(Shows("Popup5"));

        Tap("Egg");
        Wait(1.5f);
        Assert.Equal(new[] { 1 }, Held);
        Assert.True(Shows("Popup6"));
        Tap("FryPan");
        Wait(2.5f);
        Assert.True(Shows("Popup7"));
        // The fry pan already shows the fried egg, id 46, that the egg makes.
        Assert.Equal(46, Find("FryPan").GetComponent<ItemSelect>().RecipeItemID);
        Wait(24);
        Assert.True(Shows("Popup10"));
        Tap("FryPan");
        Wait(1);
        Assert.Equal(new[] { 46 }, Held);
        Assert.True(Shows("Popup12"));
        Tap("Dustbin");
        Wait(2);
        Assert.Empty(Held);
        Assert.Equal(50, Coins);                          // free in the tutorial
        Assert.True(Shows("Popup11"));
        Wait(3);
        // The recipe book opens over a dark background, then closes by itself three seconds later.
        Assert.Equal(0, At("RecipeBookPopup").y);
        Assert.True(Shows("TransBg"));
        Wait(3);
        Assert.Equal(-800, At("RecipeBookPopup").y);
        Wait(3);
        Assert.True(Shows("PinchZoomHint"));
        // TutorialDone is written only at the end, right before the kitchen scene opens.
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialDone"));
        Wait(4.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialDone"));
        Assert.Equal("kitchen_game", Host.SceneName);
    }

    [Fact]
    public void LevelStart_ShowsNumber_Customers_ItsStations_RecipeBook_Target()
    {
        Machines(1, 2, 3);
        ToKitchen(3);
        Wait(0.5f);
        Assert.Equal("3", TextOf("LevelNumber"));
        // Level 3 has 7 customers and a target of 50 coins.
        Assert.Equal("7", TextOf("CustomersToServe"));
        Assert.Equal("50", TextOf("TargetCoinsValue"));
        // Owning machines 1, 2 and 3 shows fry pan, oven and chopping board; the pot and the
        // upgraded fry pan stay hidden.
        foreach (var shown in new[] { "Egg", "Ingredient2", "Ingredient3", "Ingredient4", "FryPan", "Oven", "ChoppingBoard", "Recipe1", "Recipe2", "Recipe3", "TargetRecipe3" })
            Assert.True(Shows(shown), shown);
        foreach (var hidden in new[] { "Ingredient5", "Pot", "UpgradedFryPan", "Recipe4", "TargetRecipe4" })
            Assert.False(Shows(hidden), hidden);
        Assert.Equal(0, At("TargetPopup").y);
        Assert.Equal(-800, At("MachineUnlockPopup").y);

        Assert.Equal("recipe1", SpriteOf("RecipeShow"));
        Tap("RecipeBook");
        Tap("Recipe2");
        Assert.Equal("recipe2", SpriteOf("RecipeShow"));
    }

    [Fact]
    public void Play_SpendsTenStock_SendsTargetAway_CustomersCome()
    {
        ToKitchen(1);
        Wait(0.5f);
        Assert.Equal(50, PlayerPrefs.GetInt("StockValue"));
        Assert.False(Shows("Customer(Clone)"));
        Tap("Play");
        Wait(1.1f);
        // Play costs 10 stock: 50 becomes 40, saved and shown.
        Assert.Equal(40, PlayerPrefs.GetInt("StockValue"));
        Assert.Equal("40", TextOf("StockValue"));
        Assert.Equal(-800, At("TargetPopup").y);
        Assert.False(Shows("TransBg"));
        Assert.NotNull(CustomerAt(1));
        // ToKitchen leaves the customer gap at its default, so a second customer sits down within
        // about four seconds.
        Wait(4);
        Assert.NotNull(CustomerAt(2));
    }

    [Fact]
    public void Walking_GoesRoundBlockedTiles_TurnsWithTheWay()
    {
        StartLevel(1);
        // The level must have a blocked tile, or the path checks below prove nothing.
        Assert.Contains(Host.Objects, g => g.GetComponent<Tile>() is Tile t && !t.Walkable);
        Assert.Null(Mover.currentTile);                        // the first walk starts from the start tile
        WalkTo("FryPan");                                      // to the right, down
        Assert.Equal(-1, Find("PlayerBody").transform.localScale.x);
        WalkTo("Customer(Clone)");                             // to the left, up: straight on it would cross the shelf's tiles
        Assert.Equal(1, Find("PlayerBody").transform.localScale.x);
        Assert.True(Find("PlayerBody").GetComponent<Animator>().GetBool("UpAnim"));
    }

    [Fact]
    public void Picking_TwoAtMost_ATappedHeldOneGoesBack()
    {
        Machines(1, 2, 3);
        StartLevel(3);
        Go("Egg");
        Go("Ingredient2");
        Assert.Equal(new[] { 1, 2 }, Held);
        Assert.True(Shows("Plate1") && Shows("Plate2"));
        Go("Ingredient3");
        // With two items held a third pick is refused.
        Assert.Equal(new[] { 1, 2 }, Held);
        // Tapping the held egg puts it back; Ingredient2 moves to the first plate.
        Go("Egg");
        Assert.Equal(new[] { 2 }, Held);
        Assert.False(Shows("Plate2"));
        Assert.Equal("raw2", SpriteOf("Plate1Item"));

        Go("Dustbin");
        Go("Ingredient3");
        // Ingredients 3 and 4 make dish 48 on the chopping board, as the recipe table below lists.
        Go("Ingredient4");
        Go("ChoppingBoard");
        Wait(15);
        Go("Egg");
        Go("ChoppingBoard");
        Assert.Equal(new[] { 1, 48 }, Held);
        // The cooked dish, held second, becomes the first.
        Go("Egg");                                             // the raw egg goes back, the cooked dish moves up
        Assert.Equal(new[] { 48 }, Held);
        Assert.Equal("cooked3", SpriteOf("Plate1Item"));
    }

    [Fact]
    public void Cooking_EggFriesAndIsPicked_ASecondLeftOnThePanBurns()
    {
        StartLevel(1);
        Go("Egg");
        Go("FryPan");
        Wait(1);
        var pan = Find("FryPan").GetComponent<ItemSelect>();
        Assert.Empty(Held);
        Assert.Equal(46, pan.RecipeItemID);
        Assert.True(Find("FryPanSound").GetComponent<AudioSource>().isPlaying);
        Assert.True(Shows("Fire1"));
        // About a second into an eleven-second cook the progress fill is between 5 and 20 percent.
        Assert.InRange(Find("FryPanProgressFill").transform.localScale.x, 0.05f, 0.2f);
        Wait(10.5f);
        Assert.True(pan.ItemCookedReady);
        Assert.Equal("cooked1", SpriteOf("FryPanDish"));
        Assert.False(Shows("Fire1"));
        Assert.False(Find("FryPanSound").GetComponent<AudioSource>().isPlaying);
        Go("FryPan");
        Assert.Equal(new[] { 46 }, Held);
        Assert.Equal("cooked1", SpriteOf("Plate1Item"));
        Assert.False(Shows("FryPanDish"));

        Go("Egg");
        Go("FryPan");
        Wait(11.5f);
        // A ready dish left on the pan first shows the burn warning, then burns 26 seconds later.
        Assert.True(Shows("FryPanBurn"));
        Wait(26);
        Assert.True(pan.ItemBurned);
        Assert.Equal("burntDish", SpriteOf("FryPanDish"));
        Go("FryPan");
        // The burnt dish has id 100 and is held second, behind the egg.
        Assert.Equal(new[] { 46, 100 }, Held);
        Assert.Equal("burntDish", SpriteOf("Plate2Item"));
    }

    [Fact]
    public void Dustbin_ThrowsTheTopItem_TwoCoinsRaw_FiveCooked()
    {
        PlayerPrefs.SetInt("TotalCoins", 100);
        StartLevel(1);
        CookEgg();
        Go("Egg");
        // The raw egg, picked last, is on top and goes into the dustbin first.
        Assert.Equal(new[] { 46, 1 }, Held);
        Go("Dustbin");
        Assert.Equal(new[] { 46 }, Held);
        // A raw item costs 2 coins (100 to 98), a cooked one 5 (98 to 93).
        Assert.Equal(98, Coins);
        Go("Dustbin");
        Assert.Empty(Held);
        Assert.Equal(93, Coins);
        Assert.Equal("93", TextOf("TotalCoins"));
    }

    [Fact]
    public void Serving_RightDishPaysStarsAndACoin_WrongDishNothing_ImpatientCustomerLeaves()
    {
        // A four-second gap brings a second customer for the end of the test.
        StartLevel(1, between: 4);
        Patience(1, 600);
        Go("Egg");
        Go("Customer(Clone)");                                 // a raw egg, not the fried one
        // A wrong dish is refused: the customer stays and can still be served.
        Assert.NotNull(CustomerAt(1).GetComponent<ItemSelect>());
        Assert.Equal(new[] { 1 }, Held);
        Assert.Empty(UI.CoinPrefArray);

        Go("FryPan");
        Wait(11.5f);
        Go("FryPan");
        Go("Customer(Clone)");
        Assert.Empty(Held);
        // Served at once, well within its patience: 3 stars and one coin laid down.
        Assert.Equal(3, Level.TotalStarsGotInLevel);
        Assert.Single(UI.CoinPrefArray);
        Assert.Equal("1", TextOf("CustomersServed"));
        Wait(1.1f);
        Assert.Null(CustomerAt(1));

        var second = CustomerAt(2);
        Patience(2, 0);
        Wait(0.1f);
        // Unity's == reports a destroyed object as null, so the customer who left compares equal
        // to null.
        Assert.True(second == null);                           // gone (the next one may sit down already)
        // The count covers customers served and customers who left.
        Assert.Equal(2, Level.ServeAndFailCustomersCount);
        Assert.Single(UI.CoinPrefArray);
        Assert.Equal("1", TextOf("CustomersServed"));
    }

    [Fact]
    public void CollectACoin_CoinsEarnedRise_ItsChairTakesTheNextCustomer()
    {
        // A half-second gap fills all four chairs within the next second and a half.
        StartLevel(1, between: 0.5f);
        Wait(1.5f);
        Assert.All(Enumerable.Range(1, 4), c => Assert.NotNull(CustomerAt(c)));
        CookEgg();
        Go("Customer(Clone)");
        Wait(1.5f);
        Assert.Null(CustomerAt(1));                             // the coin keeps the chair
        Assert.Equal("0", TextOf("CoinsEarned"));
        Tap("Coin");
        // The 15 coins of the fried egg served with 3 stars go to both the coins earned and the
        // total.
        Assert.Equal("15", TextOf("CoinsEarned"));
        Assert.Equal("15", TextOf("TotalCoins"));
        Assert.False(Shows("Coin"));
        Wait(0.1f);
        Assert.NotNull(CustomerAt(1));
    }

    [Fact]
    public void LevelDone_AfterItsCustomers_LeftCoinsCollected_ProgressSaved_StarsShown()
    {
        PlayerPrefs.SetInt("TotalCoins", 100);
        // Level 1 has 5 customers: four are sent away and the fifth, on chair 1, is served.
        StartLevel(1, between: 0.2f);
        Patience(1, 600);
        SendAwayAllBut(1);
        Assert.Equal(4, Level.ServeAndFailCustomersCount);
        CookEgg();
        Go("Customer(Clone)");                                 // the fifth; its coin stays on the table
        Wait(5);
        Assert.Equal(0, At("LevelDonePopup").y);
        // The uncollected coin still counts at level end: 100 + 15 = 115.
        Assert.Equal("15", TextOf("DoneCoins"));
        foreach (var star in new[] { "Star1", "Star2", "Star3" }) Assert.Equal(Vector3.one, Find(star).transform.localScale);
        Assert.Equal(115, Coins);
        // Finishing level 1 opens level 2, at index 1.
        Assert.Equal(1, selectionscript.LevelsArrayUnlock[1]);
        Assert.Equal(new[] { 1, 1 }, PlayerPrefsX.GetIntArray("LevelsUnlockArray").Take(2));
        Assert.Equal(3, PlayerPrefsX.GetIntArray("StarsInLevel")[0]);
        Assert.Equal(15, PlayerPrefsX.GetIntArray("CoinsInLevel")[0]);
        Assert.Equal(-800, At("LevelFailPopup").y);
    }

    [Fact]
    public void Level15Clock_CountsDownFromThreeMinutes_FailsAtZero()
    {
        Machines(1, 4, 5, 8);
        ToKitchen(15);
        Wait(2);
        Assert.True(Shows("Timer"));
        Assert.Equal("03:00", TextOf("Clock"));
        Assert.Equal("03:00", TextOf("TargetTime"));
        Get<CustomerGeneration>().TimeBetweenCustomers = 1000;
        Tap("Play");
        Wait(10);
        // Ten seconds of play take 180 down to about 170; the range allows for frame steps.
        Assert.InRange(Seconds(TextOf("Clock")), 169, 171);
        Assert.Equal(-800, At("LevelFailPopup").y);
        Wait(171);
        Assert.Equal("00:00", TextOf("Clock"));
        Assert.Equal(0, At("LevelFailPopup").y);
    }

    [Fact]
    public void PauseResume_RecipeBook_Store_Home()
    {
        StartLevel(1);
        Tap("Pause");
        Wait(0.6f);
        // Pause, recipe book and store each stop time and give it back on close.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, At("PausePopup").y);
        Tap("Resume");
        Wait(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(-800, At("PausePopup").y);

        Tap("RecipeBook");
        Wait(0.6f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, At("RecipeBookPopup").y);
        Tap("RecipeBookClose");
        Wait(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(-800, At("RecipeBookPopup").y);
        Assert.False(Shows("TransBg"));

        Tap("Store");
        Wait(0.6f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, At("StorePopup").y);
        Tap("StoreClose");
        Wait(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(-800, At("StorePopup").y);

        Tap("Pause");
        Tap("Home");
        Assert.True(Shows("LoadingScreen"));
        Wait(2);
        Assert.Equal("SelectionScene", Host.SceneName);
        // Leaving for home from the pause restores normal time.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PinchZoom_Between3And5_NotWhileTheDarkBackgroundShows()
    {
        ToKitchen(1);
        Program.Pinch(2);
        // While the target popup's dark background shows, pinching leaves the camera at 5.
        Assert.Equal(5, CameraSize);                            // the target popup's dark background
        Tap("Play");
        Wait(1);
        Program.Pinch(2);
        // After Play a pinch of 2 takes the size from 5 to 4; large pinches stop at 3 and 5.
        Assert.Equal(4, CameraSize);
        Program.Pinch(100);
        Assert.Equal(3, CameraSize);
        Program.Pinch(-100);
        Assert.Equal(5, CameraSize);
    }

    [Fact]
    public void Backgrounds_FitTheScreen_AgainOnKeyR()
    {
        ToKitchen(1);
        // The background scales as aspect times twice the camera size: 1280/720 * 2 * 5 gives
        // about 17.78, and the floor 2 * 5 = 10.
        Assert.Equal(1280f / 720 * 10, Find("Wall").transform.localScale.x, 3);
        Assert.Equal(10, Find("Floor").transform.localScale.y, 3);
        Tap("Play");
        Wait(1);
        Program.Pinch(2);
        int width = Screen.width, height = Screen.height;
        try
        {
            // On a square screen, after the pinch to size 4, the R key re-fits to 1 * 2 * 4 = 8
            // for both; the finally block restores the screen for later tests.
            Screen.width = Screen.height = 1000;
            Host.Key(KeyCode.R);
            Host.Frame();
            Assert.Equal(8, Find("Wall").transform.localScale.x, 3);
            Assert.Equal(8, Find("Floor").transform.localScale.y, 3);
        }
        finally
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    [Fact]
    public void MachineBoughtInALevel_AppearsInTheKitchen()
    {
        PlayerPrefs.SetInt("TotalCoins", 100);
        // Only the fry pan is owned by default, so level 2 asks for the oven.
        ToKitchen(2);
        Wait(0.5f);
        Assert.Equal(0, At("MachineUnlockPopup").y);
        Assert.False(Shows("Oven"));
        Tap("MachineUnlockStore");
        Wait(0.6f);
        Assert.Equal(0, At("StorePopup").y);
        Tap("Unlock2");
        Wait(2);
        Assert.True(Shows("Oven"));
        Assert.False(Shows("Unlock2"));
        // The oven costs 25: 100 becomes 75.
        Assert.Equal(75, Coins);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("Machines")[1]);
        Assert.Equal(-800, At("StorePopup").y);
        // After buying, the store closes and the target popup comes back.
        Assert.Equal(0, At("TargetPopup").y);
    }

    [Fact]
    public void MachineUpgradedInALevel_TheUpgradedOneReplacesThePlainOne()
    {
        PlayerPrefs.SetInt("TotalCoins", 1200);
        Machines(1, 2, 3);
        ToKitchen(4);
        Wait(0.5f);
        Assert.Equal(0, At("MachineUpgradePopup").y);
        Assert.True(Shows("FryPan"));
        Tap("MachineUpgradeStore");
        Wait(0.6f);
        Tap("Upgrade1");
        Wait(2);
        Assert.True(Shows("UpgradedFryPan"));
        Assert.False(Shows("FryPan"));
        // The fry pan upgrade costs 1100: 1200 becomes 100.
        Assert.Equal(100, Coins);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("MachinesUpgraded")[0]);
    }

    // ---------- the rules the jobs rest on ----------

    [Theory]
    [InlineData(1, new[] { 1 }, 46)]
    [InlineData(1, new[] { 74 }, 75)]
    [InlineData(2, new[] { 60 }, 61)]
    [InlineData(3, new[] { 6 }, 57)]
    [InlineData(3, new[] { 4, 3 }, 48)]
    [InlineData(3, new[] { 15, 13, 14 }, 70)]
    [InlineData(4, new[] { 1 }, 65)]
    [InlineData(4, new[] { 6, 3 }, 50)]
    [InlineData(5, new[] { 17, 1 }, 74)]
    [InlineData(5, new[] { 12, 11, 1 }, 66)]
    [InlineData(6, new[] { 72, 65 }, 73)]
    [InlineData(6, new[] { 10, 46, 4 }, 64)]
    [InlineData(7, new[] { 13, 66 }, 68)]
    [InlineData(7, new[] { 57, 7, 1 }, 60)]
    [InlineData(8, new[] { 68 }, 69)]
    [InlineData(9, new[] { 10 }, 72)]
    [InlineData(2, new[] { 1 }, 0)]             // an egg in the oven
    [InlineData(1, new[] { 1, 5 }, 0)]          // two in the fry pan
    [InlineData(5, new[] { 1, 3 }, 0)]          // a three-item recipe short of one
    public void Recipe_IsMatchedPerMachine_AWrongCombinationGivesNothing(int machine, int[] items, int dish)
    {
        // Opening the scene is enough to reach the recipe table; no level is played.
        Host.Open("kitchen_game");
        // Zero means no recipe of that machine matches the items.
        Assert.Equal(dish, Cook.ReturnRecipeID(machine, items.ToList()));
    }

    [Theory]
    [InlineData("Egg", "Oven", new[] { 1 }, 0)]                              // no oven recipe uses an egg: kept
    [InlineData("Ingredient2 Egg", "Oven", new[] { 1 }, 47)]                 // the first held goes in, the egg moves up
    [InlineData("Egg Ingredient2", "Oven", new[] { 1 }, 47)]                 // the second held goes in
    [InlineData("Ingredient3 Ingredient4", "ChoppingBoard", new int[0], 48)] // both go in: a two-item recipe
    public void Dropping_OnlyWhatARecipeOfThatMachineUses(string picks, string machine, int[] kept, int dish)
    {
        Machines(1, 2, 3);
        StartLevel(3);
        foreach (var pick in picks.Split(' ')) Go(pick);
        Go(machine);
        var m = Find(machine).GetComponent<ItemSelect>();
        Assert.Equal(kept, Held);
        Assert.Equal(dish, m.RecipeItemID);
        // Cooking starts only when the drop made a dish.
        Assert.Equal(dish != 0, m.cookingStart);
        Assert.Equal(kept.Length > 0, Shows("Plate1"));
        Assert.False(Shows("Plate2"));
        if (kept.Length > 0) Assert.Equal("raw" + kept[0], SpriteOf("Plate1Item"));
    }

    [Fact]
    public void Path_GoesThroughTheOnlyGapOfAWall()
    {
        StartLevel(1);
        // Blocks Tile6_0 to Tile6_7, leaving Tile6_8 as the one gap the walk to the customer must
        // use.
        for (int l = 0; l < 8; l++) Find("Tile6_" + l).GetComponent<Tile>().Walkable = false;
        var path = WalkTo("Customer(Clone)");
        Assert.Contains(Find("Tile6_8"), path);
    }

    [Fact]
    public void Path_ToAnUnreachableTile_TheCookStays_TheNextWalkWorks()
    {
        StartLevel(1);
        Patience(1, 600);
        var pan = Find("FryPan").GetComponent<ItemSelect>();
        var panTile = pan.TargetObject.GetComponent<Tile>();
        panTile.Walkable = false;
        Tap("FryPan");                                         // from the start tile
        // A walk to a blocked tile does not start; the cook is put on its start tile.
        Assert.False(Mover.isMoving);
        Assert.Equal(Mover.startTile, Mover.currentTile);
        Go("Egg");
        Tap("FryPan");                                         // from the egg's tile
        Assert.False(Mover.isMoving);
        Go("Customer(Clone)");
        // The raw egg stays held: the customer refuses it and the pan is never reached.
        Assert.Equal(new[] { 1 }, Held);                       // a raw egg: the customer takes nothing, nor does the pan
        Assert.Equal(0, pan.RecipeItemID);
        panTile.Walkable = true;
        Go("FryPan");
        Assert.Equal(46, pan.RecipeItemID);
    }

    [Theory]
    [InlineData(0, 3, 15)]     // served in the first third of its patience
    [InlineData(12, 2, 12)]    // in the second
    [InlineData(22, 1, 11)]    // in the last
    public void ServedCustomer_StarsByThirdsOfPatience_CoinsForRecipeAndStars(float wait, int stars, int coins)
    {
        ToKitchen(1);
        Wait(0.5f);
        // The egg is cooked before Play, so it is ready as soon as the first customer sits.
        CookEgg();
        Get<CustomerGeneration>().TimeBetweenCustomers = 1000;
        Tap("Play");
        Wait(0.1f);
        // With 30 seconds of patience the thirds end at 10 and 20: waiting 0, 12 or 22 seconds
        // lands in the first, second or last.
        Patience(1, 30);
        Wait(wait);
        Go("Customer(Clone)");
        Assert.Equal(stars, Level.TotalStarsGotInLevel);
        // Exactly one coin is on the table; its value is read from the first child.
        Assert.Equal(coins, UI.CoinPrefArray.Single().transform.GetChild(0).GetComponent<CoinInfo>().CoinsEarnValue);
    }

    [Theory]
    [InlineData(1, 4, 100, null)]                  // a customer still to come
    [InlineData(1, 5, 9, "LevelFailPopup")]        // all came, short of the 10 coins
    [InlineData(15, 0, 299, null)]                 // timed level: customers do not count
    [InlineData(15, 0, 300, "LevelDonePopup")]     // its 300 coins reached
    public void LevelEnd_ByCustomersBelow15_ByCoinTargetFrom15(int level, int handled, int coins, string popup)
    {
        Machines(1, 4, 5, 8);
        StartLevel(level);
        // The counters are set by hand and the end check called directly, without playing the
        // level; the stars are set so a done popup has values.
        var lm = Level;
        lm.ServeAndFailCustomersCount = handled;
        lm.coinsEarnedInLevel = coins;
        lm.CustomerHandledCount = 1;
        lm.TotalStarsGotInLevel = 3;
        // Below level 15 the level ends once all its customers are handled and fails short of the
        // coin target (5 customers, 9 of 10 coins); from level 15 the 300-coin target decides.
        lm.CheckNoOfCustmers();
        Wait(3);
        foreach (var name in new[] { "LevelDonePopup", "LevelFailPopup" })
            Assert.Equal(name == popup ? 0 : -800, At(name).y);
    }
}
