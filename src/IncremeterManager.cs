/*
 * Keeps the player's capital, tap count and base income per second in memory, pays income every
 * frame in Update and on each tap, and writes to DataManager at set points. Pausing saves capital
 * and tap count, records the sleep time and schedules reminders. Resuming cancels the reminders,
 * checks achievements and runs CountSleepingCapital, which pays the absence into DataManager's
 * stored sleeping capital, not into capital. CheckSleepingCapital then offers that stored amount
 * through PopUpManager, and AddSleepingCapital moves it into capital.
 */
using UnityEngine;
using System.Collections.Generic;

public class IncremeterManager : SingletonMonoBehaviour<IncremeterManager>
{

    //データマネージャーにセーブしたり、金額の増加を担う
    public ulong tapCount;
    /// <summary>
    /// Spendable capital in whole units; taps, Update, IncrementCapital and AddSleepingCapital each
    /// also add the same amount to DataManager.AllCapitalInGame.
    /// </summary>
    public ulong capital;
    /// <summary>
    /// Base units per second before boosts, copied from DataManager by UpdataIncome; while it is
    /// zero Update pays nothing and gathers no time.
    /// </summary>
    public double income;
    public double tempPastSeconds;
    public bool isCountedSleepingCapita = false; 

    /// <summary>
    /// Seconds of play not yet paid out by Update, so fractions carry over between frames.
    /// </summary>
    float timeElapsed;

    /// <summary>
    /// realtimeSinceStartup of each tap in the past second; Update prunes it, and its count stands
    /// for taps per second in GetIncomeSepCumma.
    /// </summary>
    List<float> tapTimeStamps = new List<float>();

    void Start()
    {
        timeElapsed = 0;
    }

    void Awake()
    {
        if (!CheckInstance())
        {
            return;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            //into sleep Mode
            isCountedSleepingCapita = false;

            // Expired boosts and the camera are cleared before the sleep time is recorded, because
            // CountSleepingCapital reads a nonzero start time on an inactive boost or camera as
            // one that ended during the absence.
            if (!DataManager.IsActive2000Boost())
            {
                DataManager.Clear2000Boost();
            }

            if (!DataManager.IsActive400Boost())
            {
                DataManager.Clear400Boost();
            }

            if (!DataManager.IsActiveCamera())
            {
                DataManager.ClearCamera();
            }

            DataManager.SetCapital(capital);
            DataManager.SetTapCount(tapCount);
            DataManager.SetAppIntoSleepTime();
            DataManager.SetAllCapitalInGame();
            DataManager.SaveData();
            NotificationManager.SetNotificationAtSleep();

            Debug.Log("into Sleep Time:" + DataManager.GetAppIntoSleepTime());

        } else
        {
            //wake up from sleep Mode
            NotificationManager.cancelAllNotification();

            OpenGame();
        }
    }

    void OpenGame(){
        AchieveManager.CheckCapitalAchievement();
        AchieveManager.CheckTapCountAchievement();
        CountSleepingCapital();
    }

    /// <summary>
    /// Turns the seconds since the recorded sleep time into income and adds it to the stored
    /// sleeping capital; capital stays as it is until AddSleepingCapital. Every path clears the
    /// sleep time, saves and sets isCountedSleepingCapita to true.
    /// </summary>
    public void CountSleepingCapital(){
        isCountedSleepingCapita = false;
        double pastSeconds = DataManager.GetPastSecondsFromSleep();
        tempPastSeconds = pastSeconds;

        if (pastSeconds < 1)
        {
            DataManager.ClearAppIntoSleepTime();
            DataManager.SaveData();
            isCountedSleepingCapita = true;
            return;
        }

        // Bankruptcy is tested before any payout, so a bankrupt absence stores nothing.
        if (DataManager.CalculateBankrupt())
        {
            Debug.Log("bankrupt");
            DataManager.Bankrupt();
            DataManager.ClearAppIntoSleepTime();
            DataManager.SaveData();
            isCountedSleepingCapita = true;
            return;
        }

        // cameraRate is the share of the absence covered by the camera and noCameraRate the rest,
        // so the two add up to 1. Example: 3600 seconds away with the camera on for 900 gives 0.25
        // and 0.75.
        double noCameraRate = 1.0;
        double cameraRate = 0;

        if (DataManager.IsActiveCamera())
        {
            cameraRate = 1.0;
        } else if(DataManager.cameraStartTime != 0)
        {
            cameraRate = DataManager.GetCameraActivedTimeFromSleep() / pastSeconds;
        }

        noCameraRate = noCameraRate - cameraRate;

        // Starts from zero; sleeping capital already stored from earlier absences that were never
        // collected is added after this absence's payout is weighted.
        ulong tempIncome = 0;

        // The time is split only when a boost ended during the absence; otherwise the whole
        // absence is paid at the boosts active now, through the one-argument overload.
        if ((DataManager.boost2000StartTime != 0 && !DataManager.IsActive2000Boost()) || (DataManager.boost400StartTime != 0 && !DataManager.IsActive400Boost()))
        {
            Debug.Log("boost end in sleep");

            double time400 = 0;
            double time2000 = 0;

            if (DataManager.boost2000StartTime == 0){
                time2000 = 0;
            }
            else if (DataManager.IsActive2000Boost())
            {
                time2000 = pastSeconds;
            }else {
                time2000 = DataManager.Get2000BoostActivedTimeFromSleep();
            }

            if (DataManager.boost400StartTime == 0)
            {
                time400 = 0;
            }
            else if (DataManager.IsActive400Boost())
            {
                time400 = pastSeconds;
            }
            else
            {
                time400 = DataManager.Get400BoostActivedTimeFromSleep();
            }

            Debug.Log("past:" + pastSeconds + " / 2000boost:" + time2000 + " / 400boost:" + time400);


            // The span both boosts covered is paid first with both factors, then taken off the
            // longer boost and off pastSeconds. Example: 100 seconds away, 2000 boost still on
            // (100) and 400 boost ended after 30: 30 seconds are paid with both, leaving time2000
            // 70, time400 0 and pastSeconds 70.
            if (time2000 >= 1 && time400 >= 1)
            {
                if (time2000 > time400)
                {
                    tempIncome += GetIncomeByPastSeconds(time400, true, true);
                    time2000 -= time400;
                    pastSeconds -= time400;
                    Debug.Log("sec400 & 2000 tempIncome:" + tempIncome);
                    time400 = 0;

                } else
                {
                    tempIncome += GetIncomeByPastSeconds(time2000, true, true);
                    time400 -= time2000;
                    pastSeconds -= time2000;
                    Debug.Log("sec2000 & 400 tempIncome:" + tempIncome);
                    time2000 = 0;
                }
            }

            // Whatever time a single boost still covers is paid with that boost alone; continuing
            // the example, 70 seconds at the 2000 factor leave pastSeconds at 0, so the unboosted
            // step below is skipped.
            if (pastSeconds >= 1)
            {
                if (time2000 > time400)
                {
                    tempIncome += GetIncomeByPastSeconds(time2000, true, false);
                    pastSeconds -= time2000;
                    Debug.Log("sec2000 tempIncome:" + tempIncome);
                }
                else
                {
                    tempIncome += GetIncomeByPastSeconds(time400, false, true);
                    pastSeconds -= time400;
                    Debug.Log("sec400 tempIncome:" + tempIncome);
                }
            }

            if (pastSeconds >= 1){
                tempIncome += GetIncomeByPastSeconds(pastSeconds, false, false);
            }

            Debug.Log("total tempIncome:" + tempIncome);
           
        } else
        {
            Debug.Log("no special boost or boost is active");
            tempIncome += GetIncomeByPastSeconds(pastSeconds);
        }

        // This absence's payout is weighted by the camera split and truncated to ulong; earlier
        // stored capital, weighted when it was counted, is added as it is.
        tempIncome = DataManager.GetSleepingCapital() + (ulong)(tempIncome * noCameraRate * DataManager.GetSleepingPower()
                    + tempIncome * cameraRate * DataManager.GetSleepingWithCameraPower());

        Debug.Log("TempIncome:" + tempIncome + "/ no " + noCameraRate + ":with " + cameraRate);

        //need clear date from sleep
        DataManager.ClearAppIntoSleepTime();

        //accumulate tempIncome
        DataManager.SetSleepingCapital(tempIncome);
        DataManager.SaveData();



        isCountedSleepingCapita = true;


    }
        
    void Update()
    {
        for (int i = 0; i < tapTimeStamps.Count; i++){
            if( (Time.realtimeSinceStartup - tapTimeStamps[i]) >= 1.0f){
                tapTimeStamps.RemoveAt(i);
                // i steps back because RemoveAt moves the next timestamp into slot i.
                i--;
            }
        }


        if (income == 0)
        {
            return;
        }

        timeElapsed += Time.deltaTime;

        // The threshold uses unboosted income, while the payout applies the active boosts.
        // Example: income 0.5 and no boost reach 1 after 2 seconds, pay (ulong)(0.5 × 2) = 1 unit,
        // and 1 / 0.5 = 2 seconds are then taken off, leaving 0.
        if(income * timeElapsed >= 1){
            ulong tempIncome = GetIncomeByPastSeconds(timeElapsed);
            capital += tempIncome;
            DataManager.AllCapitalInGame += tempIncome;
            // Only the time that the whole units paid for is used up; the fraction left over is
            // paid in a later frame.
            timeElapsed -= (float)(tempIncome / (income * (DataManager.IsActive2000Boost() ? DataManager.Get2000BoostPower() : 1) *
                                                 (DataManager.IsActive400Boost() ? DataManager.Get400BoostPower() : 1)));
        }

    }

    private ulong GetIncomeByPastSeconds(double pastSeconds)
    {
        return GetIncomeByPastSeconds(pastSeconds, DataManager.IsActive2000Boost(), DataManager.IsActive400Boost());
    }

    /// <summary>
    /// Multiplies base income by seconds and by the power of each selected boost, then truncates.
    /// Example: income 3 for 2.5 seconds with one boost of power 2 gives 15; income 0.3 for 2
    /// seconds gives 0.6, which becomes 0.
    /// </summary>
    private ulong GetIncomeByPastSeconds(double pastSeconds, bool isActive2000, bool isActive400)
    {
        float boostFactor = 1.0f;

        if (isActive2000)
        {
            boostFactor = boostFactor * DataManager.Get2000BoostPower();
        }

        if (isActive400)
        {
            boostFactor = boostFactor * DataManager.Get400BoostPower();
        }

        return (ulong)(income * pastSeconds * boostFactor);
    }

    public ulong TapCapitalUp()
    {
        tapCount += 1;
        tapTimeStamps.Add(Time.realtimeSinceStartup);

        ulong amount = DataManager.GetTapIncomeByLevel() * (ulong)(DataManager.IsActiveAdBoost() ? DataManager.GetAdBoostPower() : 1);
        capital += amount;
        DataManager.AllCapitalInGame += amount;

        return amount;
    }

    public void UpdataItemLevel(int itemId, double cost)
    {
        // The cast in DecrementCapital drops any fraction of the cost, so 18.9 takes 18.
        DecrementCapital(cost);
        //アイテムレベル更新データセーブ
        int level = DataManager.UpdataNormalItemLevel(itemId);
        AchieveManager.CheckItemLevelAchievement(itemId, level);

        DataManager.SetCapital(capital);

        UpdataIncome();

        DataManager.SaveData();

        SoundManager.SeApplause();
    }

    /// <summary>
    /// Same level-up, achievement check, income reload and save as UpdataItemLevel, but capital is
    /// neither reduced nor written to DataManager.
    /// </summary>
    public void UpdataItemLevelWithEarth(int itemId, double cost)
    {
        //アイテムレベル更新データセーブ
        int level = DataManager.UpdataNormalItemLevel(itemId);
        AchieveManager.CheckItemLevelAchievement(itemId, level);

        UpdataIncome();

        DataManager.SaveData();

        SoundManager.SeApplause();
    }

    public void IncrementCapital(ulong money)
    {
        capital += money;
        DataManager.AllCapitalInGame += money;
    }

    public void DecrementCapital(double cost)
    {
        capital -= (ulong)cost;
    }

    public string GetCapitalSepCumma()
    {
        return string.Format("{0:#,0}", capital);
    }

    /// <summary>
    /// Boosted base income plus the taps of the past second times the tap income, with the ad boost
    /// power applied while that boost is active. Decimals shrink as the figure grows: two up to
    /// 1000, one up to 1,000,000, none above, so 1234.56 shows as "1,234.6". The figure is also
    /// stored through SetIncomeSpeed.
    /// </summary>
    public string GetIncomeSepCumma()
    {
        double tempIncome = (income * (DataManager.IsActive2000Boost() ? DataManager.Get2000BoostPower() : 1) *
                             (DataManager.IsActive400Boost() ? DataManager.Get400BoostPower() : 1));

        double next = tempIncome + (double)tapTimeStamps.Count * (DataManager.GetTapIncomeByLevel() *
                                                   (ulong)(DataManager.IsActiveAdBoost() ? DataManager.GetAdBoostPower() : 1));

        string incomeStr = "{0:#,0.00}";
        if (next > 1000000)
        {
            incomeStr = "{0:#,0}";
        } else if (next > 1000)
        {
            incomeStr = "{0:#,0.0}";
        }

        DataManager.SetIncomeSpeed(next);

        return string.Format(incomeStr, next);
    }

    public void Init()
    {
        capital = DataManager.GetCapital();
        tapCount = DataManager.GetTapCount();
        UpdataIncome();
    }

    //income easy inc
    public void UpdataIncome()
    {
        income = DataManager.GetIncome();
    }

    /// <summary>
    /// A bankrupt state clears the stored sleeping capital and shows the bankrupt popup, and the
    /// method goes on. A ready ad boost comes before the wake-up popup: the stored capital is
    /// collected at once, the ad boost is started and its finished popup shown. Otherwise any
    /// stored amount of 1 or more is offered through the wake-up popup.
    /// </summary>
    public void CheckSleepingCapital()
    {
        if (DataManager.IsBankrupt())
        {
            DataManager.ClearSleepingCapital();
            DataManager.SaveData();
            SingletonMonoBehaviour<PopUpManager>.Instance.PopBankruptPopUp();
        }

        isCountedSleepingCapita = false;
        ulong val = DataManager.GetSleepingCapital();
        bool isAdBoost = DataManager.CheckReadyAdBoost();

        if (val >= 1 && !isAdBoost)
        {
            SingletonMonoBehaviour<PopUpManager>.Instance.PopWakeUpPopUp(val);
        } else if (isAdBoost)
        {
            //広告経過後の再起動
            AddSleepingCapital();
            DataManager.StartAdBoost();
            DataManager.SaveData();

            SingletonMonoBehaviour<PopUpManager>.Instance.PopAdFinishedPopUp();

        }
    }

    /// <summary>
    /// The store is cleared before capital is raised, and both are saved together. Money is added
    /// in every sequence; only the popup and coin sound are limited to GAME.
    /// </summary>
    public void AddSleepingCapital()
    {
        ulong val = DataManager.GetSleepingCapital();
        DataManager.ClearSleepingCapital();
        capital += val;
        DataManager.AllCapitalInGame += val;
        DataManager.SetCapital(capital);
        DataManager.SaveData();

        //ゲームシーケンスのとき
        if (AppManager.sequence == AppManager.SEQUENCE.GAME) {
            SingletonMonoBehaviour<GameManager>.Instance.PopIncome(val);
            SoundManager.SeCoin();
        }
    }
}
