using System.Linq;
using Area730.Notifications;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>One short test for each job, pressing the buttons of the example's scenes.</summary>
public class JobsTest : GameTest
{
    /// <summary>
    /// The live balance held by the incrementer, as a ulong.
    /// </summary>
    static ulong Capital { get { return IncremeterManager.Instance.capital; } }

    /// <summary>Opens a list and waits for its slide to end, as a player would.</summary>
    void Open(string tab)
    {
        Host.Click(tab);
        // 31 frames let the slide finish; Job05 shows the list reports Opened as soon as it is
        // clicked, before this wait ends.
        Host.Frames(31);
    }

    [Fact]
    public void Job01_StartLoadsSignsInPreparesAndOpensTheTitleWithBgm()
    {
        // The saved total is read by Start, so it must be written before it.
        PlayerPrefs.SetString("totalCapital", "50");
        Host.Start();
        Assert.Equal(50UL, Capital);
        Assert.Equal("Player", Social.localUser.userName);
        Assert.True(AppManager.Instance.IsPreparedAdMovie());
        // The splash sound plays while the scene is still Init at 195 frames; by 200 frames the
        // Title scene is active.
        Host.Frames(195);
        Assert.Contains("♪ se_splash", Out.ToString());
        Assert.Equal("Init", Engine.ActiveScene);
        Host.Frames(5);
        Assert.Equal("Title", Engine.ActiveScene);
        Assert.True(SoundManager.Instance.GameBgm.isPlaying);
        // The store's answer appears in Out only after a frame, so the check follows Frames(1).
        AppPurchaseManager.Instance.BuyItem(1);
        Host.Frames(1);
        Assert.Contains("store: magazine not paid", Out.ToString());
    }

    [Fact]
    public void Job02_TitleOpensTheGameScreen()
    {
        StartTitle();
        // A fresh save shows 0 capital, an income of 0.00 and the tapping hand hint.
        Assert.True(Host.Click("Start"));
        Host.Frames(1);
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.Equal("0C", TextOf("Capital"));
        Assert.Equal("秒速0.00台", TextOf("Income"));
        Assert.NotNull(GameObject.Find("Hand"));
    }

    [Fact]
    public void Job03_TapEarnsPlaysACoinAndTheHandGoesAt18()
    {
        StartGame();
        Host.Click("TapArea");
        Assert.Equal(1UL, Capital);
        Assert.Equal("+1C", TextOf("TapText(Clone)"));
        Assert.Contains("♪ se_coin", Out.ToString());
        Assert.NotNull(GameObject.Find("NewBiker(Clone)"));
        // One tap plus these 16 makes 17 and the hand is still shown; the 18th tap brings the
        // capital to 18 and removes the hand.
        for (int i = 0; i < 16; i++) Host.Click("TapArea");
        Assert.NotNull(GameObject.Find("Hand"));
        Host.Click("TapArea");
        Assert.Equal("18C", TextOf("Capital"));
        Assert.True(GameObject.Find("Hand") == null);
    }

    [Fact]
    public void Job04_OwnedItemsEarnAndTheBestSpeedIsSaved()
    {
        PlayerPrefs.SetInt("normalItemLevel_0", 1);
        PlayerPrefs.SetInt("normalItemLevel_1", 2);
        StartGame();
        ulong before = Capital;
        // 60 frames make one second of play, as the second half checks, so 120 frames at about
        // 1.005 per second earn about 2; the range 1 to 3 allows for rounding.
        Host.Frames(120);
        Assert.InRange(Capital - before, 1UL, 3UL);
        Assert.Equal(Capital + "C", TextOf("Capital"));
        Assert.StartsWith("秒速1.0", TextOf("Income"));
        // Quitting saves the best income speed, which a new host then reads back as 1.005, i.e.
        // 0.5 + 0.5 × 1.01.
        Host.Quit();
        NewHost();
        Assert.Equal(0.5 + 0.5 * 1.01f, DataManager.GetIncomeSpeed(), 6);

        PlayerPrefs.SetInt("normalItemLevel_3", 10);
        StartGame();
        before = Capital;
        // One second of frames should earn the current income, within 1 either way for rounding.
        Host.Frames(60);
        ulong perSecond = (ulong)IncremeterManager.Instance.income;
        Assert.InRange(Capital - before, perSecond - 1, perSecond + 1);
    }

    [Fact]
    public void Job05_InvestListOpensWithLockedNodesAndABadge()
    {
        PlayerPrefs.SetString("totalCapital", "20");
        StartGame();
        // A capital of 20 affords only item 0, which costs 18 at level 0, so the badge counts 1.
        Assert.Equal("1", ChildText("Badge", "Count"));
        Host.Click("InvestTab");
        Assert.Equal(13, ChildCount("Content"));
        Assert.Equal("ビジネスセミナーに通う", ChildText("ItemNode_0", "Name"));
        Assert.Equal("未だ選択できません", ChildText("ItemNode_1", "Name"));
        Assert.True(GameObject.Find("ScrollView").GetComponent<EasyTween>().Opened);
        Host.Frames(31);
        // Clicking the other tab while a list is open switches the list; clicking the same tab
        // again closes it.
        Host.Click("ShopTab");
        Assert.Equal(4, ChildCount("Content"));
        Assert.Equal("(期間限定)割引セット！", ChildText("ItemNode_0", "Name"));
        Host.Click("ShopTab");
        Assert.False(GameObject.Find("ScrollView").GetComponent<EasyTween>().Opened);
    }

    [Fact]
    public void Job06_FirstLevelGoesThroughThePopup()
    {
        PlayerPrefs.SetInt("normalItemLevel_0", 1);
        PlayerPrefs.SetString("totalCapital", "200");
        StartGame();
        Open("InvestTab");
        Host.Click("ItemNode_1");
        Assert.Equal("アルバイトを雇う", ChildText("popUp", "ItemName"));
        // The first level of item 1 costs 130, so Buy leaves 200 − 130 = 70 and gives an income of
        // 0.5.
        Assert.Equal("130C消費", ChildText("popUp", "ItemCost"));
        Host.Click("Cancel");
        Assert.True(GameObject.Find("popUp") == null);
        Assert.Equal(200UL, Capital);
        // The wait lets the list close again after Cancel before it is reopened.
        Host.Frames(31);
        Open("InvestTab");
        Host.Click("ItemNode_1");
        Host.Click("Buy");
        Assert.Equal(70UL, Capital);
        Assert.Equal(1, DataManager.GetNormalItemLevel(1));
        Assert.Equal(0.5, IncremeterManager.Instance.income);
        Assert.NotNull(GameObject.Find("Building1"));
        Assert.NotNull(GameObject.Find("Smoke(Clone)"));
    }

    [Fact]
    public void Job07_NextLevelsFromTheListUntilShortOrMaxed()
    {
        double cost = DataManager.GetItemCostByLevel(0, 199);
        PlayerPrefs.SetInt("normalItemLevel_0", 199);
        // The capital is the cost of item 0's level 200 plus 100, so buying it leaves exactly 100.
        PlayerPrefs.SetString("totalCapital", ((ulong)cost + 100).ToString());
        StartGame();
        Host.Click("InvestTab");
        // An item that is already owned levels up straight from the list, with no popup.
        Assert.True(Host.Click("ItemNode_0"));
        Assert.Equal(200, DataManager.GetNormalItemLevel(0));
        Assert.Equal(100UL, Capital);
        // Level 200 is the last one, so the node says no more investment and refuses clicks.
        Assert.Equal("これ以上投資できません！", ChildText("ItemNode_0", "Cost"));
        Assert.False(Host.Click("ItemNode_0"));
        Assert.Equal(ItemManager.GetItemCostString(1, 130), ChildText("ItemNode_1", "Cost"));
        // Item 1 still costs 130, more than the 100 left, so its click is refused.
        Assert.False(Host.Click("ItemNode_1"));
    }

    [Fact]
    public void Job08_BuyingTheWorldResetsAndShowsThePlanet()
    {
        // Items 0 to 10 are at level 10 and item 11 is at 9, one short of what node 12 needs.
        Levels(12, 10);
        PlayerPrefs.SetInt("normalItemLevel_11", 9);
        PlayerPrefs.SetString("totalCapital", "200000000000000");
        StartGame();
        Open("InvestTab");
        Assert.False(Host.Click("ItemNode_12"));
        PlayerPrefs.SetInt("normalItemLevel_11", 10);
        // A change to the saved values is picked up after one frame, and then node 12 accepts the
        // click.
        Host.Frames(1);
        Host.Click("ItemNode_12");
        Host.Click("Buy");
        // Buying the world counts once, sets item 12 to level 1, resets lower items to 0 and the
        // capital to 0, and swaps the sun for the planet.
        Assert.Equal(1, DataManager.GetBuyWorldCount());
        Assert.Equal(1, DataManager.GetNormalItemLevel(12));
        Assert.Equal(0, DataManager.GetNormalItemLevel(11));
        Assert.Equal(0UL, Capital);
        Assert.NotNull(GameObject.Find("Planet"));
        Assert.True(GameObject.Find("Sun") == null);
    }

    [Fact]
    public void Job09_ShopListsPricesTheOfferAndSoldOutBoosts()
    {
        StartGame();
        Host.Click("ShopTab");
        Assert.Equal(new[] { "240円", "120円", "480円", "240円" },
            Enumerable.Range(0, 4).Select(i => ChildText("ItemNode_" + i, "Cost")));
        // A fresh offer shows its full 48 hours.
        Assert.Equal("残り48時間", TextOf("Timer"));

        // A new host on the same file, with the 400 boost marked as started 60 s ago.
        NewHost();
        StartedAgo("isBoost400", 60);
        StartGame();
        Host.Click("ShopTab");
        // With the 400 boost running, the offer node is gone from the list.
        Assert.True(GameObject.Find("ItemNode_0") == null);
        Assert.Equal("品切れ中", ChildText("ItemNode_1", "Cost"));
        // 72 hours less 60 s leaves 71 whole hours.
        Assert.Equal("残り71時間", Child("ItemNode_1", "TimerBadge").transform.FindChild("Timer").GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(Host.Click("ItemNode_1"));
    }

    [Fact]
    public void Job10_PurchasesAreUnpaidUnlessATestPays()
    {
        StartGame();
        Open("ShopTab");
        Host.Click("ItemNode_2");
        // Product 2 is not paid, so no boost starts and the popup stays until Cancel.
        Host.Click("Buy");
        Assert.Contains("store: tvcm not paid", Out.ToString());
        Assert.False(DataManager.IsActive2000Boost());
        Host.Click("Cancel");

        StoreStandIn.PayForTest(true);
        Open("ShopTab");
        Host.Click("ItemNode_2");
        Host.Click("Buy");
        Assert.True(DataManager.IsActive2000Boost());
        Host.Frames(170);
        string drawn = DataManager.GetPowerPercentage(DataManager.Get2000BoostPower() - 1);
        // After 170 frames the popup shows the boost power as a percent, taken from power − 1.
        Assert.Equal(drawn, ChildText("popUp", "message"));

        for (int product = 0; product < 5; product++)
        {
            // Products 0 to 4 are bought once each, with a frame each for the store's answer.
            AppPurchaseManager.Instance.BuyItem(product);
            Host.Frames(1);
        }
        Assert.True(DataManager.IsActiveCamera() && DataManager.IsActive400Boost() && DataManager.IsKsk());
        Assert.Equal(2, DataManager.GetBuyCameraCount());
        Assert.Equal(2, DataManager.GetBuy400BoostCount());
    }

    [Fact]
    public void Job11_BoostsMultiplyIncomeAndShowBadges()
    {
        PlayerPrefs.SetInt("normalItemLevel_0", 1);
        PlayerPrefs.SetInt("normalItemLevel_1", 1);
        // Item 1 at level 1 alone gives 0.5, as in Job06, and the 2000 boost with power 1 shows as
        // 200% and brings the display to 1.00.
        StartedAgo("isBoost2000", 60);
        PlayerPrefs.SetFloat("boost2000Power", 1f);
        StartedAgo("isCameraTime", 60);
        PlayerPrefs.SetFloat("cameraPower", 0.5f);
        StartGame();
        Assert.Equal("秒速1.00台", TextOf("Income"));
        Assert.Equal(Color.red, GameObject.Find("Income").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal("200%", ChildText("B_20b", "Text"));
        Assert.Equal("50%", ChildText("B_Cam", "Text"));
        // The 400 boost is not running, so its badge is absent.
        Assert.True(GameObject.Find("B_4b") == null);
    }

    [Fact]
    public void Job12_RewardMovieOfferPaysAndBoostsTaps()
    {
        StartGame();
        // No offer at 59 seconds of play; by 61 seconds the popup with Watch is up.
        Host.Frames(59 * 60);
        Assert.True(GameObject.Find("popUp") == null);
        Host.Frames(2 * 60);
        Assert.NotNull(Child("popUp", "Watch"));
        Host.Click("Cancel");
        Assert.True(GameObject.Find("popUp") == null);
        // After a Cancel the offer comes back later, and Watch then pays the saved sleeping
        // capital of 40.
        Host.Frames(60 * 61);
        PlayerPrefs.SetString("sleepingCapital", "40");
        Host.Click("Watch");
        Host.Frames(1);
        Assert.Equal(40UL, Capital);
        Assert.True(DataManager.IsActiveAdBoost());
        Assert.True(Child("popUp", "Watch") == null);
        Host.Click("OK");
        Host.Click("TapArea");
        // With the ad boost on, one tap earns 3 instead of 1, so 40 becomes 43.
        Assert.Equal(43UL, Capital);
    }

    [Fact]
    public void Job13_TimeAwaySchedulesRemindersAndPaysOnWaking()
    {
        PlayerPrefs.SetInt("normalItemLevel_0", 1);
        PlayerPrefs.SetInt("normalItemLevel_1", 10);
        StartGame();
        double income = IncremeterManager.Instance.income;
        Host.Pause();
        // Pausing schedules reminders with ids 1 to 8.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, AndroidNotifications.Scheduled.Keys);
        Assert.Equal("社長！もう…限界です…", AndroidNotifications.Scheduled[5].Title);
        // The sleep time is written between Pause and Resume, so Resume counts one hour away.
        StartedAgo("appIntoSleepTime", 3600);
        Host.Resume();
        Host.Frames(1);
        Assert.Empty(AndroidNotifications.Scheduled);
        ulong earned = DataManager.GetSleepingCapital();
        // Time away pays 5% of income per second; the upper bound allows up to 10 s of slack for
        // the run itself.
        Assert.InRange(earned, (ulong)(income * 3600 * 0.05) - 1, (ulong)(income * 3610 * 0.05));
        Assert.Equal(earned.ToString("#,0") + "C", ChildText("wakeupPopUp", "message"));
        Host.Click("BuyCamera");
        Assert.Contains("store: instantcamera not paid", Out.ToString());
        ulong before = Capital;
        Host.Click("wakeupPopUp/OK");
        // OK adds the earned amount to the capital, with 1 of slack for rounding.
        Assert.InRange(Capital - before, earned, earned + 1);
        Assert.False(PopUpManager.Instance.isWakeUpNoCamera);
    }

    [Fact]
    public void Job14_ADayAwayBankruptsAndRestartResets()
    {
        PlayerPrefs.SetInt("normalItemLevel_0", 3);
        PlayerPrefs.SetString("totalCapital", "500");
        StartGame();
        Host.Pause();
        // 90000 s away is more than a day, so Resume finds the company bankrupt.
        StartedAgo("appIntoSleepTime", 90000);
        Host.Resume();
        Host.Frames(1);
        Assert.True(DataManager.IsBankrupt());
        Host.Click("Buy");
        Assert.Contains("store: wairo not paid", Out.ToString());
        // Restart clears bankruptcy and sets capital and items back to zero; item 0 drops from
        // level 3.
        Host.Click("Restart");
        Assert.False(DataManager.IsBankrupt());
        Assert.Equal(0UL, Capital);
        Assert.Equal(0, DataManager.GetNormalItemLevel(0));
    }

    [Fact]
    public void Job15_AchievementIsKeptOnceWithADelayedPopupAndReported()
    {
        PlayerPrefs.SetString("totalCapital", "20");
        StartGame();
        Open("InvestTab");
        // 20 covers item 0's cost of 18, so the first level goes through the popup and unlocks
        // achievement 0.
        Host.Click("ItemNode_0");
        Host.Click("Buy");
        string key = AchieveManager.AchievementID_Android[0];
        Assert.Equal(1, PlayerPrefs.GetInt(key, 0));
        // The achievement is both saved locally as 1 and reported to the platform at 100%.
        Assert.Equal(100, LocalPlatform.Achievements[key]);
        Host.Frames(150);
        Assert.Equal("まずは名刺の渡し方！", ChildText("NoCaution", "Title"));
        Host.Click("NoCaution/OK");
        IncremeterManager.Instance.capital = 100;
        Open("InvestTab");
        // Level 2 is bought straight from the list, and no second popup appears within 150 frames,
        // since the achievement is already kept.
        Host.Click("ItemNode_0");
        Host.Frames(150);
        Assert.Equal(2, DataManager.GetNormalItemLevel(0));
        Assert.True(GameObject.Find("NoCaution") == null);
    }

    [Fact]
    public void Job16_ArchiveShowsMedalsTotalsAndAMedalPopup()
    {
        // Only achievement 1 is marked unlocked, so its medal answers a click and medal 2 does
        // not.
        PlayerPrefs.SetInt(AchieveManager.AchievementID_Android[1], 1);
        StartGame();
        Host.Click("Archive");
        Host.Frames(1);
        Assert.Equal("Archive", Engine.ActiveScene);
        Assert.Equal(46, ChildCount("Medals"));
        Assert.Equal("0台", TextOf("AllCapital"));
        Assert.Equal("0.00台", TextOf("Speed"));
        Assert.Equal("最大", TextOf("RibbonText"));
        Assert.False(Host.Click("ItemNode_2"));
        Host.Click("ItemNode_1");
        Assert.Equal(AchieveManager.AcieveTitle[1], ChildText("popUp", "Title"));
        Host.Click("popUp/OK");
        Host.Click("Back");
        Assert.Equal("Game", Engine.ActiveScene);
    }

    [Fact]
    public void Job17_SettingsToggleAndAreSavedOnLeaving()
    {
        StartGame();
        Host.Click("Setting");
        Host.Frames(1);
        Assert.Equal("on", GameObject.Find("BGM").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Host.Click("BGM");
        Assert.Equal("off", GameObject.Find("BGM").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.False(SoundManager.Instance.GameBgm.isPlaying);
        Host.Click("SE");
        Host.Click("Notification");
        Assert.Equal("off", GameObject.Find("Notification").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // The count of sounds printed so far, kept to show that leaving and reentering the screens
        // plays no sound with BGM and SE off.
        int sounds = Out.ToString().Split('♪').Length;
        Host.Click("BackTitle");
        Assert.Equal("Title", Engine.ActiveScene);
        Host.Frames(1);
        Host.Click("Start");
        Host.Frames(1);
        Host.Click("Setting");
        Host.Frames(1);
        Host.Click("Back");
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.Equal(sounds, Out.ToString().Split('♪').Length);
        Host.Pause();
        // With notifications off, pausing schedules nothing.
        Assert.Empty(AndroidNotifications.Scheduled);
        NewHost();
        // All three settings read back off from the saved file after a new start.
        Assert.False(DataManager.LoadBgmEnabled() || DataManager.LoadSeEnabled() || DataManager.LoadNotificationEnabled());
    }

    [Fact]
    public void Job18_OtherGamesListOpensAStoreUrl()
    {
        StartGame();
        Host.Click("OtherGames");
        Assert.True(GameObject.Find("GameListScroll").GetComponent<EasyTween>().Opened);
        Assert.Equal(10, ChildCount("Games"));
        Host.Click("GameButton(Clone)");
        Assert.Contains("open market://details?id=com.solrefen.chariso3dsec", Out.ToString());
        Host.Frames(31);
        Host.Click("GameListClose");
        Assert.False(GameObject.Find("GameListScroll").GetComponent<EasyTween>().Opened);
        Assert.True(GameObject.Find("GameListClose") == null);
    }

    [Fact]
    public void Job19_StreetTrafficMovesAndLeavesUnderTheSunAndClouds()
    {
        Levels(5, 1);
        StartGame();
        // After 9 seconds with 5 items owned, a walker, a car and a bike are on the street.
        Host.Frames(60 * 9);
        var walker = GameObject.Find("Walker(Clone)");
        Assert.NotNull(walker);
        Assert.True(GameObject.Find("Car0(Clone)") || GameObject.Find("Car1(Clone)"));
        Assert.NotNull(GameObject.Find("Bike(Clone)"));
        float x = walker.transform.localPosition.x;
        Host.Frames(60);
        // The walker's x position changes within one second.
        Assert.NotEqual(x, walker.transform.localPosition.x);
        Assert.NotNull(GameObject.Find("Cloud0(Clone)"));
        Assert.NotNull(GameObject.Find("Sun"));
        Assert.True(GameObject.Find("Planet") == null);
        Host.Frames(1600);
        // The same reference now compares equal to null, meaning the walker was destroyed within
        // the 1600 frames.
        Assert.True(walker == null);
    }

    [Fact]
    public void Job20_ProgressSurvivesARestart()
    {
        StartGame();
        for (int i = 0; i < 5; i++) Host.Click("TapArea");
        // Quitting saves the capital and tap count, and a new host on the same file loads 5 of
        // each.
        Host.Quit();
        NewHost();
        Host.Start();
        Assert.Equal(5UL, Capital);
        Assert.Equal(5UL, IncremeterManager.Instance.tapCount);
    }

    [Fact]
    public void Job21_AnalyticsLogsScreensAndEvents()
    {
        StartGame();
        Open("ShopTab");
        Host.Click("ItemNode_1");
        Host.Click("Cancel");
        string log = Log.ToString();
        foreach (var hit in new[] { "screen Init", "screen Title", "screen Game", "screen Game/BuyItemList",
                                    "screen Game/BuyItemPopUp/BOOST_400", "event BuyItemDialog/Cancel/BOOST_400 0" })
        {
            // Each screen or event is logged as an analytics line ending in a newline, so the text
            // must match to its end.
            Assert.Contains("analytics: " + hit + "\n", log);
        }
    }

    [Fact]
    public void Job22_PoolHandsOutInactiveObjectsAndRefills()
    {
        Host.Start();
        var prefab = Engine.Prefab(() => new GameObject("Pooled"));
        var pool = new GameObject("Pool").AddComponent<Pool>();
        // The pool holds 2 objects; handing out both leaves it empty, so a third request gives
        // null.
        pool.CreatePool(prefab, 2);
        var first = pool.GetObject();
        var second = pool.GetObject();
        Assert.True(first.activeSelf && second.activeSelf && first != second);
        Assert.True(pool.GetObject() == null);
        Object.Destroy(first);
        Host.Frames(1);
        // After a destroyed object and one frame, the next request still gives null and the one
        // after gives a new object other than the second.
        Assert.True(pool.GetObject() == null);
        var refilled = pool.GetObject();
        Assert.True(refilled != null && refilled != second);
    }

    [Fact]
    public void Job23_DialogTweenPlaysOnceAfterTheFirstFrame()
    {
        StartGame();
        PopUpManager.Instance.PopDefaultPopUp("hello");
        var tween = GameObject.Find("popUp").GetComponent<EasyTween>();
        // The tween has not run on the frame the popup appears; it opens after one frame and stays
        // open.
        Assert.False(tween.Opened);
        Host.Frames(1);
        Assert.True(tween.Opened);
        Host.Frames(5);
        Assert.True(tween.Opened);
    }

    [Fact]
    public void Job24_DefaultPopupShowsAMessageAndRemoveAllDataClearsThePlatform()
    {
        StartGame();
        PopUpManager.Instance.PopDefaultPopUp("hello");
        Assert.Equal("hello", ChildText("popUp", "message"));
        Host.Click("OK");
        Assert.True(GameObject.Find("popUp") == null);
        AchieveManager.ReportAchivement(AchivementIndex.tap_1, 1f);
        Assert.NotEmpty(LocalPlatform.Achievements);
        // RemoveAllData also clears the platform's store of reported achievements.
        AchieveManager.RemoveAllData();
        Assert.Empty(LocalPlatform.Achievements);
    }
}
