/*
 * The engine, the scripts and PlayerPrefs keep their state in statics, so tests run one at a time.
 * The constructor therefore resets prefs, time scale, the store and pause flags and ad readiness
 * before a fresh launch. Console output goes to a per-test writer that Output reads, so assertions
 * can look for printed lines such as "Quit" or opened URLs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example as a fresh launch would, then plays commands on its scenes.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        GameConstants.soomlaInit = false;
        PauseMenuScript.isGamePaused = false;
        Advertisement.ready = true;
        Console.SetOut(output);
        Program.Start();
    }

    protected string Output => output.ToString();
    protected static string Scene => Application.loadedLevelName;

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Do(line);
    }

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        // One frame lets the new scene's scripts run Awake and Start before a test checks them.
        Engine.Frame(Program.Step);
    }

    protected static void StartLevel(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Load("Level " + level);
        // Confirming the objective starts play: before it, the Left and Right buttons are hidden
        // and the timer text stays empty.
        Do("click Objective OkButtonClicked");
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Find skips inactive objects, so Active is also false when a parent is hidden.
    /// </summary>
    protected static bool Active(string name) => Find(name) != null;
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static Image Image(string name) => Find(name).GetComponent<Image>();

    // Heading about the up axis, in degrees.
    protected static float Yaw(string name)
    {
        // Turns forward (0, 0, 1) by the world rotation: facing +x gives 90, and facing -x gives
        // -90.
        var forward = Find(name).transform.rotation * new Vector3(0, 0, 1);
        return MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI;
    }
}
