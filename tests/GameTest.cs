/*
 * Gives every test a fresh game. xUnit builds a new instance per test, and the constructor clears
 * the saved preferences and the purchase answer, resets the SessionManager fields and the time
 * scale, and sends console output into log. Only after that does it start the host, so no state
 * from an earlier test carries over. Parallel runs are turned off because all tests share these
 * statics and the console. Tests drive the game with text commands through Run and read objects by
 * name, and OpenLevel, StartLevel and Shoot are fixed command sequences built on those.
 */
using System;
using System.IO;
using SingleSceneTemplate;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// each test starts the game anew, from a clean state, and drives it with the host's commands
public abstract class GameTest
{
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.values.Clear();
        PELDERIXInAppPurchases.answerPaid = false;
        SessionManager.currentLevelNumber = SessionManager.screenNo = 0;
        SessionManager.currentSelectedGunIndex = 5;
        SessionManager.LEVEL_END = SessionManager.isSlowMotion = false;
        Time.timeScale = 1f;
        Host.Start();
    }

    protected string Log { get { return log.ToString(); } }
    protected string Scene { get { return SceneManager.loadedScene; } }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    protected static GameObject Find(string name) { return Host.Find(name); }
    protected static bool Active(string name) { return Find(name).activeInHierarchy; }
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static bool Playing(string name) { return Get<AudioSource>(name).isPlaying; }

    // from the main menu to the level's objective screen
    protected static void OpenLevel(int level)
    {
        Run("click Play", "click Level" + level, "click LevelPlay", "wait 0.5");
    }

    protected static void StartLevel(int level)
    {
        OpenLevel(level);
        Run("click Start", "wait 0.2");
    }

    protected static void Shoot(string target)
    {
        // Aiming is set directly on the player. The click only flags the Fire press, so the wait
        // lets the weapon's Update take the shot.
        Run("send Player AimAt " + target, "click Fire", "wait 0.1");
    }
}
