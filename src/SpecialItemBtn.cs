/*
 * Sets up one special-item node from a list index. UpdateBtn maps the index to SPECIAL_ITEM_INDEX,
 * fills the icon and texts, and disables the button while the matching boost or camera is active.
 * It then fills the remaining-time badge if that badge is visible. A click plays the decide sound
 * and opens the buy popup for the stored ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialItemBtn : MonoBehaviour {

	SPECIAL_ITEM_INDEX ID;
	int IconId;
	Button self;
	public Image Icon;

	public Text ItemNameTx;
	public Text ItemDescriptionTx;
	public Text ItemCostTx;

	public GameObject TimerBatch;
	public Text timerTx;

	double cost = 0;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void UpdateBtn(int id) {
		// For an id outside 0 to 7, ID keeps its previous value, or the enum's zero value on a new
		// button.
		switch (id) {
		case 0:
			ID = SPECIAL_ITEM_INDEX.STARTER_SET;
			break;
		case 1:
			ID = SPECIAL_ITEM_INDEX.BOOST_400;
			break;
		case 2:
			ID = SPECIAL_ITEM_INDEX.BOOST_2000;
			break;
		case 3:
			ID = SPECIAL_ITEM_INDEX.CAMERA;
			break;
		case 4:
			ID = SPECIAL_ITEM_INDEX.KSK;
			break;
		case 5:
			ID = SPECIAL_ITEM_INDEX.DEBUG_RESET_CAPITAL;
			break;
		case 6:
			ID = SPECIAL_ITEM_INDEX.DEBUG_RESET_SPECIAL;
			break;
		case 7:
			ID = SPECIAL_ITEM_INDEX.DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION;
			break;
		}

		Icon.sprite = AchieveManager.Instance.SquareIcon[ItemManager.GetSpecialIconIndexByID(ID)];
		// The name, description and cost arrays are read by the raw id, not by ID.
		ItemNameTx.text = ItemManager.SPECIAL_ITEM_NAME[id];
		ItemDescriptionTx.text =  ItemManager.SPECIAL_ITEM_DESCRIPTION[id];
		self = this.gameObject.GetComponent<Button> ();

		// && binds tighter than ||, so each item is paired only with its own active check.
		if (ID == SPECIAL_ITEM_INDEX.BOOST_400  &&    DataManager.IsActive400Boost ()    ||    ID == SPECIAL_ITEM_INDEX.BOOST_2000     &&    DataManager.IsActive2000Boost ()    ||    ID == SPECIAL_ITEM_INDEX.CAMERA     &&    DataManager.IsActiveCamera ()) {
			ItemCostTx.text = "品切れ中";
			self.interactable = false;
		} else {
			ItemCostTx.text = ItemManager.SPECIAL_ITEM_COST[id];
			self.interactable = true;

			// Only purchasable non-starter items hide the badge. Sold-out items and the starter
			// set keep the badge as the prefab left it, so a sold-out boost shows its remaining
			// time.
			if (ID != SPECIAL_ITEM_INDEX.STARTER_SET) {
				TimerBatch.SetActive (false);
			}
		}

		if (TimerBatch.activeSelf) {
			string timeString = string.Empty;
			if (ID == SPECIAL_ITEM_INDEX.STARTER_SET) {
				timeString = DataManager.GetItemOfferTimeString ();
			} else if (ID == SPECIAL_ITEM_INDEX.BOOST_400) {
				timeString = DataManager.Get400BoostTimeString ();
			} else if (ID == SPECIAL_ITEM_INDEX.BOOST_2000) {
				timeString = DataManager.Get2000BoostTimeString ();
			} else if (ID == SPECIAL_ITEM_INDEX.CAMERA) {
				timeString = DataManager.GetCameraTimeString ();
			}

			timerTx.text = "残り" + timeString + "時間";
		}
	}

	public void ClickSelf() {

		SoundManager.SeDecide ();

		PopUpManager.Instance.PopBuySpecialItemPopUp (ID);
	}


}
