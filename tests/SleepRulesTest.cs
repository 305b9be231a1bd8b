using System;
using UnityEngine;
using Xunit;

/// <summary>IncremeterManager.CountSleepingCapital, run at start for a sleep stamp left behind.</summary>
public class SleepRulesTest : GameTest
{
    [Theory]
    [InlineData(0.5, 0, 0, 1000UL, 1000UL)]      // under a second: nothing is paid, nothing weighted
    [InlineData(3600, 88200, 0, 0UL, 135UL)]     // 2000 boost ended 1800 s into the sleep: split
    [InlineData(3600, 0, 261900, 0UL, 517UL)]    // camera covered a quarter of the sleep
    [InlineData(3600, 0, 0, 1000UL, 1090UL)]     // stored capital is kept as it is; only the new time is weighted
    public void SleepingCapital(double asleep, double boostAgo, double cameraAgo, ulong stored, ulong expected)
    {
        long now = DateTime.Now.Ticks;
        PlayerPrefs.SetInt("normalItemLevel_1", 1);
        PlayerPrefs.SetString("appIntoSleepTime", (now - (long)(asleep * 10000000)).ToString());
        PlayerPrefs.SetString("sleepingCapital", stored.ToString());
        if (boostAgo > 0) PlayerPrefs.SetString("isBoost2000", (now - (long)(boostAgo * 10000000)).ToString());
        PlayerPrefs.SetFloat("boost2000Power", 1f);
        if (cameraAgo > 0) PlayerPrefs.SetString("isCameraTime", (now - (long)(cameraAgo * 10000000)).ToString());
        PlayerPrefs.SetFloat("cameraPower", 1f);
        Host.Start();
        Assert.Equal(expected, DataManager.GetSleepingCapital());
        Assert.Equal(string.Empty, DataManager.GetAppIntoSleepTime());
    }
}
