// The game's scenes, built in code as Unity would load them, with blank placeholder art.
// World objects (kitchen) are in world units; UI objects (under "Canvas") in canvas pixels.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene's object tree in code. The small helpers create game objects, attach
/// components and fill the public fields of the game's scripts, and each scene builder wires those
/// scripts to the objects they drive.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Hands each builder to Host with its index and name. Program calls this once, before its
    /// first Host.Open, so every index it opens already has a builder.
    /// </summary>
    public static void Register()
    {
        // Program opens index 0 first, so the splash scene is always the first one built.
        Host.Scene(0, "Splash", Splash);
        Host.Scene(1, "Menu", Menu);
        Host.Scene(2, "SelectionScene", Selection);
        Host.Scene(3, "TutorialScene", Tutorial);
        Host.Scene(4, "kitchen_game", Kitchen);
    }

    // ---------- small helpers ----------

    static Sprite S(string name) => name == null ? null : new Sprite(name);
    /// <summary>
    /// Names run from prefix1 to prefixCount, so entry i holds sprite i+1. For example,
    /// Sprites("raw", 3) gives raw1, raw2 and raw3.
    /// </summary>
    static Sprite[] Sprites(string prefix, int count) => Enumerable.Range(1, count).Select(i => S(prefix + i)).ToArray();
    /// <summary>
    /// Lowercases only the first character and expects a non-empty string, so "FryPan" becomes
    /// "fryPan". Many sprite names come from object names this way.
    /// </summary>
    static string Lower(string s) => char.ToLowerInvariant(s[0]) + s.Substring(1);

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. Deactivation
    /// comes last, and an inactive object still stays in the hierarchy under its parent.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (!active) go.SetActive(false);
        return go;
    }

    // A script as Unity loads it: public lists and arrays are never null.
    static T Add<T>(GameObject go) where T : MonoBehaviour, new()
    {
        // Each public instance field is read through reflection. A null one-dimensional array
        // becomes an empty array, and a null List<> becomes a new list, so builder code such as
        // gm.Rows.Add can append without a null check. Other field types and multi-dimensional
        // arrays are left as they are.
        var c = go.AddComponent<T>();
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.GetValue(c) == null && f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1)
                f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            else if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                f.SetValue(c, Activator.CreateInstance(f.FieldType));
        return c;
    }

    /// <summary>
    /// A null sprite name gives a renderer with no sprite. Machines and plates use these as empty
    /// slots.
    /// </summary>
    static SpriteRenderer Spr(string name, Transform parent, float x, float y, string sprite, bool active = true)
    {
        var r = Obj(name, parent, x, y, active).AddComponent<SpriteRenderer>();
        r.sprite = S(sprite);
        return r;
    }

    /// <summary>
    /// With no sprite given, the name is used with its first letter lowercased, so "MenuBackground"
    /// gets the "menuBackground" sprite.
    /// </summary>
    static Image Img(string name, Transform parent, float x, float y, string sprite = null, bool active = true)
    {
        var image = Obj(name, parent, x, y, active).AddComponent<Image>();
        image.sprite = S(sprite ?? Lower(name));
        return image;
    }

    /// <summary>
    /// The text defaults to empty. Callers pass the value the HUD or popup should show at load.
    /// </summary>
    static Text Txt(string name, Transform parent, float x, float y, string text = "", bool active = true)
    {
        var t = Obj(name, parent, x, y, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The sprite falls back through Img to the lowercased name, so "Play" uses "play". A null
    /// click adds no listener; the Sound and Music buttons add their own afterwards.
    /// </summary>
    static GameObject Btn(string name, Transform parent, float x, float y, Action click, bool active = true, string sprite = null)
    {
        var go = Img(name, parent, x, y, sprite, active).gameObject;
        var button = go.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return go;
    }

    // Popups that scripts slide in with iTween "y": active, off screen.
    static GameObject Popup(string name, Transform parent) => Img(name, parent, 0, -800).gameObject;

    /// <summary>
    /// A full-canvas "transBg" image tinted black at 0.6 alpha, placed behind popups. Callers
    /// choose whether it starts active.
    /// </summary>
    static Image Dark(Transform canvas, string name, bool active)
    {
        var bg = Img(name, canvas, 0, 0, "transBg", active);
        bg.color = new Color(0, 0, 0, 0.6f);
        return bg;
    }

    /// <summary>
    /// An orthographic camera of size 5 at z -10, named "MainCamera". The screen command prints
    /// this size for any camera.
    /// </summary>
    static Camera Cam()
    {
        var cam = Obj("MainCamera").AddComponent<Camera>();
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.orthographic = true;
        cam.orthographicSize = 5;
        return cam;
    }

    /// <summary>
    /// Maps each component to the game object it sits on.
    /// </summary>
    static GameObject[] Gos(IEnumerable<Component> cs) => cs.Select(c => c.gameObject).ToArray();

    // ---------- 0 Splash ----------

    static void Splash()
    {
        // The splash scene has only a camera, the splash image on its own canvas and the
        // SplashManager script.
        Cam();
        Img("SplashImage", Obj("Canvas").transform, 0, 0, "splash");
        Add<SplashManager>(Obj("SplashManager"));
    }

    // ---------- 1 Menu ----------

    static void Menu()
    {
        // The menu scene's sound controller carries one AudioSource per sound field.
        Cam();
        var sound = Add<SoundController>(Obj("SoundController"));
        // Each sound field gets its own child object, named after the sound, with one AudioSource
        // on it.
        AudioSource A(string n) => Obj(n, sound.transform).AddComponent<AudioSource>();
        sound._bgMusic = A("BgMusic"); sound._btnTapSound = A("ButtonTapSound"); sound._splashTapSound = A("SplashTapSound");
        sound._selectionTapSound = A("SelectionTapSound"); sound._popupOpen = A("PopupOpenSound"); sound._popupClose = A("PopupCloseSound");
        sound._starsSound = A("StarsSound"); sound._pauseSound = A("PauseSound"); sound._buyItem = A("BuyItemSound");

        // The menu script is a SplashScript on an object named MenuManager. Its logo, button,
        // loading and fade fields are filled below.
        var menu = Add<SplashScript>(Obj("MenuManager"));
        var canvas = Obj("Canvas").transform;
        Img("MenuBackground", canvas, 0, 0);
        menu.logo = Img("Logo", canvas, 0, 450).gameObject;
        // The logo is placed at y 450, and its tween goes from y 212 to 200 over 0.3 seconds.
        var logoTween = Add<TweenPosition>(menu.logo);
        logoTween.from = new Vector3(0, 212, 0); logoTween.to = new Vector3(0, 200, 0); logoTween.duration = 0.3f;
        // Play sits in the middle. More, RateUs and Privacy form a row at y -250, at x -220, 0 and
        // 220.
        menu.PlayBtn = Btn("Play", canvas, 0, -20, menu.playClicked);
        menu.moreBtn = Btn("More", canvas, -220, -250, menu.MoreClicked);
        menu.rateUsBtn = Btn("RateUs", canvas, 0, -250, menu.RateUsClicked);
        Btn("Privacy", canvas, 220, -250, menu.PrivacyClicked);
        // The reward button starts off to the left at x -800. Its tween goes to x -520 over 0.3
        // seconds.
        menu.RewardBtn = Img("Reward", canvas, -800, -150, "rewardBtn").gameObject; // no handler in the scripts
        var rewardTween = Add<TweenPosition>(menu.RewardBtn);
        rewardTween.from = new Vector3(-800, -150, 0); rewardTween.to = new Vector3(-520, -150, 0); rewardTween.duration = 0.3f;
        // The loading screen starts inactive. Its "Loading..." text is a child, so it shows only
        // together with the screen.
        menu.LoadingScreen = Img("LoadingScreen", canvas, 0, 0, "loading", false).gameObject;
        Txt("LoadingText", menu.LoadingScreen.transform, 0, 0, "Loading...");
        // The fade image is tinted opaque black and covers the whole canvas.
        var fade = Img("Fade", canvas, 0, 0, "fade"); // EasyTween closes it: the menu fades in
        fade.color = new Color(0, 0, 0);
        menu.FAdeObj = fade.gameObject;
        Add<EasyTween>(menu.FAdeObj);
    }

    // ---------- machines and their offers ----------

    static readonly string[] MachineNames = { "FryPan", "Oven", "ChoppingBoard", "Pot", "Mixer", "WorkingBoard", "MixingBowl", "WaffleMaker", "Toaster", "CoffeeMachine" };

    /// <summary>
    /// Creates the store's machine buttons, all inactive and stacked at (0, 4) under the parent.
    /// Unlock buttons cover machines 2 to 10, since the fry pan has no unlock; upgrade buttons
    /// cover all ten. For example, unlocks[0] becomes "Unlock2" with sprite "unlockOven", and
    /// upgrades[0] becomes "Upgrade1" with sprite "upgradeFryPan".
    /// </summary>
    static void Offers(StoreScript s, Transform parent, out GameObject[] unlock, out GameObject[] upgrade)
    {
        // Nine unlock actions, where entry k belongs to machine k+2. The order must follow
        // MachineNames starting at Oven.
        Action[] unlocks = { s.OvenMachineUnlock, s.ChoppingUnlock, s.PotUnlock, s.MixerUnlock, s.WorkingBoardUnlock,
            s.MixingBowlUnlock, s.WaffleUnlock, s.ToasterUnlock, s.CoffeeMachineUnlock };
        // Ten upgrade actions, where entry k belongs to machine k+1, in MachineNames order.
        Action[] upgrades = { s.UpgradePanMachine, s.UpgradeOvenMachine, s.UpgradeChopping, s.UpgradePot, s.UpgradeMixer,
            s.UpgradeWorkingBoard, s.UpgradeMixingBowl, s.UpgradeWaffle, s.UpgradeToaster, s.UpgradeCoffeeMachine };
        // The button number and the sprite name both come from k, so reordering the arrays renames
        // the buttons.
        unlock = unlocks.Select((a, k) => Btn("Unlock" + (k + 2), parent, 0, 4, a, false, "unlock" + MachineNames[k + 1])).ToArray();
        // Upgrade button names and sprites line up with MachineNames index k.
        upgrade = upgrades.Select((a, k) => Btn("Upgrade" + (k + 1), parent, 0, 4, a, false, "upgrade" + MachineNames[k])).ToArray();
    }

    // The store popup (both scenes): tabs, coin packs, supplies, the machines tab; returns the popup and the machines tab.
    static GameObject StoreUi(StoreScript store, Transform canvas, Text coins, Text stock, GameObject transBg, out Transform machinesTab)
    {
        // The popup starts active but off screen at y -800. Callers open and close it by moving
        // it.
        var popup = Popup("StorePopup", canvas);
        var p = popup.transform;
        // The store script reuses the scene's own coin and stock texts and its dark background
        // rather than getting copies.
        store.storePopup = popup; store.TotalCoins_InGP = coins.gameObject; store.StockValue = stock.gameObject; store.TransBg = transBg;
        // One icon per tab: coins, machines and supplies.
        store.MenuPopup1 = S("storeCoinsIcon"); store.MenuPopup2 = S("storeMachinesIcon"); store.MenuPopup3 = S("storeSuppliesIcon");
        // MainIcon starts with the coins icon, matching the coins panel being the only active one.
        var icon = Img("StoreIcon", p, 0, 260);
        icon.sprite = store.MenuPopup1;
        store.MainIcon = icon.gameObject;
        Btn("CoinsTab", p, -250, 180, store.coinsClicked);
        Btn("MachinesTab", p, 0, 180, store.machinesClicked);
        Btn("SuppliesTab", p, 250, 180, store.suppliesClicked);
        // Four coin packs at x -300, -100, 100 and 300, plus a watch button below them.
        var inApp = Obj("InAppMain", p);
        Action[] packs = { store.coin1Clicked, store.coin2Clicked, store.coin3Clicked, store.coin4Clicked };
        for (int k = 0; k < 4; k++) Btn("Coins" + (k + 1), inApp.transform, -300 + k * 200, 0, packs[k]);
        Btn("WatchCoins", inApp.transform, 0, -150, store.watchNowCoinsBtn);
        // The supplies panel and the machines panel start inactive, so only the coin packs show at
        // first.
        var supplies = Obj("SuppliesMain", p, 0, 0, false);
        Btn("Stock5", supplies.transform, -250, 0, store.StockPurchase1Clicked);
        Btn("Stock20", supplies.transform, 0, 0, store.StockPurchase2Clicked);
        Btn("Stock50", supplies.transform, 250, 0, store.StockPurchase3Clicked);
        Btn("WatchStock", supplies.transform, 0, -150, store.watchNowStockBtn);
        var machines = Obj("MachinesParentMain", p, 0, 0, false);
        // The three panels are handed to the store script, whose tab handlers work on these
        // fields.
        store.InAppMain = inApp; store.SuppliesMain = supplies; store.MachinesParentMain = machines;
        // The machines panel is returned so the caller can fill it with Offers. Kitchen does this;
        // Selection discards it.
        machinesTab = machines.transform;
        return popup;
    }

    static void NotEnough(StoreScript store, Transform canvas)
    {
        // The not-enough-coins popup starts inactive. Its close button calls the store's
        // CloseNotEnoughPop.
        var pop = Img("NotEnoughPop", canvas, 0, 0, "notEnoughPop", false).gameObject;
        Txt("NotEnoughText", pop.transform, 0, 40, "Not enough coins");
        Btn("NotEnoughClose", pop.transform, 0, -80, store.CloseNotEnoughPop);
        store.NotEnoughPop = pop;
    }

    // ---------- 2 SelectionScene ----------

    static void Selection()
    {
        // The level selection scene: level grid, machine offers, HUD counters and a store.
        Cam();
        var sel = Add<selectionscript>(Obj("LevelSelection"));
        var store = Add<StoreScript>(Obj("StoreManager"));
        // The selection scene's store sets storeInSelection to false, and the kitchen's sets it to
        // true.
        store.storeInSelection = false;
        var stockTime = Add<StockTimeControl>(Obj("StockTime"));
        var canvas = Obj("Canvas").transform;
        Img("SelectionBackground", canvas, 0, 0);
        var coins = Txt("TotalCoins", canvas, -500, 320, "0");
        var stock = Txt("StockValue", canvas, 300, 320, "00");
        var timer = Txt("StockTimer", canvas, 420, 320, "FULL");
        // The stock timer script writes to both the timer text and the stock text.
        stockTime.TimerText = timer.gameObject; stockTime.StockValue = stock.gameObject;

        var levels = Obj("Levels", canvas, 0, 60).transform;
        // Twenty buttons in five columns and four rows, placed at x = -400 + ((n-1) % 5) * 200 and
        // y = 180 - ((n-1) / 5) * 110, relative to Levels. For n = 7 that gives (-200, 70). Each
        // lambda keeps its own n and passes it to LevelClicked.
        sel.LevelButtons = Enumerable.Range(1, 20).Select(n =>
            Btn("Level" + n, levels, -400 + (n - 1) % 5 * 200, 180 - (n - 1) / 5 * 110, () => sel.LevelClicked(n), true, "levelOpen")).ToArray();
        // Every level button starts with "levelOpen"; the locked sprite is handed to the script
        // separately.
        sel.LockedSprite = S("levelLocked");

        // The machine panel under the level grid. Offers writes its unlock and upgrade buttons
        // straight into the panel's two array fields.
        var show = Add<MachineShow>(Img("MachineShow", canvas, 0, -270, "machineShowPanel").gameObject);
        Offers(store, show.transform, out show.UnlockMachines, out show.UpgradeMachines);

        // The dark background starts hidden in this scene.
        var transBg = Dark(canvas, "TransBg", false).gameObject;
        var popup = StoreUi(store, canvas, coins, stock, transBg, out _);
        // No script opens the store here: the buttons move the popup themselves.
        Btn("Store", canvas, 540, -320, () => { popup.transform.localPosition = Vector3.zero; transBg.SetActive(true); });
        // Closing reverses the Store button: the popup goes back to y -800 and the background
        // hides.
        store.CloseButtonStore = Btn("StoreClose", popup.transform, 380, 260,
            () => { popup.transform.localPosition = new Vector3(0, -800, 0); transBg.SetActive(false); });
        // Built last, so it is the last child of the canvas.
        NotEnough(store, canvas);
    }

    // ---------- the kitchen (tutorial and kitchen_game) ----------

    const int BlockLayer = 8;
    /// <summary>
    /// Filled by KitchenCore and read by Station, Machine, Ingredient and the scene builders.
    /// KitchenCore must run first, and each kitchen scene build replaces the array.
    /// </summary>
    static GameObject[,] tiles;
    /// <summary>
    /// The parent of all kitchen world objects: tiles, stations, blockers, chairs and the cook.
    /// </summary>
    static Transform grid;

    /// <summary>
    /// What KitchenCore builds that Tutorial and Kitchen go on to use.
    /// </summary>
    class Core
    {
        public Camera cam;
        public Transform canvas;
        public GameplayManageScript game;
        public ItemSelect dustbin;
        public Text totalCoins;
    }

    // Tile (row k, column l) of GridManager.map; rows go up, odd rows are shifted half a tile right.
    static Vector2 TilePos(int k, int l) => new Vector2(l + (k % 2) * 0.5f, k * 0.5f);

    /// <summary>
    /// A tappable kitchen object: a sprite with a BoxCollider2D and an ItemSelect whose
    /// TargetObject is tile (k, l). Here k must be in 0..10 and l in 0..8.
    /// </summary>
    static ItemSelect Station(string name, float x, float y, int k, int l, string sprite, bool active = true)
    {
        var r = Spr(name, grid, x, y, sprite, active);
        r.gameObject.AddComponent<BoxCollider2D>();
        var item = Add<ItemSelect>(r.gameObject);
        item.TargetObject = tiles[k, l];
        return item;
    }

    /// <summary>
    /// Ingredients lie in one line on tile row 0 at y -0.75, 0.38 apart.
    /// </summary>
    static ItemSelect Ingredient(int i, bool active)
    {
        // For example, i = 1 gives x -0.2, and i = 19 gives x 6.64.
        float x = -0.2f + (i - 1) * 0.38f;
        // The column is x rounded, with negatives taken as 0 and the result capped at 6. The egg
        // (x -0.2) walks to column 0, ingredient 5 (x 1.32) to column 1, and ingredient 19 (x
        // 6.64, rounded to 7) to column 6.
        var item = Station(i == 1 ? "Egg" : "Ingredient" + i, x, -0.75f, 0, Math.Min(6, (int)Math.Round(x < 0 ? 0 : x)),
            i == 1 ? "egg" : "ingredient" + i, active);
        item.ItemPickAble = item.CanPickNow = item.ItemSelectedIcon = true;
        // selectItemNo is the ingredient number i, starting at 1 for the egg.
        item.selectItemNo = i;
        return item;
    }

    /// <summary>
    /// Row id-1 becomes MixtureItems for machine id. The tenth row, for the coffee machine, is
    /// empty.
    /// </summary>
    static readonly int[][] Mixtures = { new[] { 1, 4, 6, 8, 9, 13, 23, 27 }, new[] { 2, 15 }, new[] { 2, 3, 11, 22 }, new[] { 1, 5 },
        new[] { 7, 18, 26 }, new[] { 10, 16, 17, 25 }, new[] { 12, 14, 20 }, new[] { 19, 21 }, new[] { 24 }, new int[0] };
    /// <summary>
    /// itemCanBurn for machine id comes from entry id-1. The tutorial later sets the fry pan's
    /// value to false.
    /// </summary>
    static readonly bool[] Burns = { true, true, false, true, false, false, false, true, true, false };
    // where each machine stands and the tile (row, column) the cook walks to
    static readonly (float x, float y, int k, int l)[] MachineSpots = { (7.5f, 0.6f, 1, 6), (7.6f, 1.6f, 3, 6), (3.3f, 2.5f, 5, 2),
        (4.8f, 2.5f, 5, 5), (-0.5f, 3.5f, 7, 0), (4f, 3.1f, 7, 3), (7.2f, 3.9f, 7, 6), (9.3f, 2.5f, 5, 8), (9.2f, 1.9f, 4, 8), (9.2f, 3.1f, 6, 8) };

    /// <summary>
    /// A plain and an upgraded machine with the same id share a spot, so they overlap. The trailing
    /// numbered comments give each child's index under the machine; keep that order when adding
    /// children.
    /// </summary>
    static ItemSelect Machine(int id, bool upgraded, bool active)
    {
        string name = (upgraded ? "Upgraded" : "") + MachineNames[id - 1];
        var spot = MachineSpots[id - 1];
        // Station leaves the machine active. The requested activity is applied only at the end,
        // after its children and fields are set.
        var m = Station(name, spot.x, spot.y, spot.k, spot.l, Lower(name));
        var t = m.transform;
        m.gameObject.AddComponent<Animator>().enabled = false;
        // Each machine has its own controller named after it, for example "UpgradedOvenAnim", on
        // an animator that starts disabled.
        m.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(name + "Anim");
        var progress = Spr(name + "Progress", t, 0, 0.8f, "progressBar", false);                 // 0
        // The fill starts with x scale 0, so the progress bar begins empty.
        Spr(name + "ProgressFill", progress.transform, 0, 0, "progressFill").transform.localScale = new Vector3(0, 1, 1);
        var burn = Spr(name + "Burn", t, 0, 1f, "burnBar", false);                                // 1
        Spr(name + "BurnFill", burn.transform, 0, 0, "burnFill");
        Spr(name + "Dish", t, 0, 0.3f, null, false);                                              // 2
        var dropped = Obj(name + "Dropped", t);                                                   // 3
        // Three empty dropped-item slots at x -0.3, 0 and 0.3.
        for (int j = 0; j < 3; j++) Spr(name + "Dropped" + (j + 1), dropped.transform, -0.3f + j * 0.3f, 0.3f, null, false);
        Obj(name + "Shadow", t);                                                                  // 4
        // Machine 3, the chopping board, gets an active "Knife" child with sprite "knife". Every
        // other machine gets an inactive "Extra" child, for example "ovenExtra" or
        // "upgradedOvenExtra".
        var extra = Spr(name + (id == 3 ? "Knife" : "Extra"), t, 0, 0.1f, id == 3 ? "knife" : Lower(name) + "Extra", id == 3); // 5
        extra.gameObject.AddComponent<Animator>().enabled = false;
        Spr(name + "Raw", t, 0, 0.1f, null, false);                                               // 6
        // Keeps the machine's empty sprite, set by Station, next to its filled and burnt sprites.
        m.SimpleTool = m.GetComponent<SpriteRenderer>().sprite;
        m.filledSprite = S(Lower(name) + "Filled");
        m.burnItem = S("burntDish");
        m.ItemPickAble = m.ItemDropAble = m.CanDropNow = m.CookingMachines = true;
        m.MachineID = id;
        m.MixtureItems = Mixtures[id - 1].ToList();
        m.itemCanBurn = Burns[id - 1];
        // Doubles whatever default BarFloatValue the ItemSelect script starts with.
        if (upgraded) m.BarFloatValue *= 2;
        m.gameObject.SetActive(active);
        return m;
    }

    /// <summary>
    /// The prefab version carries CustomerManageScript and an empty WantedDish. The tutorial
    /// version shows "recipe1" and has no customer script.
    /// </summary>
    static GameObject Customer(Transform parent, bool prefab)
    {
        var c = Spr("Customer", parent, 0, 0, "customer").gameObject;
        c.AddComponent<BoxCollider2D>();
        Add<ItemSelect>(c).CustomerSelect = true;
        if (prefab) Add<CustomerManageScript>(c);
        Spr("WantedDish", c.transform, 0, 1.2f, prefab ? null : "recipe1");
        return c;
    }

    // What the tutorial and the kitchen share: camera, backgrounds, grid and blockers, the cook, the dustbin, machine sounds.
    static Core KitchenCore()
    {
        // Both kitchen scenes get one camera, from this call.
        var core = new Core();
        core.cam = Cam();
        // The wall and floor are sized by their scripts; only their y positions are set here.
        Add<ScaleWidthToScreenWidth>(Spr("Wall", null, 0, 2.5f, "wall").gameObject);
        Add<ScaleHeightToScreenHeight>(Spr("Floor", null, 0, -0.5f, "floor").gameObject);
        // All tile positions are local to this origin at (-4.25, -2.75).
        var gridObj = Obj("Grid", null, -4.25f, -2.75f);
        grid = gridObj.transform;
        var gm = Add<GridManager>(gridObj);
        // 11 rows by 9 columns, indexed [row, column].
        tiles = new GameObject[11, 9];
        for (int k = 0; k < 11; k++)
        {
            var row = Obj("Row" + (k + 1), grid);   // rows at the grid's origin: tiles and the cook share one frame
            // Rows are added in order, so entry k of gm.Rows holds row k.
            gm.Rows.Add(row);
            for (int l = 0; l < 9; l++)
            {
                // Columns are 1 apart and rows 0.5 apart, with odd rows shifted by 0.5. TilePos(3,
                // 2) gives (2.5, 1.5), and TilePos(2, 2) gives (2, 1).
                var p = TilePos(k, l);
                var tile = Obj("Tile" + k + "_" + l, row.transform, p.x, p.y);
                tile.AddComponent<SpriteRenderer>();
                // The mask has only bit 8 set, the same layer that Block gives its blockers.
                Add<Tile>(tile).unwalkableMask = new LayerMask { value = 1 << BlockLayer };
                tiles[k, l] = tile;
            }
        }
        // Blockers cover the area Tile.Start tests ([x, x+0.3] x [y, y+0.3]) of exactly the tiles they block.
        GameObject Block(string n, float x0, float x1, float y0, float y1)
        {
            // The blocker is centred on its box and sized to it. CounterColl, for example, is
            // centred at (4.05, 5.05) with size (8.3, 0.3).
            var b = Obj(n, grid, (x0 + x1) / 2, (y0 + y1) / 2);
            // Putting blockers on BlockLayer is what makes tiles treat them as unwalkable through
            // unwalkableMask.
            b.layer = BlockLayer;
            b.AddComponent<PolygonCollider2D>().size = new Vector2(x1 - x0, y1 - y0);
            return b;
        }
        var counter = Block("CounterColl", -0.1f, 8.2f, 4.9f, 5.2f);  // row 10
        var shelf = Block("MidShelf", 2.9f, 5.2f, 1.9f, 3.2f);         // rows 4-6, middle
        var table = Block("RightTable", 6.9f, 8.7f, -0.1f, 1.7f);      // rows 0-3, right

        // The cook starts on tile (2, 2), local position (2, 1). The player and the tiles are both
        // children of the grid, so that position is copied as it is.
        var start = tiles[2, 2];
        var player = Obj("Player", grid, start.transform.localPosition.x, start.transform.localPosition.y);
        var move = Add<PlayerMove>(player);
        move.startTile = start;
        // The cook's sprite is on a child, which also carries the animator, PlayerAnimationScript
        // and later GameplayManageScript.
        var body = Spr("PlayerBody", player.transform, 0, 0, "chef").gameObject;
        var animator = body.AddComponent<Animator>();
        var anim = Add<PlayerAnimationScript>(body);
        anim.IdleAnimator = new RuntimeAnimatorController("ChefIdle");
        anim.NoHandAnimator = new RuntimeAnimatorController("ChefWalkNoHand");
        anim.OneHandAnimator = new RuntimeAnimatorController("ChefWalkOneHand");
        anim.TwoHandAnimator = new RuntimeAnimatorController("ChefWalkTwoHands");
        // The animator starts on the idle controller. The walk controllers are only stored on the
        // script.
        animator.runtimeAnimatorController = anim.IdleAnimator;
        var plates = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Two hidden plates: Plate1 on the right at 1.48 and Plate2 on the left at -1.51. Each
            // has an empty item child.
            plates[i] = Spr("Plate" + (i + 1), body.transform, i == 0 ? 1.48f : -1.51f, 1.25f, "plate", false).gameObject;
            Spr("Plate" + (i + 1) + "Item", plates[i].transform, 0, 0.2f, null);
        }
        move.Plate1 = plates[0]; move.Plate2 = plates[1]; move._playerAnim = anim;
        // The scripts are linked both ways: move, animation, grid and game each get references to
        // the others.
        var game = core.game = Add<GameplayManageScript>(body);
        anim._gameManage = game; anim._playerMove = move;
        gm._gameManage = game;
        game.dummyCamera = core.cam;
        game._playerMove = move;
        game.spriteRenderer = body.GetComponent<SpriteRenderer>();
        // 75 raw, 75 cooked and 75 tool sprites, where entry i holds item i+1.
        game.RawItemSprites = Sprites("raw", 75);
        game.CookedItemSprites = Sprites("cooked", 75);
        game.ToolItems = Sprites("tool", 75);
        game.panRawItems = Sprites("panRaw", 4);
        game.burnSprite = S("burntDish");
        game.MidShelf = shelf; game.CounterColl = counter; game.RightTable = table;
        // The fires sit 0.25 below the fry pan's spot (7.5, 0.6) and the pot's spot (4.8, 2.5) in
        // MachineSpots.
        game.Fire1 = Spr("Fire1", grid, 7.5f, 0.35f, "fire", false).gameObject;   // under the fry pan
        game.Fire2 = Spr("Fire2", grid, 4.8f, 2.25f, "fire", false).gameObject;   // under the pot

        // The dustbin walks the cook to tile (2, 0).
        core.dustbin = Station("Dustbin", -0.8f, 1f, 2, 0, "dustbin");
        core.dustbin.RecycleSelect = true;

        // Nine machine sounds, none for the coffee machine.
        var sounds = Add<MachineControllerSound>(Obj("MachineSounds"));
        AudioSource A(string n) => Obj(n, sounds.transform).AddComponent<AudioSource>();
        sounds._FryPan_Sound = A("FryPanSound"); sounds._Oven_Sound = A("OvenSound"); sounds._Choppingboard_Sound = A("ChoppingBoardSound");
        sounds._Boil_Pot_Sound = A("PotSound"); sounds._Mixer_Sound = A("MixerSound"); sounds._workingBoard_Sound = A("WorkingBoardSound");
        sounds._bowl_Sound = A("MixingBowlSound"); sounds._Waffle_Sound = A("WaffleSound"); sounds._Toaster_Sound = A("ToasterSound");

        core.canvas = Obj("Canvas").transform;
        // The text starts from the "TotalCoins" value in PlayerPrefs.
        core.totalCoins = Txt("TotalCoins", core.canvas, -500, 320, PlayerPrefs.GetInt("TotalCoins").ToString());
        game.TotalCoins_InGP = core.totalCoins.gameObject;
        return core;
    }

    /// <summary>
    /// PinchZoom gets the camera both as an object and as a component, plus the dark background it
    /// works with.
    /// </summary>
    static void Pinch(Core core, GameObject darkBackground)
    {
        var pinch = Add<PinchZoom>(Obj("PinchZoom"));
        pinch.Camera = core.cam.gameObject;
        pinch.myCamera = core.cam;
        pinch.TransBg = darkBackground;
    }

    // ---------- 3 TutorialScene ----------

    static readonly string[] TutorialTexts = {
        "Welcome to your restaurant!", "Customers sit at the counter and show the dish they want.", "This customer wants a fried egg.",
        "Let's cook it.", "Tap the egg.", "Now tap the fry pan to cook it.", "Wait while the egg fries.",
        "A dish left on some machines too long burns.", "Serve customers before they lose patience.", "Tap the fry pan to pick up the egg.",
        "The recipe book shows every dish.", "Throw it in the dustbin." };

    /// <summary>
    /// The tutorial uses only the egg, an unburnable fry pan, one customer and the dustbin, with
    /// twelve text popups.
    /// </summary>
    static void Tutorial()
    {
        var core = KitchenCore();
        var tut = Add<TutorialSceneScript>(Obj("TutorialManager"));
        var egg = Ingredient(1, true);
        var pan = Machine(1, false, true);
        // Overrides Burns[0] so the tutorial egg cannot burn.
        pan.itemCanBurn = false;
        // The customer sits under Chair2 at (3, 5.8) and walks to tile (9, 2).
        var chair = Spr("Chair2", grid, 3, 5.8f, "chair").transform;
        var customer = Customer(chair, false);
        var wants = customer.GetComponent<ItemSelect>();
        // Item 1 is the egg's number, matching Ingredient(1) and selectItemNo.
        wants.CustomerNeedItem = 1;
        wants.TargetObject = tiles[9, 2];
        // The customer starts hidden.
        customer.SetActive(false);
        // All four tappable objects start with their colliders disabled.
        foreach (var item in new[] { egg, pan, core.dustbin, wants }) item.GetComponent<BoxCollider2D>().enabled = false;
        egg.TutorialOn = pan.TutorialOn = core.dustbin.TutorialOn = true;
        tut.EggIcon = egg.gameObject; tut.FryPan = pan.gameObject; tut.Customer = customer; tut.Dustbin = core.dustbin.gameObject;

        var c = core.canvas;
        tut.recipebookbtn = Btn("RecipeBook", c, 540, 300, null);   // only shown blinking here
        tut.RoundBar = Img("RoundBar", c, 0, -250, "roundBar", false).gameObject;
        var popups = new GameObject[12];
        // Twelve hidden popups at y -200. Popup i+1 shows TutorialTexts[i].
        for (int i = 0; i < 12; i++)
        {
            popups[i] = Img("Popup" + (i + 1), c, 0, -200, "tutorialPopup", false).gameObject;
            Txt("Popup" + (i + 1) + "Text", popups[i].transform, 0, 0, TutorialTexts[i]);
        }
        // popup1 to popup12 map to popups[0] to popups[11].
        tut.popup1 = popups[0]; tut.popup2 = popups[1]; tut.popup3 = popups[2]; tut.popup4 = popups[3]; tut.popup5 = popups[4]; tut.popup6 = popups[5];
        tut.popup7 = popups[6]; tut.popup8 = popups[7]; tut.popup9 = popups[8]; tut.popup10 = popups[9]; tut.popup11 = popups[10]; tut.popup12 = popups[11];
        tut.PinchZoomHint = Img("PinchZoomHint", c, 0, 0, "pinchHand", false).gameObject;
        tut.PinchZoomText = Txt("PinchZoomText", c, 0, -150, "Pinch to zoom", false).gameObject;
        tut.transBG = Dark(c, "TransBg", false).gameObject;
        // The recipe book waits off screen at y -800 and shows only recipe1.
        tut.recipeBook = Popup("RecipeBookPopup", c);
        Img("RecipeShow", tut.recipeBook.transform, 0, 0, "recipe1");
        // The tutorial's pinch zoom shares the tutorial's dark background.
        Pinch(core, tut.transBG);
    }

    // ---------- 4 kitchen_game ----------

    static void Kitchen()
    {
        // The full kitchen: every ingredient and machine starts inactive, plus customers, coins,
        // HUD and popups.
        var core = KitchenCore();
        var lm = Add<LevelManagerScript>(Obj("LevelManager"));
        var ui = Add<UIButtonsTap>(Obj("UIManager"));
        var store = Add<StoreScript>(Obj("StoreManager"));
        store.storeInSelection = true;
        var customers = Add<CustomerGeneration>(Obj("CustomerManager"));

        // Items_Selectable[i] is ingredient i+1; all 19 start inactive.
        lm.Items_Selectable = Enumerable.Range(1, 19).Select(i => Ingredient(i, false).gameObject).ToArray();
        // Ten plain and ten upgraded machines, all inactive. Index j is machine j+1.
        var plain = Enumerable.Range(1, 10).Select(id => Machine(id, false, false).gameObject).ToArray();
        var upgraded = Enumerable.Range(1, 10).Select(id => Machine(id, true, false).gameObject).ToArray();
        // The level manager gets only the first nine of each set, without the coffee machine. The
        // UI script gets all ten.
        lm.cookingTools = plain.Take(9).ToArray(); lm.UpgradedTools = upgraded.Take(9).ToArray();
        ui.simpleMachines = plain; ui.UpgradedMachines = upgraded;

        // Four chairs at x 1, 3, 5 and 7. Chair i walks to tile (9, 2i), the same index in
        // ChairTiles.
        customers.Chairs = Enumerable.Range(0, 4).Select(i => Spr("Chair" + (i + 1), grid, 1 + 2 * i, 5.8f, "chair").gameObject).ToArray();
        customers.ChairTiles = Enumerable.Range(0, 4).Select(i => tiles[9, 2 * i]).ToArray();
        // The customer template is built at the root, with no parent, and then registered as a
        // prefab.
        customers.CustomerPrefab = Customer(null, true);
        Host.MakePrefab(customers.CustomerPrefab);
        // The coin prefab is the CoinDrop root. The tappable part, with its collider and CoinInfo,
        // is the child Coin.
        var coin = Obj("CoinDrop");
        var coinIcon = Spr("Coin", coin.transform, 0, 0.6f, "coin").gameObject;
        coinIcon.AddComponent<BoxCollider2D>();
        Add<CoinInfo>(coinIcon);
        Host.MakePrefab(coin);
        customers.CoinPrefab = coin;
        var particles = Obj("CoinsParticle", grid);
        particles.AddComponent<ParticleSystem>();
        ui.coinsParticle = particles;

        // ----- HUD -----
        var c = core.canvas;
        // The same TotalCoins text is shared by the UI, the store and the gameplay script.
        ui.TotalCoins_InGP = store.TotalCoins_InGP = core.totalCoins.gameObject;
        lm.LevelNumberText = Txt("LevelNumber", c, -300, 320).gameObject;
        lm.CustomerCountText = Txt("CustomersServed", c, -150, 320, "0").gameObject;
        lm.totalCustomersServeText = Txt("CustomersToServe", c, -100, 320).gameObject;
        ui.CoinsEarnedText = Txt("CoinsEarned", c, 50, 320, "0").gameObject;
        ui.TargetCoinsInLevel = Txt("TargetCoins", c, 100, 320).gameObject;
        // Two digits at least, so a stock of 7 shows "07".
        var stock = Txt("StockValue", c, 250, 320, string.Format("{0:00}", PlayerPrefs.GetInt("StockValue")));
        ui.StockValue = stock.gameObject;
        ui.stockBag = Img("StockBag", c, 250, 250, "stockBag", false).gameObject;
        ui.stockBag.AddComponent<Animator>().enabled = false;
        // The timer starts hidden. LevelTimer and the "00:00" Clock child come with it.
        var timer = Img("Timer", c, 0, 250, "timerBg", false).gameObject;
        Txt("Clock", timer.transform, 0, 0, "00:00");
        var levelTimer = Add<LevelTimer>(timer);
        ui.TimerObject = timer;

        Btn("Settings", c, 560, 320, ui.settingButtonClick);
        // The settings bar is active at load, at x 230.
        ui.settingBar = Img("SettingsBar", c, 230, 0, "settingsBar").gameObject;
        ui.Sound_on = S("soundOn"); ui.Sound_off = S("soundOff"); ui.MusicOn = S("musicOn"); ui.MusicOff = S("musicOff");
        ui.SoundBtn = Btn("Sound", ui.settingBar.transform, 330, -70, null, true, "soundOn");
        // The listener is added after ui.SoundBtn is assigned. The lambda reads the field when
        // clicked and passes the button's RectTransform.
        ui.SoundBtn.GetComponent<Button>().onClick.AddListener(() => ui.SoundButton((RectTransform)ui.SoundBtn.transform));
        ui.MusicBtn = Btn("Music", ui.settingBar.transform, 330, -140, null, true, "musicOn");
        ui.MusicBtn.GetComponent<Button>().onClick.AddListener(() => ui.musicButton((RectTransform)ui.MusicBtn.transform));
        Btn("Pause", c, 480, 320, ui.pauseButton);
        Btn("RecipeBook", c, 400, 320, ui.RecipeBookButton);
        Btn("Store", c, 320, 320, ui.StoreButton);

        // ----- popups -----
        var transBg = Dark(c, "TransBg", true).gameObject;   // behind the target popup at the start
        // Both transBg fields point at the same object.
        ui.TransBg = ui.transBg = transBg;
        store.TransBg = transBg;
        Pinch(core, transBg);

        // One target popup shared by the UI and the store. Its children in order are title, coins
        // and time, as the child comments note.
        var target = ui.TargetPopup = store.TargetPopup = Popup("TargetPopup", c);
        Txt("TargetTitle", target.transform, 0, 200, "Target");      // child 0
        Txt("TargetCoinsValue", target.transform, 0, 140);           // child 1
        // The target time text is child 2 of the target popup.
        levelTimer.TargetTime = Txt("TargetTime", target.transform, 0, 90).gameObject;
        var targetRecipes = Obj("TargetRecipes", target.transform);
        targetRecipes.AddComponent<ScrollRect>().enabled = false;
        lm.TargetrecipeBtnsParent = targetRecipes;
        // Twenty hidden target recipe images, where entry i uses "recipe" + (i+1).
        lm.TargetrecipeBtns = Enumerable.Range(1, 20).Select(n => Img("TargetRecipe" + n, targetRecipes.transform, 0, 0, "recipe" + n, false).gameObject).ToArray();
        Btn("Play", target.transform, 0, -250, ui.PlayButton);

        // 23 recipe sprites, while there are 20 recipe buttons.
        lm.recipeSpritesShow = Sprites("recipe", 23);
        ui.recipeBook = Popup("RecipeBookPopup", c);
        var show = Img("RecipeShow", ui.recipeBook.transform, 200, 0, "recipe1");
        // Replaces the sprite Img gave with the first entry of recipeSpritesShow, which is also
        // recipe1.
        show.sprite = lm.recipeSpritesShow[0];
        lm.recipeShow = show.gameObject;
        var recipeList = Obj("RecipeList", ui.recipeBook.transform, -300, -300);
        recipeList.AddComponent<ScrollRect>().enabled = false;
        lm.recipeBtnsParent = recipeList;
        // Each button passes its 1-based n to Recipe_select_Btn; all 20 start hidden.
        lm.recipeBtns = Enumerable.Range(1, 20).Select(n => Btn("Recipe" + n, recipeList.transform, 0, 0, () => lm.Recipe_select_Btn(n), false)).ToArray();
        Btn("RecipeBookClose", ui.recipeBook.transform, 380, 260, ui.recipebookClose);

        ui.PausePopup = Popup("PausePopup", c);
        Btn("Resume", ui.PausePopup.transform, 0, 60, ui.ResumePlayButton);
        Btn("Home", ui.PausePopup.transform, 0, -60, ui.HomeButton);
        Btn("PauseClose", ui.PausePopup.transform, 250, 200, ui.pauseCloseButton);

        // The unlock and upgrade popups each have a machine image and a button that calls a store
        // handler.
        ui.MachineUnlockPopup = Popup("MachineUnlockPopup", c);
        ui.MachinesUnlockShow = Img("MachineUnlockShow", ui.MachineUnlockPopup.transform, 0, 50, "unlockPopupMachine").gameObject;
        Btn("MachineUnlockStore", ui.MachineUnlockPopup.transform, 0, -150, ui.MachineUnlockStoreBtn);
        ui.MachineUpgradePopup = Popup("MachineUpgradePopup", c);
        ui.MachinesUpgradeShow = Img("MachineUpgradeShow", ui.MachineUpgradePopup.transform, 0, 50, "upgradePopupMachine").gameObject;
        Btn("MachineUpgradeStore", ui.MachineUpgradePopup.transform, 0, -150, ui.MachineUpgradeStoreBtn);
        // Entry j is the unlock popup sprite for machine j+2, from Oven to Toaster, eight in all.
        ui.unlockMachineSprites = Enumerable.Range(1, 8).Select(k => S("unlockPopup" + MachineNames[k])).ToArray();
        // Entry j is the upgrade popup sprite for machine j+1, from FryPan to WaffleMaker, seven
        // in all.
        ui.upgardePopupSprites = Enumerable.Range(0, 7).Select(k => S("upgradePopup" + MachineNames[k])).ToArray();
        // One "upgraded" sprite for each of the ten machines, in MachineNames order.
        ui.UpgradeMachinesSprites = Enumerable.Range(0, 10).Select(k => S("upgraded" + MachineNames[k])).ToArray();
        ui.machineunlockedPop = Txt("MachineUnlockedPop", c, 0, 150, "Machine unlocked", false).gameObject;
        ui.machineuprgradePop = Txt("MachineUpgradedPop", c, 0, 150, "Machine upgraded", false).gameObject;

        // Builds the same store UI as the selection scene, then fills its machines panel with
        // offer buttons owned by the UI script.
        ui.StorePopup = StoreUi(store, c, core.totalCoins, stock, transBg, out var machinesTab);
        Offers(store, machinesTab, out ui.UnlockMachines, out ui.UpgradeMachines);
        // The close button starts inactive here, unlike in the selection scene.
        ui.storeBtnClose = store.CloseButtonStore = Btn("StoreClose", ui.StorePopup.transform, 380, 260, ui.StoreCloseButton, false);

        // The level-complete popup is shared by the UI and the gameplay script. The stars start at
        // scale zero.
        ui.levelDonePopup = core.game.LevelComplete = Popup("LevelDonePopup", c);
        for (int i = 0; i < 3; i++)
            Img("Star" + (i + 1), ui.levelDonePopup.transform, -150 + i * 150, 120, "star").transform.localScale = Vector3.zero; // children 0-2
        // The coin total text is child 3, after the three stars.
        Txt("DoneCoins", ui.levelDonePopup.transform, 0, 0, "0");                                                              // child 3
        Btn("DoneHome", ui.levelDonePopup.transform, 0, -180, ui.HomeButton, true, "home");
        // One fail popup shared by three scripts: UI, gameplay and level timer.
        ui.LevelFailPopup = core.game.levelfailed = levelTimer.LevelFail = Popup("LevelFailPopup", c);
        Txt("FailText", ui.LevelFailPopup.transform, 0, 80, "Level failed");
        Btn("FailHome", ui.LevelFailPopup.transform, 0, -180, ui.HomeButton, true, "home");
        levelTimer.TransBG = transBg;

        // The not-enough-coins popup and the loading screen are built last, after all the other
        // popups on the canvas.
        NotEnough(store, c);
        ui.LoadingScreen = Img("LoadingScreen", c, 0, 0, "loading", false).gameObject;
        Txt("LoadingText", ui.LoadingScreen.transform, 0, 0, "Loading...");
    }
}
