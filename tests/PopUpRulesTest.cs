/*
 * These tests start the game through GameTest, queue dialogs or achievements through PopUpManager
 * and AchieveManager, and step frames with Host. They then check which popup objects exist by name
 * and what their child text reads.
 */
using UnityEngine;
using Xunit;

/// <summary>When PopUpManager shows a dialog and when it holds back.</summary>
public class PopUpRulesTest : GameTest
{
    [Fact]
    public void WakeUpPopupNeverReplacesAnother()
    {
        StartGame();
        PopUpManager.Instance.PopDefaultPopUp("first");
        PopUpManager.Instance.PopWakeUpPopUp(100);
        Host.Frames(1);
        // The wake-up request comes while the default popup is open, and a frame later no wake-up
        // popup exists and the first message still shows.
        Assert.True(GameObject.Find("wakeupPopUp") == null);
        Assert.Equal("first", ChildText("popUp", "message"));
    }

    [Fact]
    public void AdOfferIsSkippedWhileAPopupIsOpen()
    {
        StartGame();
        PopUpManager.Instance.PopDefaultPopUp("first");
        // 61 × 60 frames pass with the first popup open, and it still reads "first", so nothing
        // shown in that span replaced it.
        Host.Frames(61 * 60);
        Assert.Equal("first", ChildText("popUp", "message"));
        Host.Click("OK");
        Host.Frames(58 * 60);
        // Once OK closes the popup, no popup exists for 58 × 60 frames, but one with a Watch child
        // exists 2 × 60 frames later.
        Assert.True(GameObject.Find("popUp") == null);
        Host.Frames(2 * 60);
        Assert.NotNull(Child("popUp", "Watch"));
    }

    [Fact]
    public void DelayedAchievementPopupOnlyInGameOrArchive()
    {
        StartTitle();
        AchieveManager.ReportAchivement(AchivementIndex.tap_1, 1f);
        Host.Frames(160);
        // On the title screen the tap_1 report leaves no NoCaution object after 160 frames.
        Assert.True(GameObject.Find("NoCaution") == null);
        Host.Click("Start");
        AchieveManager.ReportAchivement(AchivementIndex.tap_10_3, 1f);
        Host.Frames(160);
        // After Start, the popup's Title text is the AcieveTitle entry for the reported index.
        Assert.Equal(AchieveManager.AcieveTitle[(int)AchivementIndex.tap_10_3], ChildText("NoCaution", "Title"));
    }
}
