/*
 * Drives the settings screen. Each toggle flips its setting in SoundManager or DataManager, then
 * UpdateUI redraws all three buttons with the on or off sprite. The restore button is hidden on
 * start, and both back buttons save data before switching screens.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{
	public Sprite OnSprite;
	public Sprite OffSprite;
	public Button BgmBtn;
	public Button SeBtn;
	public Button NotiBtn;
	public Button RestoreBtn;

	void Start ()
	{
		UpdateUI ();
		RestoreBtn.gameObject.SetActive (false);
	}

	Sprite GetSpriteByBool (bool bo)
	{
		return (bo) ? OnSprite : OffSprite;
	}

	void UpdateUI ()
	{
		BgmBtn.image.sprite = GetSpriteByBool (SoundManager.EnableBgm);
		SeBtn.image.sprite = GetSpriteByBool (SoundManager.EnableSe);
		NotiBtn.image.sprite = GetSpriteByBool(DataManager.LoadNotificationEnabled());
	}

	public void ClickBgmButton ()
	{
		SoundManager.SeDecide ();
		SoundManager.Instance.toggleBGM ();
		UpdateUI ();
	}

	public void ClickSeButton ()
	{
		// Here the decide sound plays after the toggle, so it runs under the new SE setting.
		SoundManager.Instance.toggleSE ();
		UpdateUI ();
		SoundManager.SeDecide ();
	}

	public void ClickNotificationButton (){
		SoundManager.SeDecide ();
		bool loadData = DataManager.LoadNotificationEnabled ();
		DataManager.SetNotificationEnabled (!loadData);
		UpdateUI ();
		// Turning notifications off also cancels every scheduled notification.
		if(!DataManager.LoadNotificationEnabled())
			NotificationManager.cancelAllNotification();
	}

	public void ClickRestoreButton ()
	{
		SoundManager.SeDecide ();
		AppPurchaseManager.Instance.restoreItem ();
	}

	public void ClickBackTitleButton ()
	{
		DataManager.SaveData ();
		AppManager.Instance.OpenTitle ();
		SoundManager.SeDecide ();
	}
	
	public void ClickBackButton ()
	{
		DataManager.SaveData();
		AppManager.Instance.OpenGame ();
		SoundManager.SeCancel ();
	}
}
