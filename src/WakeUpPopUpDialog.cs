/*
 * Shows idle income on waking. OK closes the dialog, logs an analytics event when no camera is
 * active, and then adds the sleeping capital. The buy-camera button logs and starts the purchase,
 * and the dialog stays open.
 */
using UnityEngine;

public class WakeUpPopUpDialog : DefaultPopUpDialog {

	public UnityEngine.UI.Text IdleIncomeText;

	// Use this for initialization
	void Start () {

	}

	public void SetIdleIncome(string message) {
		IdleIncomeText.text = message;
	}

	public void ClickOK () {
		// Closes through the override, so isWakeUpNoCamera is cleared on this path too.
		Close ();

    // カメラを所持していない場合
    if (!DataManager.IsActiveCamera()) {
      // The logged value is the sleeping capital before it is added, cast to long so any fraction
      // is truncated.
      SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("RecomendCameraDialog", "Cancel", "InGame", (long)DataManager.GetSleepingCapital());
    }

    // 必ず最後に足してdismiss
    SingletonMonoBehaviour<IncremeterManager>.Instance.AddSleepingCapital();
	}

	public void ClickBuyCamera () {
		SoundManager.SeDecide ();

    // カメラを買った場合
    SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("RecomendCameraDialog", "SelectItem", "InGame", (long)DataManager.GetSleepingCapital());

		AppPurchaseManager.Instance.BuyItem((int)SPECIAL_ITEM_INDEX.CAMERA);
	}

	public override void Close() {
		PopUpManager.Instance.isWakeUpNoCamera = false;
		base.Close ();
	}

}
