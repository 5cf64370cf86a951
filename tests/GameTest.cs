using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game through host/ on a fresh engine, with its prefs in a temporary file, and reads what
/// the game printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    string earlier = "";
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Engine.Reset();
        Console.SetOut(output);
    }

    /// <summary>
    /// Starts the game with these lines saved in its prefs, as a player's device would hold them.
    /// </summary>
    protected void Boot(params string[] savedPrefs)
    {
        File.WriteAllLines(prefs, savedPrefs);
        Restart();
    }

    /// <summary>
    /// Starts the game again on what is saved, with the run's static state back to its defaults.
    /// </summary>
    protected void Restart()
    {
        Variables.ObjectsRegistered = false;
        Variables.current_level = 1;
        Variables.LevelComplete = false;
        Variables.LevelFail = false;
        Inventory.Reset();
        UserPrefs.UnlockedLevels = 1;
        UserPrefs.isRatesUS = UserPrefs.isTutorialFinished = UserPrefs.isSoundMute = UserPrefs.isMusicMute = false;
        UserPrefs.isExploreModeUnlocked = UserPrefs.isAmazonBuild = false;
        PlayerPrefs.Path = prefs;
        GameHost.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            GameHost.Execute(command);
        }
    }

    /// <summary>
    /// What the game printed since the last call.
    /// </summary>
    protected string Printed()
    {
        string text = output.ToString();
        earlier += text;
        output.GetStringBuilder().Clear();
        return text;
    }

    protected string Saved()
    {
        return File.ReadAllText(prefs);
    }

    protected static GameObject Find(string nameOrTag)
    {
        return GameHost.Find(nameOrTag);
    }

    protected static GameState.State State
    {
        get { return GameManager.Instance.GetCurrentGameState(); }
    }

    /// <summary>
    /// From the main menu into gameplay of that level, through level selection and the loading screen.
    /// </summary>
    protected static void StartLevel(int level)
    {
        Run("click Play OnPlayBtnClick", "click Level" + level + " OnLevelBtnClick " + level, "wait 0.1", "click Play OnPlaybtnClick", "wait 0.2");
    }

    /// <summary>
    /// Fails the test when a script threw at any point of it.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        File.Delete(prefs);
        Assert.DoesNotContain("Exception", earlier + Printed());
    }
}
