/*
 * Keeps an idle game's saved state in Unity PlayerPrefs behind static methods: capital, tap count,
 * per-item levels, timed boosts, flags, achievements and sound settings. Large counters and
 * timestamps are written as strings and parsed back with Convert, since PlayerPrefs holds only
 * int, float and string values. Each timed effect stores DateTime.Now.Ticks when it starts, and
 * its activity or remaining time comes from comparing elapsed seconds with a duration in seconds.
 * Init must run first so the static start times, powers and maximum mirror the stored values; the
 * Buy, Start and Clear methods then update both copies together.
 */
using UnityEngine;

public class DataManager {
   private const string PP_IS_AGREE = "isAgree";
   private const string PP_IS_PURCHASE_ITEM = "isPurchaseItem";
   public static bool IsPurchaseItem = false;

   //itemOffer
   private const long ITEM_OFFER_DURATION = 172800L; //期限：2日
   /// <summary>
   /// Cool time is counted after the offer period ends, so IsEndItemOfferCoolTime waits for this
   /// plus ITEM_OFFER_DURATION, 432000 seconds in all.
   /// </summary>
   private const long ITEM_OFFER_COOL_TIME = 259200L; //クールタイム：3日
   private const string PP_ITEM_OFFER_START_TIME = "itemOfferStartTime";
   /// <summary>
   /// Start tick of the item offer, or 0 when none; 0 makes every activity check report inactive.
   /// </summary>
   public static long itemOfferStartTime = 0;
   /// <summary>
   /// Compared by CalculateBankrupt with the seconds elapsed since the stored sleep timestamp.
   /// </summary>
   private const long BANKRUPT_DURATION = 86400L; //ヘブンブースト判定：1日
   private const string PP_BANKRUPT_COUNT = "bankruptCOunt";
   private const string PP_IS_BANKRUPT = "isBankrupt";
   private const string PP_IS_KSK = "isKsk";
   private const string PP_WATCHED_AD = "watchedAd";

   public const long BOOST_AD_GAME_STARTING_IDLE_TIME = 60L; //ゲーム開始から広告ブーストを使えるようになるまでの秒数
   /// <summary>
   /// Used by IsIdlingAdBoost, so it is measured from the ad boost start and overlaps the 30-second
   /// active window.
   /// </summary>
   private const long BOOST_AD_IDLE_TIME = 180L; //広告ブーストを使えるようになるまでの秒数
   private const long BOOST_AD_DURATION = 30L; //広告ブーストの持続時間
   private const float BOOST_AD_POWER = 3f; //広告ブーストの倍率
   private const string PP_BOOST_AD_START_TIME = "BoostAdStartTime";
   private const string PP_BOOST_AD_COUNT = "boostAdcount";
   public static long boostAdStartTime = 0;
   private const long BOOST2000_DURATION = 86400L;
   private const string PP_BOOST_2000_POWER = "boost2000Power";
   /// <summary>
   /// Several key strings differ from their constant names; changing any key string leaves data
   /// already saved under the old key unread.
   /// </summary>
   private const string PP_BOOST_2000_START_TIME = "isBoost2000";
   private const string PP_BOOST_2000_COUNT = "boost2000count";
   private static float boost2000Power = 0;
   public static long boost2000StartTime = 0;
   private const long BOOST400_DURATION = 259200L;
   private const string PP_BOOST_400_POWER = "boost400Power";
   private const string PP_BOOST_400_START_TIME = "isBoost400";
   private const string PP_BOOST_400_COUNT = "boost400count";
   private static float boost400Power = 0;
   public static long boost400StartTime = 0;
   private const long CAMERA_DURATION = 259200L;
   private const string PP_CAMERA_POWER = "cameraPower";
   private const string PP_CAMERA_START_TIME = "isCameraTime";
   private const string PP_CAMERA_COUNT = "cameraCount";
   private static float cameraPower = 0;
   public static long cameraStartTime = 0;
   /// <summary>
   /// Ratio returned by GetSleepingPower, the value used when no camera draw applies.
   /// </summary>
   private const float SLEEPING_CAPITAL_RATIO = 0.05f;
   private const string PP_BUY_WORLD_COUNT = "buyWorldCount";
   private const string PP_ALL_CAPITAL_IN_GAME = "allCapitalInGame";
   private const string PP_MAX_INCOME_SPEED = "maxSpeed";
   private const string PP_TOTAL_TAP = "totalTap";
   private const string PP_TOTAL_CAPITAL = "totalCapital";
   private const string PP_SLEEPING_CAPITAL = "sleepingCapital";
   private const string PP_GAME_SLEEP_TIME = "gameSleepTime";
   /// <summary>
   /// Prefix only; the item number is appended, so item 3 is stored under this prefix followed by
   /// "3".
   /// </summary>
   private const string PP_NORMAL_ITEM_LEVEL = "normalItemLevel_";
   private const string PP_APP_INTO_SLEEP_TIME = "appIntoSleepTime";
   /// <summary>
   /// DateTime ticks are 100-nanosecond units; dividing a tick difference by this gives seconds.
   /// </summary>
   private const int TICKS_PER_SECOND = 10000000;
   /// <summary>
   /// In-memory copy; SetAllCapitalInGame persists whatever this field holds, so assign it before
   /// calling that method.
   /// </summary>
   public static ulong AllCapitalInGame = 0U;
   /// <summary>
   /// Highest income speed seen so far, loaded by Init and raised only through SetIncomeSpeed.
   /// </summary>
   public static double MaxIncomeSpeed = 0;
   /// <summary>
   /// Loads every cached static from PlayerPrefs. Until it runs, start times and powers are 0, so
   /// the IsActive checks return false and the boost multipliers read as 1.
   /// </summary>
   public static void Init() {
      DataManager.IsPurchaseItem = CheckIsPurchaseItemInRestore();

      itemOfferStartTime = GetBoostStartTime(DataManager.PP_ITEM_OFFER_START_TIME);
      boostAdStartTime = GetBoostStartTime(DataManager.PP_BOOST_AD_START_TIME);
      boost2000StartTime = GetBoostStartTime(DataManager.PP_BOOST_2000_START_TIME);
      boost400StartTime = GetBoostStartTime(DataManager.PP_BOOST_400_START_TIME);
      cameraStartTime = GetBoostStartTime(DataManager.PP_CAMERA_START_TIME);
      DataManager.boost2000Power = PlayerPrefs.GetFloat(DataManager.PP_BOOST_2000_POWER, 0);
      DataManager.boost400Power = PlayerPrefs.GetFloat(DataManager.PP_BOOST_400_POWER, 0);
      DataManager.cameraPower = PlayerPrefs.GetFloat(DataManager.PP_CAMERA_POWER, 0);
      DataManager.AllCapitalInGame = DataManager.GetAllCapitalInGame();
      DataManager.MaxIncomeSpeed = DataManager.GetIncomeSpeed();
   }

   /// <summary>
   /// Stored as a decimal string; Convert.ToUInt64 throws on a string that is not a non-negative
   /// integer.
   /// </summary>
   public static ulong GetAllCapitalInGame() {
      return System.Convert.ToUInt64(PlayerPrefs.GetString(DataManager.PP_ALL_CAPITAL_IN_GAME, "0"));
   }

   public static void SetAllCapitalInGame() {
      PlayerPrefs.SetString(DataManager.PP_ALL_CAPITAL_IN_GAME, DataManager.AllCapitalInGame.ToString());
   }

   /// <summary>
   /// Acts only when income beats the cached maximum, then re-reads the stored value. If that is
   /// also lower, both copies take income; otherwise the cache adopts the stored value, which is at
   /// least income. E.g. cache 100, stored 100, income 150: both become 150.
   /// </summary>
   public static void SetIncomeSpeed(double income) {
      if(DataManager.MaxIncomeSpeed < income) {
         if(DataManager.GetIncomeSpeed() < income) {
            DataManager.MaxIncomeSpeed = income;
            PlayerPrefs.SetString(DataManager.PP_MAX_INCOME_SPEED, DataManager.MaxIncomeSpeed.ToString());
         } else {
            DataManager.MaxIncomeSpeed = DataManager.GetIncomeSpeed();
         }
      }
   }

   public static double GetIncomeSpeed() {
      return System.Convert.ToDouble(PlayerPrefs.GetString(DataManager.PP_MAX_INCOME_SPEED, "0"));
   }

   // 現在の資産を0に。
   public static void ClearAllLevelAndCapital() {
      // Resets capital and every item level from index 0 up to NORMAL_ITEM_SUM.
      DataManager.SetCapital(0U);
      for(int i = 0; i < ItemManager.NORMAL_ITEM_SUM; i++) {
         DataManager.ClearItemLevel(i);
      }
   }
   /// <summary>
   /// Same reset, but only item indexes 0 to 11; items at higher indexes keep their levels.
   /// </summary>
   public static void ClearItemsLevelAndCapitalWithoutPlanetPt() {
      DataManager.SetCapital(0U);
      for(int i = 0; i < 12; i++) {
         DataManager.ClearItemLevel(i);
      }
   }

   /// <summary>
   /// Persistent capital, kept under its own key and separate from AllCapitalInGame.
   /// </summary>
   public static ulong GetCapital() {
      return System.Convert.ToUInt64(PlayerPrefs.GetString(DataManager.PP_TOTAL_CAPITAL, "0"));
   }

   public static void SetCapital(ulong capital) {
      PlayerPrefs.SetString(DataManager.PP_TOTAL_CAPITAL, capital.ToString());
   }
   public static ulong GetTapCount() {
      return System.Convert.ToUInt64(PlayerPrefs.GetString(DataManager.PP_TOTAL_TAP, "0"));
   }

   public static void SetTapCount(ulong count) {
      PlayerPrefs.SetString(DataManager.PP_TOTAL_TAP, count.ToString());
   }

   /// <summary>
   /// Stored amount held while away; ClearSleepingCapital resets it to 0.
   /// </summary>
   public static ulong GetSleepingCapital() {
      return System.Convert.ToUInt64(PlayerPrefs.GetString(DataManager.PP_SLEEPING_CAPITAL, "0"));
   }

   public static void SetSleepingCapital(ulong capital) {
      PlayerPrefs.SetString(DataManager.PP_SLEEPING_CAPITAL, capital.ToString());
   }

   public static void ClearSleepingCapital() {
      SetSleepingCapital(0U);
   }

   /// <summary>
   /// Sums the income of every level bought for each item, skipping items 0 and 12 so they add
   /// nothing here. An item at level 3 adds its income at levels 0, 1 and 2. Levels are read
   /// straight from the same key GetNormalItemLevel uses.
   /// </summary>
   public static double GetIncome() {
      double income = 0;
      for(int itemNo = 0; itemNo < ItemManager.NORMAL_ITEM_SUM; itemNo++) {
         if(itemNo == 0 || itemNo == 12) {
            continue;
         }
         int level = PlayerPrefs.GetInt(DataManager.PP_NORMAL_ITEM_LEVEL + itemNo, 0);
         for(int itemLv = 0; itemLv < level; itemLv++) {
            income += DataManager.GetItemIncomeByLevel(itemNo, itemLv);
         }
      }
      return income;
   }

   /// <summary>
   /// Tap reward from item 0's level L and the IncremeterManager singleton's income: 1 + 0.01 × L ×
   /// income + L, truncated to ulong. E.g. L = 10 and income 500 give 1 + 50 + 10 = 61. The
   /// singleton must exist when this is called.
   /// </summary>
   public static ulong GetTapIncomeByLevel() {
      int tapItemLevel = DataManager.GetNormalItemLevel(0);
      return (ulong)(
          1d + 0.01 * tapItemLevel * SingletonMonoBehaviour<IncremeterManager>.Instance.income + tapItemLevel
      ); 
   }

   /// <summary>
   /// True once item 11 reaches ItemManager.NEED_COUNTRY_LEVEL_BUYING_WORLD.
   /// </summary>
   public static bool CheckIsBuyWorld() {
      if(DataManager.GetNormalItemLevel(11) >= ItemManager.NEED_COUNTRY_LEVEL_BUYING_WORLD) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Compounds the item's base value by (1 + ITEM_VALUE_RATIO_BY_LV) once per level: a base of 2
   /// with a ratio of 0.1 gives 2 × 1.1 × 1.1 = 2.42 at level 2. Level 0 returns the base
   /// unchanged.
   /// </summary>
   public static double GetItemIncomeByLevel(int itemNo, int itemLv) {
      double income = ItemManager.NORMAL_ITEM_DEFAULT_VALUE[itemNo];
      for(int lv = 0; lv < itemLv; lv++) {
         income *= 1 + ItemManager.ITEM_VALUE_RATIO_BY_LV;
      }
      return income;
   }

   /// <summary>
   /// Read, add one, write; returns the new level, so the first purchase returns 1.
   /// </summary>
   public static int UpdataNormalItemLevel(int itemNo) {
      int itemLevel = PlayerPrefs.GetInt(DataManager.PP_NORMAL_ITEM_LEVEL + itemNo, 0) + 1;
      PlayerPrefs.SetInt(DataManager.PP_NORMAL_ITEM_LEVEL + itemNo, itemLevel);
      return itemLevel;
   }

   public static void ClearItemLevel(int itemNo) {
      PlayerPrefs.SetInt(DataManager.PP_NORMAL_ITEM_LEVEL + itemNo, 0);
   }

   /// <summary>
   /// Same compounding as GetItemIncomeByLevel, using the cost table and ITEM_COST_RATIO_BY_LV;
   /// GetUsedCapitalInGame sums it over levels 0 to level − 1 as the amount paid.
   /// </summary>
   public static double GetItemCostByLevel(int itemNo, int itemLv) {
      double cost = ItemManager.NORMAL_ITEM_DEFAULT_COST[itemNo];
      for(int lv = 0; lv < itemLv; lv++) {
         cost *= 1 + ItemManager.ITEM_COST_RATIO_BY_LV;
      }
      return cost;
   }


   /// <summary>
   /// Totals what was paid for all levels, item by item in index order. The loop stops at the first
   /// item whose level is 0, so levels on any item after it are not counted. The double sum is
   /// truncated to ulong.
   /// </summary>
   public static ulong GetUsedCapitalInGame() {
      double used = 0;
      for(int i = 0; i < ItemManager.NORMAL_ITEM_SUM; i++) {
         int lvCount = DataManager.GetNormalItemLevel(i);
         if(lvCount == 0) {
            break; // レベルが0ならループから抜ける。
         }
         for(int j = 0; j < lvCount; j++) {
            used += DataManager.GetItemCostByLevel(i, j);
         }
      }
      return (ulong)used;
   }

   /// <summary>
   /// Index of the first item still at level 0, or NORMAL_ITEM_SUM when every item has at least one
   /// level.
   /// </summary>
   public static int GetUnlockItemNomber() {
      for(int i = 0; i < ItemManager.NORMAL_ITEM_SUM; i++) {
         if(DataManager.GetNormalItemLevel(i) == 0) {
            return i;
         }
      }
      return ItemManager.NORMAL_ITEM_SUM;
   }

   public static int GetNormalItemLevel(int itemNo) {
      return PlayerPrefs.GetInt(DataManager.PP_NORMAL_ITEM_LEVEL + itemNo, 0);
   }

   public static int GetBuyWorldCount() {
      return PlayerPrefs.GetInt(DataManager.PP_BUY_WORLD_COUNT, 0);
   }

   /// <summary>
   /// Returns the count after adding one.
   /// </summary>
   public static int UpdataBuyWorldCount() {
      int itemLevel = DataManager.GetBuyWorldCount() + 1;
      PlayerPrefs.SetInt(DataManager.PP_BUY_WORLD_COUNT, itemLevel);
      return itemLevel;
   }

   public static bool CheckIsAgree() {
      // A missing key reads as 0, so this stays false until Agree runs.
      return DataManager.IntToBool(PlayerPrefs.GetInt(DataManager.PP_IS_AGREE, 0));
   }

   public static void Agree() {
      PlayerPrefs.SetInt(DataManager.PP_IS_AGREE, 1);
   }
   
   public static bool CheckIsPurchaseItemInRestore()
   {
      return DataManager.IntToBool(PlayerPrefs.GetInt(DataManager.PP_IS_PURCHASE_ITEM, 0));
   }

   //pt消費して購入、最初にもらえる。
   public static void BuyStarterSet() {
      // Runs BuyCamera then Buy400Boost, so two random draws and two gacha pop-ups follow in that
      // order.
      DataManager.BuyCamera();
      DataManager.Buy400Boost();
   }

   //カメラ起動
   public static void BuyCamera() {
      // Stores now in ticks, then reads it back so the static field equals the stored value.
      PlayerPrefs.SetString(DataManager.PP_CAMERA_START_TIME, System.DateTime.Now.Ticks.ToString());
      cameraStartTime = GetBoostStartTime(DataManager.PP_CAMERA_START_TIME);
      AchieveManager.ReportAchivement(AchivementIndex.monitoring, 1f);

      // Random.Range with int bounds excludes the upper bound, so every index of CAMERA_AFFECT can
      // be drawn; the array must not be empty.
      float itemAffect = ItemManager.CAMERA_AFFECT[UnityEngine.Random.Range(0, ItemManager.CAMERA_AFFECT.Length)];
      DataManager.cameraPower = itemAffect;
      PlayerPrefs.SetFloat(DataManager.PP_CAMERA_POWER, itemAffect);
      SingletonMonoBehaviour<PopUpManager>.Instance.PopGachaPopUp(SPECIAL_ITEM_INDEX.CAMERA, itemAffect);

      // The purchase count goes up by one on each call.
      int cameraCount = GetBuyCameraCount() + 1;
      PlayerPrefs.SetInt(DataManager.PP_CAMERA_COUNT, cameraCount);
   }

   /// <summary>
   /// An empty string makes GetBoostStartTime return 0. cameraPower is left as it is, so whether it
   /// applies is decided by IsActiveCamera.
   /// </summary>
   public static void ClearCamera() {
      PlayerPrefs.SetString(DataManager.PP_CAMERA_START_TIME, string.Empty);
      cameraStartTime = 0;
   }
   //ふるさと納税代理
   public static void BuyKSK() {
      // Clears the bankrupt flag first; the bankrupt count is kept.
      ClearBankrupt();
      PlayerPrefs.SetInt(DataManager.PP_IS_KSK, 1);
      AchieveManager.ReportAchivement(AchivementIndex.madeinheven, 1f);
      SingletonMonoBehaviour<PopUpManager>.Instance.PopSaveBankruptPopUp();
   }
   public static bool IsKsk() {
      return DataManager.IntToBool(PlayerPrefs.GetInt(DataManager.PP_IS_KSK, 0));
   }

   //ふるさと納税代理
   //400%増し
   public static float Get400BoostPower() {
      // Adds 1 to the drawn power: a stored 4 gives a multiplier of 5. Before any purchase, or
      // before Init, the power is 0 and this returns 1.
      return 1 + DataManager.boost400Power;
   }

   //2000%増
   public static float Get2000BoostPower() {
      return 1 + DataManager.boost2000Power;
   }

   //カメラ使用時
   public static float GetSleepingWithCameraPower() {
      // Raw drawn value, not offset by 1 as the boost multipliers are.
      return DataManager.cameraPower;
   }
   
   //カメラ未使用時
   public static float GetSleepingPower() {
      return DataManager.SLEEPING_CAPITAL_RATIO;
   }

   /// <summary>
   /// Rounds up: 0.25 gives "25%", 0.251 gives "26%".
   /// </summary>
   public static string GetPowerPercentage(float ratio) {
      return Mathf.CeilToInt(ratio * 100f).ToString() + "%";
   }

   public static float GetAdBoostPower() {
      return DataManager.BOOST_AD_POWER;
   }

   /// <summary>
   /// An empty or missing key gives 0, the value meaning not started. Any other string goes to
   /// Convert.ToInt64, which throws if it is not a number.
   /// </summary>
   public static long GetBoostStartTime(string Key) {
      string time = PlayerPrefs.GetString(Key, string.Empty);
      if(time == string.Empty) {
         return 0;
      }
      return System.Convert.ToInt64(time);
   }
   //2000%増
   public static void Clear2000Boost() {
      // Only the start time is cleared; the drawn power stays stored and cached.
      PlayerPrefs.SetString(DataManager.PP_BOOST_2000_START_TIME, string.Empty);
      DataManager.boost2000StartTime = 0;
   }

   //400%増
   public static void Clear400Boost() {
      PlayerPrefs.SetString(DataManager.PP_BOOST_400_START_TIME, string.Empty);
      DataManager.boost400StartTime = 0;
   }

   // 広告ブースト
   public static void ClearAdBoost() {
      PlayerPrefs.SetString(DataManager.PP_BOOST_AD_START_TIME, string.Empty);
      DataManager.boostAdStartTime = 0;
   }

   public static bool IsActive2000Boost() {
      return DataManager.IsActiveBoost(DataManager.boost2000StartTime, DataManager.BOOST2000_DURATION);
   }

   // アイテム10%OFFが発動中ならtrue
   public static bool IsActiveItemOfferTime() {
      // The offer counts as inactive while a 400 boost or the camera runs, even inside its own
      // 48-hour window.
      if (IsActive400Boost() || IsActiveCamera()) {
         return false;
      }
      return DataManager.IsActiveBoost(DataManager.itemOfferStartTime, DataManager.ITEM_OFFER_DURATION);
   }

   // アイテム10%OFFが使えるのはクールタイムを過ぎたらtrue
   public static bool IsEndItemOfferCoolTime() {
      // 0 means the offer never started, so it is available at once.
      if (DataManager.itemOfferStartTime == 0) {
         return true;
      }
      double pastSeconds = DataManager.GetPastSeconds(DataManager.itemOfferStartTime);
      if (pastSeconds > DataManager.ITEM_OFFER_COOL_TIME + DataManager.ITEM_OFFER_DURATION) {
         return true;
      }
      return false;
   }

   public static bool IsActive400Boost() {
      return DataManager.IsActiveBoost(DataManager.boost400StartTime, DataManager.BOOST400_DURATION);
   }

   public static bool IsActiveAdBoost() {
      return DataManager.IsActiveBoost(DataManager.boostAdStartTime, DataManager.BOOST_AD_DURATION);
   }

   /// <summary>
   /// True for 180 seconds after the ad boost starts; since the boost is active for 30, this stays
   /// true 150 seconds after it ends.
   /// </summary>
   public static bool IsIdlingAdBoost() {
      return DataManager.IsActiveBoost(DataManager.boostAdStartTime, DataManager.BOOST_AD_IDLE_TIME);
   }

   public static bool IsActiveCamera() {
      return DataManager.IsActiveBoost(DataManager.cameraStartTime, DataManager.CAMERA_DURATION);
   }

   /// <summary>
   /// Measures from SetAppIntoSleepTime; with no stored time the elapsed value is 0 and the result
   /// is false.
   /// </summary>
   public static bool CalculateBankrupt() {
      double pastSeconds = DataManager.GetPastSecondsFromSleep();
      if (pastSeconds > DataManager.BANKRUPT_DURATION) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Active only while 0 &lt; elapsed ≤ duration, both in seconds. A start of 0 gives elapsed 0
   /// and so inactive.
   /// </summary>
   private static bool IsActiveBoost(long time, long duration) {
      double pastSeconds = DataManager.GetPastSeconds(time);
      if (pastSeconds == 0 || pastSeconds > duration) {
         return false;
      }
      return true;
   }

   /// <summary>
   /// Remaining whole hours, by long division of (duration − elapsed seconds) by 3600. E.g. 10000 s
   /// into 172800: 162800 / 3600 = 45. With start 0, elapsed is 0 and the full duration shows, 48
   /// for the offer. After the end the remainder is negative; division truncates toward zero, so up
   /// to 3599 s over still gives "0", later a negative number.
   /// </summary>
   public static string GetRestActivatedTime(long time, long duration) {
      long t = (long) DataManager.GetPastSeconds(time);
      long remainTime = duration - t;
      return Mathf.FloorToInt(remainTime / 3600).ToString();
   }

   // ゲーム起動後の復帰(D:時)
   public static string GetItemOfferTimeString() {
      return DataManager.GetRestActivatedTime(DataManager.itemOfferStartTime, DataManager.ITEM_OFFER_DURATION);
   }

   public static string Get2000BoostTimeString() {
      return DataManager.GetRestActivatedTime(DataManager.boost2000StartTime, DataManager.BOOST2000_DURATION);
   }

   public static string Get400BoostTimeString() {
      return DataManager.GetRestActivatedTime(DataManager.boost400StartTime, DataManager.BOOST400_DURATION);
   }

   public static string GetCameraTimeString() {
      return DataManager.GetRestActivatedTime(DataManager.cameraStartTime, DataManager.CAMERA_DURATION);
   }

   public static double Get2000BoostActivedTimeFromSleep() {
      return DataManager.GetBoostActivedTimeFromSleep(DataManager.PP_BOOST_2000_START_TIME, DataManager.BOOST2000_DURATION);
   }

   public static double Get400BoostActivedTimeFromSleep() {
      return DataManager.GetBoostActivedTimeFromSleep(DataManager.PP_BOOST_400_START_TIME, DataManager.BOOST400_DURATION);
   }

   public static double GetCameraActivedTimeFromSleep() {
      return DataManager.GetBoostActivedTimeFromSleep(DataManager.PP_CAMERA_START_TIME, DataManager.CAMERA_DURATION);
   }

   /// <summary>
   /// Seconds the boost still had to run when the app went to sleep: end tick (start + duration ×
   /// 10^7) minus sleep tick, divided by 10^7. A 24-hour boost started 20 hours before sleep gives
   /// 14400; one already over gives a negative value. Needs a stored sleep time, since
   /// Convert.ToInt64 throws on the empty string ClearAppIntoSleepTime leaves.
   /// </summary>
   private static double GetBoostActivedTimeFromSleep(string Key, long duration) {
      long boostEndTime = DataManager.GetBoostStartTime(Key) + duration * DataManager.TICKS_PER_SECOND;
      Debug.Log("end:" + boostEndTime + " sleep:" + DataManager.GetAppIntoSleepTimeLong());
      return (double) (boostEndTime - DataManager.GetAppIntoSleepTimeLong()) / DataManager.TICKS_PER_SECOND;
   }

   // アイテム10%OFF
   public static void StartItemOffer() {
      // Starts the offer with no random draw or pop-up; the cool time is also measured from this
      // tick.
      PlayerPrefs.SetString(DataManager.PP_ITEM_OFFER_START_TIME, System.DateTime.Now.Ticks.ToString());
      DataManager.itemOfferStartTime = DataManager.GetBoostStartTime(DataManager.PP_ITEM_OFFER_START_TIME);
   }

   //2000%増
   public static void Buy2000Boost() {
      PlayerPrefs.SetString(DataManager.PP_BOOST_2000_START_TIME, System.DateTime.Now.Ticks.ToString());
      DataManager.boost2000StartTime = GetBoostStartTime(DataManager.PP_BOOST_2000_START_TIME);
      AchieveManager.ReportAchivement(AchivementIndex.tvcm, 1f);

      float itemAffect = ItemManager.BOOST_2000_AFFECT[UnityEngine.Random.Range(0, ItemManager.BOOST_2000_AFFECT.Length)];
      DataManager.boost2000Power = itemAffect;
      PlayerPrefs.SetFloat(DataManager.PP_BOOST_2000_POWER, itemAffect);
      SingletonMonoBehaviour<PopUpManager>.Instance.PopGachaPopUp(SPECIAL_ITEM_INDEX.BOOST_2000, itemAffect);

      int boost2000Count = GetBuy2000BoostCount() + 1;
      // tvcm_three is reported on every purchase from the third onward, not only once.
      if(boost2000Count >= 3) {
         AchieveManager.ReportAchivement(AchivementIndex.tvcm_three, 1f);
      }
      PlayerPrefs.SetInt(DataManager.PP_BOOST_2000_COUNT, boost2000Count);
   }

   //400%増
   public static void Buy400Boost() {
      PlayerPrefs.SetString(DataManager.PP_BOOST_400_START_TIME, System.DateTime.Now.Ticks.ToString());
      DataManager.boost400StartTime = GetBoostStartTime(DataManager.PP_BOOST_400_START_TIME);

      float itemAffect = ItemManager.BOOST_400_AFFECT[UnityEngine.Random.Range(0, ItemManager.BOOST_400_AFFECT.Length)];
      DataManager.boost400Power = itemAffect;
      PlayerPrefs.SetFloat(DataManager.PP_BOOST_400_POWER, itemAffect);
      SingletonMonoBehaviour<PopUpManager>.Instance.PopGachaPopUp(SPECIAL_ITEM_INDEX.BOOST_400, itemAffect);
      AchieveManager.ReportAchivement(AchivementIndex.magazinead, 1f);

      int boost400Count = GetBuy400BoostCount() + 1;
      if(boost400Count >= 3) {
         AchieveManager.ReportAchivement(AchivementIndex.magazinead_three, 1f);
      }
      PlayerPrefs.SetInt(DataManager.PP_BOOST_400_COUNT, boost400Count);
   }

   /// <summary>
   /// Marks that an ad was watched; the flag persists across restarts until StartAdBoost clears it.
   /// </summary>
   public static void ReadyAdBoost() {
      PlayerPrefs.SetInt(DataManager.PP_WATCHED_AD, 1);
   }

   public static bool CheckReadyAdBoost() {
      return DataManager.IntToBool(PlayerPrefs.GetInt(DataManager.PP_WATCHED_AD, 0));
   }

   /// <summary>
   /// Clears the watched flag first, so the next boost needs another ReadyAdBoost, then records the
   /// start tick and the count.
   /// </summary>
   public static void StartAdBoost() {
      PlayerPrefs.SetInt(DataManager.PP_WATCHED_AD, 0);
      PlayerPrefs.SetString(DataManager.PP_BOOST_AD_START_TIME, System.DateTime.Now.Ticks.ToString());
      DataManager.boostAdStartTime = GetBoostStartTime(DataManager.PP_BOOST_AD_START_TIME);
      AchieveManager.ReportAchivement(AchivementIndex.watch_movie, 1f);

      int adCount = GetAdBoostCount() + 1;
      PlayerPrefs.SetInt(DataManager.PP_BOOST_AD_COUNT, adCount);
   }

   public static int GetBuyCameraCount() {
      return PlayerPrefs.GetInt(DataManager.PP_CAMERA_COUNT, 0);
   }

   public static int GetBuy2000BoostCount() {
      return PlayerPrefs.GetInt(DataManager.PP_BOOST_2000_COUNT, 0);
   }

   public static int GetBuy400BoostCount() {
      return PlayerPrefs.GetInt(DataManager.PP_BOOST_400_COUNT, 0);
   }

   public static int GetAdBoostCount() {
      return PlayerPrefs.GetInt(DataManager.PP_BOOST_AD_COUNT, 0);
   }

   /// <summary>
   /// Sets the static and the stored flag together; Init restores the static from the stored flag.
   /// </summary>
   public static void PuchaseItem()
   {
      Debug.Log("buy item!!!!!");
      DataManager.IsPurchaseItem = true;
      PlayerPrefs.SetInt(DataManager.PP_IS_PURCHASE_ITEM, 1);
   }

   /// <summary>
   /// Timestamp that GetPastSecondsFromSleep, CalculateBankrupt and the ActivedTimeFromSleep
   /// methods all measure from.
   /// </summary>
   public static void SetAppIntoSleepTime() {
      PlayerPrefs.SetString(DataManager.PP_APP_INTO_SLEEP_TIME, System.DateTime.Now.Ticks.ToString());
   }

   public static void ClearAppIntoSleepTime() {
      PlayerPrefs.SetString(DataManager.PP_APP_INTO_SLEEP_TIME, string.Empty);
   }

   public static string GetAppIntoSleepTime() {
      return PlayerPrefs.GetString(DataManager.PP_APP_INTO_SLEEP_TIME, string.Empty);
   }

   private static long GetAppIntoSleepTimeLong() {
      return System.Convert.ToInt64(GetAppIntoSleepTime());
   }

   public static double GetPastSecondsFromSleep() {
      return GetPastSeconds(DataManager.PP_APP_INTO_SLEEP_TIME);
   }

   // 離席時間
   private static double GetPastSeconds(string Key) {
      // An empty or missing key gives 0; otherwise the stored ticks are parsed and passed to the
      // long overload.
      string time = PlayerPrefs.GetString(Key, string.Empty);
      if(time == string.Empty) {
         return 0;
      }
      long startTime = System.Convert.ToInt64(time);
      return DataManager.GetPastSeconds(startTime);
   }

   // 今の時間 - key　差を出す。
   private static double GetPastSeconds(long time) {
      // 0 stands for not started and returns 0 instead of the time elapsed since tick zero.
      if(time == 0) {
         return 0;
      }
      long now = System.DateTime.Now.Ticks;
      // The difference is made a double before dividing so fractions survive: 15,000,000 ticks
      // give 1.5 seconds.
      double ticks = now - time;
      return ticks / DataManager.TICKS_PER_SECOND;
   }

   public static string GetTimeOfTicketSupply()
   {
      return "あとすこし";
   }

   /// <summary>
   /// The local flag is stored directly under the achievement ID, the server flag under ID +
   /// "_GameCenter", so the two are tracked apart.
   /// </summary>
   public static bool GetIsAcievementLocal(string ID) {
      return DataManager.IntToBool(PlayerPrefs.GetInt(ID, 0));
   }

   public static void RegistAchivementLocal(string ID) {
      Debug.Log("achieve:" + ID); 
      PlayerPrefs.SetInt(ID, 1);
   }

   public static bool GetIsAchievementRegistedServer(string ID) {
      return IntToBool(PlayerPrefs.GetInt(ID + "_GameCenter", 0));
   }

   public static void RegistAchivementServer(string ID) {
      PlayerPrefs.SetInt(ID + "_GameCenter", 1);
   }

   public static int GetBankruptCount() {
      return PlayerPrefs.GetInt(DataManager.PP_BANKRUPT_COUNT, 0);
   }
   /// <summary>
   /// Increments the count and sets the flag; ClearBankrupt resets only the flag.
   /// </summary>
   public static void Bankrupt() {
      PlayerPrefs.SetInt(DataManager.PP_BANKRUPT_COUNT, DataManager.GetBankruptCount() + 1);
      PlayerPrefs.SetInt(DataManager.PP_IS_BANKRUPT, 1);
   }

   public static void ClearBankrupt() {
      PlayerPrefs.SetInt(DataManager.PP_IS_BANKRUPT, 0);
   }

   public static bool IsBankrupt() {
      return DataManager.IntToBool(PlayerPrefs.GetInt(DataManager.PP_IS_BANKRUPT, 0));
   }

   public static void SaveData() {
      // Unity holds PlayerPrefs writes in memory until Save or a normal quit; this writes them to
      // storage.
      PlayerPrefs.Save();
   }

   private const string PP_BGM_ENABLED = "bgmEnabled";
   private const string PP_SE_ENABLED = "seEnabled";
   public static bool LoadBgmEnabled() {
      // Defaults to 1, so sound counts as on until a setting is saved.
      return DataManager.IntToBool(PlayerPrefs.GetInt(DataManager.PP_BGM_ENABLED, 1));
   }

   public static bool LoadSeEnabled() {
      return DataManager.IntToBool(PlayerPrefs.GetInt(DataManager.PP_SE_ENABLED, 1));
   }

   public static void SetBgmEnabled(bool bo) {
      PlayerPrefs.SetInt(DataManager.PP_BGM_ENABLED, DataManager.BoolToInt(bo));
   }

   public static void SetSeEnabled(bool bo) {
      PlayerPrefs.SetInt(DataManager.PP_SE_ENABLED, DataManager.BoolToInt(bo));
   }

   private const string PP_NOTIFICATION_ENABLED = "notificationEnabled";
   public static bool LoadNotificationEnabled() {
      return DataManager.IntToBool(PlayerPrefs.GetInt(DataManager.PP_NOTIFICATION_ENABLED, 1));
   }

   public static void SetNotificationEnabled(bool bo) {
      PlayerPrefs.SetInt(DataManager.PP_NOTIFICATION_ENABLED, DataManager.BoolToInt(bo));
   }

   public static int BoolToInt(bool bo) {
      return bo ? 1 : 0;
   }

   public static bool IntToBool(int i) {
      // Any nonzero value reads as true, not only 1.
      return i == 0 ? false : true;
   }
}
