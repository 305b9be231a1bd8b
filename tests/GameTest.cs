using System;
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine with its own saved-values file; the game runs through the example's scenes.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    protected readonly StringWriter Out = new StringWriter();
    protected readonly StringWriter Log = new StringWriter();
    protected GameHost Host;

    protected GameTest()
    {
        // Invariant culture keeps formats such as 0.00 and #,0 free of local separators, which the
        // text assertions depend on.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Out = Out;
        Engine.Log = Log;
        NewHost();
    }

    /// <summary>A new start of the program on the same saved values.</summary>
    protected void NewHost()
    {
        // The static sequence would otherwise keep whatever state the previous host left it in.
        AppManager.sequence = AppManager.SEQUENCE.INIT;
        Host = new GameHost(PrefsPath);
    }

    protected void StartTitle()
    {
        Host.Start();
        // 200 frames take the splash through to the Title scene; Job01 shows the scene is still
        // Init at 195.
        Host.Frames(200);
    }

    protected void StartGame()
    {
        StartTitle();
        Host.Click("Start");
        Host.Frames(2);
    }

    protected static long TicksAgo(double seconds)
    {
        return DateTime.Now.AddSeconds(-seconds).Ticks;
    }

    protected static void StartedAgo(string key, double seconds)
    {
        PlayerPrefs.SetString(key, TicksAgo(seconds).ToString());
    }

    /// <summary>The first items owned at the given level.</summary>
    protected static void Levels(int count, int level)
    {
        // Sets items 0 to count − 1, e.g. Levels(13, 1) owns items 0 to 12 at level 1.
        for (int i = 0; i < count; i++) PlayerPrefs.SetInt("normalItemLevel_" + i, level);
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static int ChildCount(string name)
    {
        return GameObject.Find(name).transform.childCount;
    }

    protected static GameObject Child(string parent, string name)
    {
        // A missing child yields null here rather than a failed lookup on it.
        var child = GameObject.Find(parent).transform.FindChild(name);
        return child == null ? null : child.gameObject;
    }

    protected static string ChildText(string parent, string name)
    {
        return Child(parent, name).GetComponent<UnityEngine.UI.Text>().text;
    }

    public void Dispose()
    {
        Assert.DoesNotContain("Exception", Log.ToString());
        File.Delete(PrefsPath);
    }
}
