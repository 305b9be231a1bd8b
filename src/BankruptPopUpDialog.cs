/*
 * Handles bankruptcy. Opening the dialog reports the bankrupt achievement, restarting wipes item
 * levels and capital and rebuilds the game state, and buying goes to purchase item 4.
 */
using UnityEngine;

public class BankruptPopUpDialog : DefaultPopUpDialog
{
    // Use this for initialization
    void Start()
    {
        AchieveManager.ReportAchivement(AchivementIndex.bankrupt, 1);
    }
    public void ClickRestart()
    {
        Close();
        // The capital is logged before the data is cleared, and the long cast drops any fractional
        // part.
        SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("BankruptDialog", "Bankrupt", "InGame", (long)SingletonMonoBehaviour<IncremeterManager>.Instance.capital );
        DataManager.ClearBankrupt();
        DataManager.ClearItemsLevelAndCapitalWithoutPlanetPt();
        DataManager.SaveData();
        SingletonMonoBehaviour<IncremeterManager>.Instance.Init();
        SingletonMonoBehaviour<GameManager>.Instance.UpdateUI();
        SingletonMonoBehaviour<GameManager>.Instance.AllResetUI();
    }
    public void ClickBuyItem()
    {
        // Buying leaves the dialog open; only ClickRestart closes it. Purchase number 4 is the
        // same one the special-item dialog uses for KSK.
        SoundManager.SeDecide();
        //購入するアイテムのIDはぶっ壊れたときのやつやぞ
        SingletonMonoBehaviour<AppPurchaseManager>.Instance.BuyItem(4);
        SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("BankruptDialog", "SelectItem", "InGame", (long)SingletonMonoBehaviour<IncremeterManager>.Instance.capital);
    }
}
