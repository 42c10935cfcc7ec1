/*
 * Runs the game headless from text commands. Main hooks the quit event, and Start registers the
 * scenes, loads MainMenu and runs one frame so its scripts get Awake and Start. Each input line
 * then goes to Do, which splits it into words, looks objects up by name and sends them script
 * messages. It then advances the engine one frame of Step seconds so Update can react. The key and
 * wait commands drive frames themselves, and show only prints. An exception from a line is printed
 * and the loop goes on to the next line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads MainMenu, then plays one command a line from standard input (UI presses,
/// contacts, keys, time) until input ends or the game quits.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is 1/64 s, so "wait 1" runs 64 frames.
    /// </summary>
    public const float Step = 1f / 64;
    static bool quit;

    public static void Main()
    {
        // Application.Quit raises quitting, which stops this loop before the next line and cuts
        // short a running wait.
        Application.quitting += () => quit = true;
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Engine.Call uses MethodInfo.Invoke, which wraps an exception thrown by a script in
            // TargetInvocationException; printing the inner message shows the script's own error.
            try { Do(line); }
            catch (Exception e) { Console.WriteLine("Error: " + (e.InnerException ?? e).Message); }
        }
    }

    public static void Start()
    {
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        Engine.Frame(Step);
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                return;
            case "click":
                // A fourth word that parses as an integer is sent as an int, and any other word as
                // that object's transform. For example, "click Levels LevelButtonClicked 2" sends
                // 2, and "click MainCamera setMount ModeMount" sends ModeMount's transform.
                object value = words.Length < 4 ? null : int.TryParse(words[3], out var n) ? n : Find(words[3]).transform;
                Find(words[1]).SendMessage(words[2], value);
                break;
            case "enter":
            case "exit":
                var other = Find(words[2]).GetComponent<Collider>();
                // A disabled collider gets no trigger message, only a printed notice.
                if (other.enabled)
                    Find(words[1]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other);
                else
                    Console.WriteLine(words[2] + "'s collider is off");
                break;
            case "hit":
                Find(words[1]).SendMessage("OnCollisionEnter", new Collision(Find(words[2])));
                break;
            case "key":
                // The key is held for exactly one frame, so Input.GetKey sees it only in that
                // frame; an unknown key name throws in Enum.Parse.
                Engine.Held.Add(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame(Step);
                Engine.Held.Clear();
                return;
            case "wait":
                // Seconds are rounded to whole frames: "wait 0.1" is 6.4, so 6 frames, and "wait
                // 2.9" is 185.6, so 186.
                for (int i = (int)Math.Round(float.Parse(words[1]) / Step); i > 0 && !quit; i--)
                    Engine.Frame(Step);
                return;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("Commands: click OBJECT METHOD [INT|OBJECT], enter ZONE OBJECT, exit ZONE OBJECT, hit OBJECT OTHER, key NAME, wait SECONDS, show");
                return;
        }
        // click, enter, exit and hit each end with this one frame.
        Engine.Frame(Step);
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so hidden objects can't be named in a command.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (var o in Engine.Objects)
        {
            if (!o.activeInHierarchy) continue;
            var parts = new List<string> { "  " + o.name };
            if (o.GetComponent<Text>() is Text text) parts.Add("\"" + text.text + "\"");
            if (o.GetComponent<Image>() is Image image) parts.Add($"image {(image.enabled ? "on" : "off")} fill {image.fillAmount:F2}");
            if (o.GetComponent<Animator>() is Animator animator) parts.Add("animator " + (animator.enabled ? "on" : "off"));
            if (o.GetComponent<AudioSource>() is AudioSource sound && !sound.enabled) parts.Add("sound off");
            if (o.GetComponent<Collider>() is Collider collider && !collider.enabled) parts.Add("collider off");
            if (o.GetComponent<Rigidbody>() is Rigidbody body && body.isKinematic) parts.Add("frozen");
            if (o.transform.parent) parts.Add("in " + o.transform.parent.name);
            var at = o.transform.position.ToString();
            // Position and rotation are compared as one-decimal text, so values that round to the
            // origin or to the identity are left out.
            if (at != "(0.0, 0.0, 0.0)") parts.Add("at " + at);
            var turned = o.transform.rotation.ToString();
            if (turned != "(0.0, 0.0, 0.0, 1.0)") parts.Add("turned " + turned);
            Console.WriteLine(string.Join(" ", parts));
        }
    }
}
