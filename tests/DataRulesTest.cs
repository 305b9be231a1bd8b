/*
 * Checks DataManager's formulas and time windows directly, with no scene clicked. Item costs grow
 * by a factor of 1.12 per level and incomes by 1.01. The boost, offer, bankruptcy and
 * remaining-time checks are fed start times written a known number of seconds ago.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules of DataManager that the jobs rest on.</summary>
public class DataRulesTest : GameTest
{
    [Fact]
    public void CostAndIncomeGrowByLevel()
    {
        Assert.Equal(18, DataManager.GetItemCostByLevel(0, 0));
        // Item 1 starts at a cost of 130 and an income of 0.5, so at level 2 the cost is 130 ×
        // 1.12² ≈ 163.07 and the income is 0.5 × 1.01² ≈ 0.51005.
        Assert.Equal(130 * 1.12f * 1.12f, DataManager.GetItemCostByLevel(1, 2), 3);
        Assert.Equal(0.5, DataManager.GetItemIncomeByLevel(1, 0));
        Assert.Equal(0.5 * 1.01f * 1.01f, DataManager.GetItemIncomeByLevel(1, 2), 6);

        PlayerPrefs.SetInt("normalItemLevel_1", 2);
        PlayerPrefs.SetInt("normalItemLevel_12", 5);
        // The expected 1.005 equals GetItemIncomeByLevel(1, 0) plus GetItemIncomeByLevel(1, 1),
        // and item 12 at level 5 adds nothing to it.
        Assert.Equal(0.5 + 0.5 * 1.01f, DataManager.GetIncome(), 6);
    }

    [Fact]
    public void UnlockNumberIsTheFirstItemAtLevelZero()
    {
        Assert.Equal(0, DataManager.GetUnlockItemNomber());
        PlayerPrefs.SetInt("normalItemLevel_0", 3);
        PlayerPrefs.SetInt("normalItemLevel_2", 1);
        // Item 1 is still at level zero, so the owned item 2 behind it does not count; with items
        // 0 to 12 all owned the answer becomes 13.
        Assert.Equal(1, DataManager.GetUnlockItemNomber());
        Levels(13, 1);
        Assert.Equal(13, DataManager.GetUnlockItemNomber());
    }

    [Fact]
    public void BoostWindowsAndOfferCoolTime()
    {
        DataManager.Init();
        Assert.False(DataManager.IsActive2000Boost());
        Assert.True(DataManager.IsEndItemOfferCoolTime());

        // 86000 s lies inside the 2000 boost's window, 259300 s is 100 s past 72 hours (259200 s)
        // for the 400 boost, and the offer's cool time of 432000 s (120 hours) is probed 100 s
        // either side.
        StartedAgo("isBoost2000", 86000);
        StartedAgo("isBoost400", 259300);
        StartedAgo("itemOfferStartTime", 432000 - 100);
        DataManager.Init();
        Assert.True(DataManager.IsActive2000Boost());
        Assert.False(DataManager.IsActive400Boost());
        Assert.False(DataManager.IsEndItemOfferCoolTime());

        StartedAgo("itemOfferStartTime", 432000 + 100);
        DataManager.Init();
        Assert.True(DataManager.IsEndItemOfferCoolTime());

        StartedAgo("itemOfferStartTime", 100);
        DataManager.Init();
        Assert.True(DataManager.IsActiveItemOfferTime());
        // A camera boost started 100 s ago ends the offer time that is still running.
        StartedAgo("isCameraTime", 100);
        DataManager.Init();
        Assert.False(DataManager.IsActiveItemOfferTime());
    }

    [Fact]
    public void BankruptAfterADayAsleep()
    {
        Assert.False(DataManager.CalculateBankrupt());
        // 86300 s and 86500 s lie on either side of one day (86400 s).
        StartedAgo("appIntoSleepTime", 86300);
        Assert.False(DataManager.CalculateBankrupt());
        StartedAgo("appIntoSleepTime", 86500);
        Assert.True(DataManager.CalculateBankrupt());
    }

    [Fact]
    public void RemainingHoursAndPercentages()
    {
        // 90000 s into a 172800 s window leaves 82800 s, exactly 23 hours; 800 s left shows as 0,
        // so partial hours are dropped.
        Assert.Equal("23", DataManager.GetRestActivatedTime(TicksAgo(90000), 172800));
        Assert.Equal("0", DataManager.GetRestActivatedTime(TicksAgo(172000), 172800));
        // 0.051 is 5.1% but shows as 6%, so the percent is not rounded to the nearest whole
        // number.
        Assert.Equal("6%", DataManager.GetPowerPercentage(0.051f));
        Assert.Equal("150%", DataManager.GetPowerPercentage(1.5f));
    }
}
