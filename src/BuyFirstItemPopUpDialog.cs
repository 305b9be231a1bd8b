/*
 * Confirms the first purchase of a normal item. SetUp shows the item's name, cost and income, and
 * BuyItem spends that cost. Item 12 instead raises the world count and clears levels and capital.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyFirstItemPopUpDialog : DefaultPopUpDialog
{
    private int ID;
    private double cost = 0;
    public Text ItemName;
    public Text ItemValue;
    public Text ItemCost;
    public Image Icon;
    // Use this for initialization
    void Start()
    {

    }

    public void SetUp(int _ID, double _cost)
    {
        ID = _ID;
        cost = _cost;
        SetText(ItemManager.NORMAL_ITEM_DESCRIPTION[ID]);
        // Normal item ids double as indexes into the long icon array.
        Icon.sprite = SingletonMonoBehaviour<AchieveManager>.Instance.LongIcon[ID];
        ItemName.text = ItemManager.NORMAL_ITEM_NAME[ID];
        ItemCost.text = ItemManager.GetItemCostString(ID, cost);
        // Item 12 shows a fixed warning instead of its income, because buying it clears levels and
        // capital.
        if (ID == 12)
        {
            ItemValue.text = "【注意】スズキはチャリ普及のため新世界へ…\n裸一貫で再出発となります";
        }
        else
        {
            ItemValue.text = ItemManager.GetItemValueString(ID, DataManager.GetItemIncomeByLevel(ID, DataManager.GetNormalItemLevel(ID)));
        }

    }

    public void BuyItem()
    {
        // Close comes first, but Destroy only takes effect at the end of the frame, so ID and cost
        // can still be read below.
        Close();
        SoundManager.SeDecide();
        if (ID == 12)
        {
            DataManager.UpdataBuyWorldCount();
            DataManager.ClearItemsLevelAndCapitalWithoutPlanetPt();
            SingletonMonoBehaviour<GameManager>.Instance.AllResetUI();
            // The item-12 level is set after the clear, so the clear does not undo it, and Init
            // runs last.
            SingletonMonoBehaviour<IncremeterManager>.Instance.UpdataItemLevelWithEarth(ID, cost);
            SingletonMonoBehaviour<IncremeterManager>.Instance.Init();
        }
        else
        {
            SingletonMonoBehaviour<IncremeterManager>.Instance.UpdataItemLevel(ID, cost);
        }
        SingletonMonoBehaviour<GameManager>.Instance.UpdateUI();
        SingletonMonoBehaviour<GameManager>.Instance.UpdateUIwithFirstItem(ID);
    }
}
