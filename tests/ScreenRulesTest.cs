/*
 * These tests set PlayerPrefs before StartGame, so the scene is built from that saved state. They
 * then read the badge's Count text, the active children of Base, the vehicle clones and where new
 * bikers start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The investment badge, the buildings and the street, by what is owned.</summary>
public class ScreenRulesTest : GameTest
{
    [Fact]
    public void BadgeCountsPastAMaxedItem()
    {
        PlayerPrefs.SetInt("normalItemLevel_0", 200);
        PlayerPrefs.SetInt("normalItemLevel_1", 1);
        PlayerPrefs.SetString("totalCapital", "1000000");
        StartGame();
        // The badge reads 2 with item 0 at level 200 and item 1 at level 1, so the count goes on
        // past item 0.
        Assert.Equal("2", ChildText("Badge", "Count"));
    }

    [Fact]
    public void BadgeCountsTheWorldOnlyWhenItCanBeBought()
    {
        Levels(12, 10);
        PlayerPrefs.SetInt("normalItemLevel_11", 9);
        PlayerPrefs.SetString("totalCapital", "1000000000000000");
        StartGame();
        Assert.Equal("12", ChildText("Badge", "Count"));
        PlayerPrefs.SetInt("normalItemLevel_11", 10);
        GameManager.Instance.UpdateUI();
        Host.Frames(1);
        // Raising normalItemLevel_11 from 9 to 10 moves the badge from 12 to 13. UpdateUI and one
        // frame are needed before the new text can be read.
        Assert.Equal("13", ChildText("Badge", "Count"));
    }

    /// <summary>
    /// With 4 unlocked, Rival and Buildings 1 to 3 show. With 9 unlocked, Rival and Building3 are
    /// gone and Buildings 1, 2 and 4 to 8 show.
    /// </summary>
    [Theory]
    [InlineData(4, "Rival Building1 Building2 Building3")]
    [InlineData(9, "Building1 Building2 Building4 Building5 Building6 Building7 Building8")]
    public void BuildingsShowByUnlockNumber(int unlocked, string shown)
    {
        Levels(unlocked, 1);
        StartGame();
        var visible = GameObject.Find("Base").transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && !t.name.Contains("(Clone)")).Select(t => t.name);
        Assert.Equal(shown, string.Join(" ", visible));
    }

    [Fact]
    public void CarCompanyTurnsCarsIntoBikes()
    {
        Levels(10, 1);
        StartGame();
        Host.Frames(60 * 2);
        Assert.NotNull(GameObject.Find("Bike(Clone)"));
        // With 10 unlocked, after 2 × 60 frames a Bike clone exists and neither car clone does.
        Assert.True(GameObject.Find("Car0(Clone)") == null && GameObject.Find("Car1(Clone)") == null);
    }

    [Fact]
    public void NewBikersStartAtEachShopOnceTheRivalIsOwned()
    {
        Levels(6, 1);
        StartGame();
        var starts = new float[4];
        for (int i = 0; i < starts.Length; i++)
        {
            Host.Click("TapArea");
            var shop = GameObject.Find("Building5").transform;
            // The sibling right after Building5 is read as the biker that this tap spawned.
            starts[i] = shop.parent.GetChild(shop.GetSiblingIndex() + 1).localPosition.x;
            Host.Frames(18);
        }
        // Taps 18 frames apart start at -250, -90 and -30, then back at -250, so the start points
        // cycle through three places.
        Assert.Equal(new[] { -250f, -90f, -30f, -250f }, starts);
    }
}
