/*
 * These tests call ItemManager's string builders directly. For sound they read the lines
 * SoundManager adds to Out after a marked length.
 */
using System.Linq;
using Xunit;

/// <summary>ItemManager's strings and SoundManager's effects.</summary>
public class TextAndSoundRulesTest : GameTest
{
    [Fact]
    public void CostAndValueStrings()
    {
        Assert.Equal("5,000C消費", ItemManager.GetItemCostString(3, 5000));
        // Cost strings group digits with commas and end in C消費. Index 12 ends in C＋10カ国 instead.
        Assert.Equal("100,000,000,000,000C＋10カ国", ItemManager.GetItemCostString(12, 1e14));
        Assert.Equal("タップ時の売上台数増加", ItemManager.GetItemValueString(0, 5));
        Assert.Equal("世界を支配し新天地へ移動します", ItemManager.GetItemValueString(12, 5));
        // Indices 0 and 12 give fixed text. Other indices give a per-second rate that keeps up to
        // two decimals, while 1234.4 shows as 1,234.
        Assert.Equal("+0.5台/秒", ItemManager.GetItemValueString(1, 0.5));
        Assert.Equal("+99.99台/秒", ItemManager.GetItemValueString(2, 99.99));
        Assert.Equal("+1,234台/秒", ItemManager.GetItemValueString(5, 1234.4));
    }

    [Fact]
    public void CoinSoundsCycleAndEffectsSwitchOff()
    {
        StartGame();
        // The marker keeps earlier output out of the comparison.
        int start = Out.ToString().Length;
        for (int i = 0; i < 6; i++) SoundManager.SeCoin();
        var coins = Out.ToString().Substring(start).Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(5, coins.Take(5).Distinct().Count());
        // Six coin calls give five distinct lines, and the sixth matches the first, so the coin
        // sound cycles through five.
        Assert.Equal(coins[0], coins[5]);
        SoundManager.Instance.toggleSE();
        start = Out.ToString().Length;
        SoundManager.SeCoin();
        SoundManager.SeApplause();
        // After toggleSE, neither the coin nor the applause call writes anything.
        Assert.Equal(string.Empty, Out.ToString().Substring(start));
    }
}
