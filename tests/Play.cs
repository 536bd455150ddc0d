using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a new game from its own PlayerPrefs file, through the host example's scenes;
// a script that throws on the way fails the test.
public abstract class Play : IDisposable
{
    /// <summary>
    /// Each test gets its own prefs file, so no saved state leaks between tests.
    /// </summary>
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "cooking-" + Guid.NewGuid() + ".playerprefs");
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        // Console output is captured so tests can check the ad, URL, purchase and notification
        // lines.
        Console.SetOut(output);
        Host.Log = TextWriter.Null;
        Scenes.Register();
        Host.Reset(prefsFile);
        // These statics outlive a test in the same process, so each is reset to a new game's
        // values.
        LevelManagerScript.CurrentLevel = 1;
        LevelManagerScript.PauseGamePlay = true;
        MachineShow.MachinesUnlockArray = new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        MachineShow.MachinesUpgradeArray = new int[10];
        StoreScript.rewardType = 0;
        StockTimeControl.StartTimer = false;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        // The errors are read before the reset below.
        var errors = string.Join("\n", Host.Errors);
        Host.Reset(prefsFile);
        File.Delete(prefsFile);
        // Asserted last, so the console and the prefs file are restored even when a script threw.
        Assert.True(errors == "", errors);
    }

    // The app is started again later, as on a phone: same saved settings, scene 0.
    protected void Restart()
    {
        Host.Reset(prefsFile);
        Host.Open(0);
    }

    /// <summary>
    /// A tap on nothing fails the test instead of passing silently.
    /// </summary>
    protected static void Tap(string name) => Assert.True(Host.Tap(name), "nothing to tap: " + name);
    protected static void Wait(float seconds) => Host.Wait(seconds);
    protected static GameObject Find(string name) => Host.Find(name);
    protected static string TextOf(string name) => Host.Find(name).GetComponent<Text>().text;
    protected static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // Splash, then the menu, then Play: the selection scene.
    protected void ToSelection()
    {
        Host.Open(0);
        // 4 s clears the 3.5 s splash; 2 s clears the loading, which takes up to 1.6 s.
        Wait(4f);
        Tap("Play");
        Wait(2f);
        Assert.Equal("SelectionScene", Host.SceneName);
    }

    // Into a level of the kitchen with the tutorial done and the level open; the target popup is up.
    protected void ToKitchen(int level = 1)
    {
        PlayerPrefs.SetInt("TutorialDone", 1);
        var open = new int[20];
        // The first `level` levels are open, so the tapped one is never locked.
        for (int i = 0; i < level; i++) open[i] = 1;
        PlayerPrefsX.SetIntArray("LevelsUnlockArray", open);
        ToSelection();
        Tap("Level" + level);
        Wait(1.5f);
        Assert.Equal("kitchen_game", Host.SceneName);
    }
}
