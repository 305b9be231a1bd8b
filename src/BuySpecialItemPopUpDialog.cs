/*
 * Shows a special item and handles its purchase. A purchase either sends the matching in-app
 * product number to AppPurchaseManager or runs a debug action directly on the saved data. Every
 * choice and every cancel is logged with the item id as the label. SetUp must run before BuyItem
 * or Close, because both read the stored ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuySpecialItemPopUpDialog : DefaultPopUpDialog
{
    SPECIAL_ITEM_INDEX ID;
    public Text ItemName;
    public Text ItemValue;
    public Text ItemCost;
    public Image Icon;
    // Use this for initialization
    void Start()
    {

    }

    public void SetUp(SPECIAL_ITEM_INDEX _ID)
    {
        ID = _ID;
        // The enum value is mapped to an array index for the text tables, while the icon goes
        // through its own mapping.
        int itemIndex =  ItemManager.GetSpecialItemIndexByID(ID);

        SetText(ItemManager.SPECIAL_ITEM_DESCRIPTION[itemIndex]);
        Icon.sprite = SingletonMonoBehaviour<AchieveManager>.Instance.LongIcon[ItemManager.GetSpecialIconIndexByID(ID)];
        ItemName.text = ItemManager.SPECIAL_ITEM_NAME[itemIndex];
        ItemCost.text = ItemManager.SPECIAL_ITEM_COST[itemIndex];
        ItemValue.text = ItemManager.SPECIAL_ITEM_VALUE[itemIndex];
    }

    public void BuyItem()
    {
        SoundManager.SeDecide();
        SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("BuyItemDialog", "SelectItem", ID.ToString());
        // Store products are numbered 0 to 4 in case order, and KSK shares product 4 with the
        // bankrupt dialog's purchase.
        switch (ID)
        {
            case SPECIAL_ITEM_INDEX.ADD_CAPITAL_ALL_ZERO:
                SingletonMonoBehaviour<AppPurchaseManager>.Instance.BuyItem(0);
                break;
            case SPECIAL_ITEM_INDEX.BOOST_400:
                SingletonMonoBehaviour<AppPurchaseManager>.Instance.BuyItem(1);
                break;
            case SPECIAL_ITEM_INDEX.BOOST_2000:
                SingletonMonoBehaviour<AppPurchaseManager>.Instance.BuyItem(2);
                break;
            case SPECIAL_ITEM_INDEX.CAMERA:
                SingletonMonoBehaviour<AppPurchaseManager>.Instance.BuyItem(3);
                break;


            case SPECIAL_ITEM_INDEX.KSK:
                SingletonMonoBehaviour<AppPurchaseManager>.Instance.BuyItem(4);
                break;
            // Unlike the store cases, the debug cases change data at once, with no purchase, and
            // leave the dialog open.
            case SPECIAL_ITEM_INDEX.DEBUG_RESET_CAPITAL:
                DataManager.ClearAllLevelAndCapital();
                SingletonMonoBehaviour<IncremeterManager>.Instance.Init();
                SingletonMonoBehaviour<GameManager>.Instance.UpdateUI();
                break;
            case SPECIAL_ITEM_INDEX.DEBUG_RESET_SPECIAL:
                DataManager.ClearCamera();
                DataManager.Clear2000Boost();
                DataManager.Clear400Boost();
                break;

            case SPECIAL_ITEM_INDEX.DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION:
                SingletonMonoBehaviour<IncremeterManager>.Instance.IncrementCapital(10000000000000);
                break;
            // Any other id does nothing beyond the log line above.
            default:
                break;
        }

    }

    public override void Close()
    {
        SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("BuyItemDialog", "Cancel", ID.ToString());
        base.Close();
    }
}
