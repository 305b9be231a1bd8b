/*
 * Creates dialogs from prefabs and tells AppManager a scene label for most of them. Ordinary
 * dialogs are all named popUp, and each new one first destroys any object with that name and
 * dismisses the wake-up dialog, which has a name of its own. IsAlreadyPopUp looks for either name,
 * so the wake-up, ad and delayed achievement dialogs stay out of the way of one already shown.
 */
using UnityEngine;
using System.Collections;

//ポップアップ基本プレハブのセット先で、ポップアップの先頭に立つ処理。

public class PopUpManager : SingletonMonoBehaviour<PopUpManager> {
    const string DEFAULT_NAME = "popUp";
    const string WAKEUP_NAME = "wakeupPopUp";

    public GameObject defaultPopUpPrefab;
    public GameObject BuyFirstItemPopUpPrefab;
    public GameObject BuySpecialItemPopUpPrefab;
    public GameObject AdPopUpPrefab;
    public GameObject AdFinishedPopUpPrefab;
    /// <summary>
    /// Set to true by PopWakeUpPopUp on its no-camera path.
    /// </summary>
    public bool isWakeUpNoCamera = false;
    public GameObject WakeUpNoCameraPopUpPrefab;
    public GameObject WakeUpWithCameraPopUpPrefab;
    public GameObject BankruptPopUpPrefab;
    public GameObject SaveBankruptPopUpPrefab;
    public GameObject AchievePopUpPrefab;
    public GameObject GatyaPopUpPrefab;

    public static bool IsConnectingShop = false;

	public void PopDefaultPopUp (string message) {
        RemoveOldDefaultPopUp();
        GameObject dialog = Object.Instantiate(defaultPopUpPrefab);
        dialog.name = DEFAULT_NAME;
        dialog.GetComponent<DefaultPopUpDialog>().SetText(message);
    }

    /// <summary>
    /// The wake-up dialog is not destroyed here; its ClickOK is called instead, so the dialog's own
    /// OK handling runs.
    /// </summary>
    public void RemoveOldDefaultPopUp () {
        GameObject found = GameObject.Find(DEFAULT_NAME);
        if (found != null)
        {
            Destroy(found);
        }

        RemoveWakeUpPopUp();
    }

    public void PopBuyItemFirstPopUp(int _ID, double _cost){
        RemoveOldDefaultPopUp();
        GameObject dialog = Object.Instantiate(BuyFirstItemPopUpPrefab);
        dialog.name = DEFAULT_NAME;
        dialog.GetComponent<BuyFirstItemPopUpDialog>().SetUp(_ID, _cost);
        AppManager.Instance.PopScene("InvestPopUp/" + _ID.ToString());
    }

    public void PopBuySpecialItemPopUp(SPECIAL_ITEM_INDEX _ID)
    {
        RemoveOldDefaultPopUp();
        GameObject dialog = Object.Instantiate(BuySpecialItemPopUpPrefab);
        dialog.name = DEFAULT_NAME;
        dialog.GetComponent<BuySpecialItemPopUpDialog>().SetUp(_ID);
        AppManager.Instance.PopScene("BuyItemPopUp/" + _ID.ToString());
    }

    /// <summary>
    /// Does nothing while any dialog is up. Without the camera it also shows sleepingCapital
    /// divided by GetSleepingPower: with power 0.5, 1000 is shown as 2000. Both versions show
    /// sleepingCapital itself through SetText.
    /// </summary>
    public void PopWakeUpPopUp(ulong sleepingCapital)
    {

        if (IsAlreadyPopUp())
        {
            return;
        }

        GameObject dialog;
        if (!DataManager.IsActiveCamera())
        {
            isWakeUpNoCamera = true;
            dialog = Object.Instantiate(WakeUpNoCameraPopUpPrefab);
            float noCameraRate = 1 / DataManager.GetSleepingPower();
            dialog.GetComponent<WakeUpPopUpDialog>().SetIdleIncome(string.Format("{0:#,0}", sleepingCapital * noCameraRate) + "C");
            AppManager.Instance.PopScene("WakeUpPopUpNoCam");
        } else
        {
            dialog = Object.Instantiate(WakeUpWithCameraPopUpPrefab);
            AppManager.Instance.PopScene("WakeUpPopUpWithCam");
        }

        dialog.name = WAKEUP_NAME;
        dialog.GetComponent<WakeUpPopUpDialog>().SetText(string.Format("{0:#,0}", sleepingCapital) + "C");
    }

    public void PopGachaPopUp(SPECIAL_ITEM_INDEX ID, float ratio)
    {
        RemoveOldDefaultPopUp();
        GameObject dialog = Object.Instantiate(GatyaPopUpPrefab);
        dialog.name = DEFAULT_NAME;
        dialog.GetComponent<GachaPopUpDialog>().SetUp(ID, ratio);
        AppManager.Instance.PopScene("GachaPopUp/" + ID.ToString());
    }

    public void PopAdPopUp()
    {
        // Skips when a dialog is up, rather than replacing it as the other default-named dialogs
        // do.
        if (IsAlreadyPopUp())
        {
            return;
        }

        RemoveOldDefaultPopUp();
        GameObject dialog = Object.Instantiate(AdPopUpPrefab);
        dialog.name = DEFAULT_NAME;
        AppManager.Instance.PopScene("AdPopUp");
    }

    public void PopAdFinishedPopUp()
    {
        RemoveOldDefaultPopUp();
        GameObject dialog = Object.Instantiate(AdFinishedPopUpPrefab);
        dialog.name = DEFAULT_NAME;
        AppManager.Instance.PopScene("AdFinishPopUp");
    }

    public void PopBankruptPopUp()
    {
        RemoveOldDefaultPopUp();
        GameObject dialog = Object.Instantiate(BankruptPopUpPrefab);
        dialog.name = DEFAULT_NAME;
        AppManager.Instance.PopScene("BankruptPopUp");
    }

    public void PopSaveBankruptPopUp()
    {
        RemoveOldDefaultPopUp();
        GameObject dialog = Object.Instantiate(SaveBankruptPopUpPrefab);
        dialog.name = DEFAULT_NAME;
        AppManager.Instance.PopScene("SaveBankruptPopUp");
    }

    public void PopAchievePopUp(int id)
    {
        RemoveOldDefaultPopUp();
        GameObject dialog = Object.Instantiate(AchievePopUpPrefab);
        dialog.name = DEFAULT_NAME;
        dialog.GetComponent<AchievePopUpDialog>().SetUp(id);
        AppManager.Instance.PopScene("AchievePopUp/" + id.ToString());
    }

    /// <summary>
    /// After 2.5 seconds the achievement is shown only if no dialog is up and the sequence is GAME
    /// or ARCHIVE; otherwise it is dropped, not queued. Its name, NoCaution, is not one that
    /// IsAlreadyPopUp or RemoveOldDefaultPopUp looks for, so it neither blocks later dialogs nor is
    /// replaced by them.
    /// </summary>
    public void PopAchievePopUpWithNoCaution(int id)
    {
        StartCoroutine(DelayMethod(2.5f, () =>
        {

            if (IsAlreadyPopUp())
            {
                return;
            }

            if (AppManager.sequence == AppManager.SEQUENCE.GAME || AppManager.sequence == AppManager.SEQUENCE.ARCHIVE)
            {
                GameObject dialog = Object.Instantiate(AchievePopUpPrefab);
                SoundManager.SeApplause();
                dialog.name = "NoCaution";
                dialog.GetComponent<AchievePopUpDialog>().SetUp(id);
                AppManager.Instance.PopScene("AchievePopUp/" + id.ToString());
            }
        }));

    }

    private IEnumerator DelayMethod(float waitTime, System.Action action)
    {
        // WaitForSeconds counts scaled game time, and the coroutine ends early if this object is
        // disabled or destroyed.
        yield return new WaitForSeconds(waitTime);
        action();
    }

    public void RemoveWakeUpPopUp()
    {
        GameObject found = GameObject.Find(WAKEUP_NAME);
        if (found != null)
        {
            found.GetComponent<WakeUpPopUpDialog>().ClickOK();
        }
    }

    public bool IsAlreadyPopUp()
    {
        // GameObject.Find only sees active objects, so an inactive dialog does not count as shown.
        if (GameObject.Find(WAKEUP_NAME) != null)
        {
            return true;
        }

        if (GameObject.Find(DEFAULT_NAME) != null)
        {
            //ダイアログの表示中
            return true;
        }

        return false;
    }
}
