// The engine's host: starts the game in the Init scene, runs frames and turns typed commands into
// taps on buttons, time passing, the app going to the background and back, and a print of the screen.
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public sealed class GameHost
{
    bool paused;

    /// <summary>A fresh engine whose saved values live in the given file.</summary>
    public GameHost(string prefsPath)
    {
        Engine.Reset(prefsPath);
        Scenes.Register();
    }

    public void Start()
    {
        Engine.Start("Init");
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>Lets the seconds pass: 60 frames a second, paced on the clock; while paused only the time passes.</summary>
    public void Wait(double seconds)
    {
        int frames = (int)Math.Round(seconds * 60);
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            if (!paused) Engine.Frame();
            int ahead = (int)((i + 1) * 1000.0 / 60 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    /// <summary>Presses the active, enabled, interactable button of that name (or parent/child path) and runs a frame.</summary>
    public bool Click(string path)
    {
        Button found = null;
        bool seen = false;
        foreach (var root in Engine.Roots())
        {
            Search(root.transform, path.Split('/'), ref found, ref seen);
            if (found != null) break;
        }
        if (found == null)
        {
            Engine.Out.WriteLine(seen ? path + " can't be pressed now" : "no button " + path);
            return false;
        }
        found.Press();
        Engine.Frame();
        return true;
    }

    static void Search(Transform t, string[] path, ref Button found, ref bool seen)
    {
        if (found != null || !t.gameObject.activeSelf) return;
        var button = t.GetComponent<Button>();
        if (button != null && Matches(t, path, path.Length - 1))
        {
            seen = true;
            if (Pressable(button))
            {
                found = button;
                return;
            }
        }
        foreach (Transform child in t) Search(child, path, ref found, ref seen);
    }

    static bool Pressable(Button button)
    {
        return button.enabled && button.interactable;
    }

    static bool Matches(Transform t, string[] path, int i)
    {
        if (t == null || t.name != path[i]) return false;
        return i == 0 || Matches(t.parent, path, i - 1);
    }

    public void Pause()
    {
        if (paused) return;
        paused = true;
        Engine.Pause(true);
    }

    public void Resume()
    {
        if (!paused) return;
        paused = false;
        Engine.Pause(false);
        Engine.Frame();
    }

    /// <summary>The screen: the active objects as a tree with their texts, buttons and sprites.</summary>
    public string Show()
    {
        var screen = new StringBuilder();
        screen.AppendLine("[" + Engine.ActiveScene + (paused ? ", paused" : string.Empty) + "]");
        foreach (var root in Engine.Roots()) Show(root.transform, 0, screen);
        return screen.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder screen)
    {
        if (!t.gameObject.activeSelf) return;
        screen.Append(' ', depth * 2).Append(t.name);
        var text = t.GetComponent<Text>();
        if (text != null)
        {
            screen.Append(" \"").Append(text.text.Replace("\n", " / ")).Append('"');
            if (text.color.Equals(Color.red)) screen.Append(" (red)");
        }
        var image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) screen.Append(" <").Append(image.sprite.name).Append('>');
        var button = t.GetComponent<Button>();
        if (button != null) screen.Append(Pressable(button) ? " [button]" : " [button, can't press]");
        var tween = t.GetComponent<EasyTween>();
        if (tween != null) screen.Append(tween.Opened ? " (open)" : " (closed)");
        screen.AppendLine();
        foreach (Transform child in t) Show(child, depth + 1, screen);
    }

    /// <summary>Runs one typed command; false once the game has ended.</summary>
    public bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        Engine.Out.WriteLine("> " + line.Trim());
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "click":
                Click(arg);
                break;
            case "wait":
                double seconds;
                if (double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Wait(seconds);
                else Engine.Out.WriteLine("wait takes seconds, e.g. wait 2.5");
                break;
            case "pause":
                Pause();
                break;
            case "resume":
                Resume();
                break;
            case "show":
                Engine.Out.Write(Show());
                break;
            case "quit":
                Quit();
                return false;
            default:
                Engine.Out.WriteLine("commands: click NAME, wait SECONDS, pause, resume, show, quit");
                break;
        }
        return !Engine.QuitRequested;
    }

    /// <summary>Leaving the game: the app goes to the background first, as on a phone.</summary>
    public void Quit()
    {
        Pause();
    }
}
