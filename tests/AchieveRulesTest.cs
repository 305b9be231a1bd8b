/*
 * Checks AchieveManager's static tables and thresholds without pressing any screen. The icon and
 * ribbon lookups are compared pairwise over a list of achievement indices. The level, capital and
 * tap checks are fed chosen values, and the names of the unlocked achievements are then read back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>AchieveManager's mappings and thresholds.</summary>
public class AchieveRulesTest : GameTest
{
    /// <summary>
    /// Lists, in index order and separated by spaces, the enum names of the achievements whose
    /// Android id is saved as unlocked; none unlocked gives an empty string.
    /// </summary>
    static string Unlocked()
    {
        return string.Join(" ", Enumerable.Range(0, AchieveManager.ACHIEVEMENT_SUM)
            .Where(i => DataManager.GetIsAcievementLocal(AchieveManager.AchievementID_Android[i]))
            .Select(i => ((AchivementIndex)i).ToString()));
    }

    [Fact]
    public void IconAndRibbonAtTheRangeEdges()
    {
        // Each index lines up with the icon and ribbon at the same position below: 23 gives icon
        // 11 and ribbon 最大, and 24 gives icon 12 and an empty ribbon.
        int[] edges = { 23, 24, 25, 27, 28, 29, 30, 31, 32, 33, 34, 35, 38, 39, 40, 43, 44, 45 };
        Assert.Equal(new[] { 11, 12, 12, 12, 13, 13, 14, 14, 15, 16, 17, 17, 17, 18, 18, 18, 19, 20 },
            edges.Select(AchieveManager.GetIconIndexByAchievementIndex));
        Assert.Equal(new[] { "最大", "", "七回", "千回", "", "三回", "", "三回", "", "", "", "一億", "十京", "", "秒速千", "秒速一兆", "", "" },
            edges.Select(AchieveManager.GetRibonMessageByAchievementIndex));
    }

    [Fact]
    public void MaxLevelAndWorldThresholds()
    {
        Host.Start();
        // Item 3 at level 119 unlocks only reform_start; reaching 120 adds reform_max, and item 12
        // at level 100 adds all three world achievements in one call.
        AchieveManager.CheckItemLevelAchievement(3, 119);
        Assert.Equal("reform_start", Unlocked());
        AchieveManager.CheckItemLevelAchievement(3, 120);
        AchieveManager.CheckItemLevelAchievement(12, 100);
        Assert.Equal("reform_start reform_max world_start world_7 world_100", Unlocked());
    }

    [Fact]
    public void CapitalAndSpeedThresholds()
    {
        Host.Start();
        DataManager.AllCapitalInGame = 99999999;
        DataManager.MaxIncomeSpeed = 1000;
        AchieveManager.CheckCapitalAchievement();
        AchieveManager.CheckTapCountAchievement();
        Assert.Equal("capital_10_6 tap_1 tap_10_3", Unlocked());
    }
}
