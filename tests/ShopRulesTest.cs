/*
 * These tests buy products through AppPurchaseManager with StoreStandIn.PayForTest(true), then
 * read the stored power from PlayerPrefs. They also open gacha popups and read the popup's child
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>What the paid items draw and tell.</summary>
public class ShopRulesTest : GameTest
{
    [Fact]
    public void BoostAndCameraDrawsReachEveryTier()
    {
        StartGame();
        StoreStandIn.PayForTest(true);
        var drawn = new Dictionary<string, HashSet<float>>();
        var products = new Dictionary<int, string> { { 1, "boost400Power" }, { 2, "boost2000Power" }, { 3, "cameraPower" } };
        // Each product is bought 40 times, and every stored value goes into a set.
        for (int i = 0; i < 40; i++)
        {
            foreach (var product in products)
            {
                AppPurchaseManager.Instance.BuyItem(product.Key);
                Host.Frames(1);
                if (!drawn.ContainsKey(product.Value)) drawn[product.Value] = new HashSet<float>();
                // The key read is the product's name, and an unset key gives 0. That 0 would go
                // into the set and break the match unless the affect array holds it.
                drawn[product.Value].Add(PlayerPrefs.GetFloat(product.Value, 0));
            }
        }
        // Equality with the sorted set needs every tier to have been drawn at least once and no
        // other value. It also needs each affect array to be ascending and free of duplicates.
        Assert.Equal(ItemManager.BOOST_400_AFFECT, drawn["boost400Power"].OrderBy(v => v));
        Assert.Equal(ItemManager.BOOST_2000_AFFECT, drawn["boost2000Power"].OrderBy(v => v));
        Assert.Equal(ItemManager.CAMERA_AFFECT, drawn["cameraPower"].OrderBy(v => v));
    }

    [Fact]
    public void GachaPopupTellsEachBoostsDuration()
    {
        StartGame();
        PopUpManager.Instance.PopGachaPopUp(SPECIAL_ITEM_INDEX.BOOST_2000, 0.5f);
        Host.Frames(160);
        // BOOST_2000 at 0.5 reads 24 hours and 50%. BOOST_400 at 0.1 reads 72 hours and 10%.
        Assert.Equal("24時間、自動売上が50%増加", ChildText("popUp", "Value"));
        PopUpManager.Instance.PopGachaPopUp(SPECIAL_ITEM_INDEX.BOOST_400, 0.1f);
        Host.Frames(160);
        Assert.Equal("72時間、自動売上が10%増加", ChildText("popUp", "Value"));
    }

    [Fact]
    public void GachaPopupShowsTheSmallBoostsTopTierAsItsOwnPercent()
    {
        StartGame();
        PopUpManager.Instance.PopGachaPopUp(SPECIAL_ITEM_INDEX.BOOST_400, ItemManager.BOOST_400_AFFECT[2]);
        Host.Frames(170);
        // BOOST_400_AFFECT[2] shows as 15% in both the message and the Value text.
        Assert.Equal("15%", ChildText("popUp", "message"));
        Assert.Equal("72時間、自動売上が15%増加", ChildText("popUp", "Value"));
    }
}
