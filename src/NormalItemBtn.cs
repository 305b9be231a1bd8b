/*
 * One button per normal item. UpdateBtn loads the level, cost and texts for an id and lock state.
 * Update then re-checks every frame whether the button can be pressed, so it turns on as soon as
 * capital covers the cost. A click buys the next level directly, except first purchases and item
 * 12, which go through the confirmation popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalItemBtn : MonoBehaviour {

    int ID;
    bool isLock;
    int itemLevel;
    Button self;
    public Image Icon;
    public Text ItemNameTx;
    public Text ItemLvTx;
    public Text ItemCostTx;
    public Text ItemValueTx;
    double cost = 0;
	// Use this for initialization
	void Start () {
        // self is only set in Start, so UpdateBtn can run before it and must check it for null.
        self = gameObject.GetComponent<Button>() ;
	}
	
	// Update is called once per frame
	void Update () {
        if( isLock)
        {
            self.interactable = false;
        }
        else
        {
            // Checked in this order: a locked item, one at max level or one costing more than the
            // capital is disabled. Item 12 also needs CheckIsBuyWorld to be true.
            if (itemLevel < ItemManager.NORMAL_ITEM_MAX_LEVEL[ID])
            {
                if (SingletonMonoBehaviour<IncremeterManager>.Instance.capital >= cost)
                {
                    if( ID == 12 && !DataManager.CheckIsBuyWorld())
                    {
                        self.interactable = false;
                    }
                    else
                    {
                        self.interactable = true;
                    }
                
                }
                else
                {
                    self.interactable = false;
                }
            }
            else
            {
                self.interactable = false;
            }
        }
	}

    public void UpdateBtn(int id,bool _isLock)
    {
        ID = id;
        isLock = _isLock;
        // Every locked row uses square icon 22 instead of its own.
        Icon.sprite = SingletonMonoBehaviour<AchieveManager>.Instance.SquareIcon[isLock ? 22 : ID];
        ItemNameTx.text = isLock ? "未だ選択できません" : ItemManager.NORMAL_ITEM_NAME[ID];
        //現在のレベルを表示するところ
        itemLevel = DataManager.GetNormalItemLevel(ID);
        ItemLvTx.text = itemLevel.ToString() + ItemManager.NORMAL_ITEM_UNIT[ID];
        //もしも、現在のレベルが最大値の時
        if(itemLevel == ItemManager.NORMAL_ITEM_MAX_LEVEL[ID])
        {
            //ボタンを押せないようにする
            if (self != null)
                self.interactable = false;
            //次のコスト 表示するところ
            ItemCostTx.text = "これ以上投資できません！";
            ItemValueTx.text = "-----";
            
        }
        else
        {
            // Cost is only recomputed below the max level. At the max it keeps the value from the
            // previous call.
            cost = DataManager.GetItemCostByLevel(ID, itemLevel);
            if (isLock)
            {
                ItemCostTx.text = "-----";
                ItemValueTx.text = "-----";
            }
            else
            {
                ItemCostTx.text = ItemManager.GetItemCostString(ID, cost);
                ItemValueTx.text = ItemManager.GetItemValueString(ID, DataManager.GetItemIncomeByLevel(ID, itemLevel));
                if (ID == 12)
                {
                    ItemCostTx.fontSize = 20;
                }

                

            }
        }


    }

    public void ClickSelf()
    {
        // Level 0 means a first purchase, which needs confirmation, like item 12. Other clicks
        // spend the cost at once and rebuild this button from the new level.
        if (itemLevel != 0 && ID != 12)
        {
            
            SingletonMonoBehaviour<IncremeterManager>.Instance.UpdataItemLevel(ID, cost);
            SingletonMonoBehaviour<GameManager>.Instance.UpdateUI();
            UpdateBtn(ID, isLock);
            if( ID == 12)
            {
                DataManager.UpdataBuyWorldCount();
            }
        }
        else
        {
            // The list closes before the popup opens, and the popup receives the cost computed by
            // the last UpdateBtn.
            SingletonMonoBehaviour<NormalItemView>.Instance.CloseScrollView();
            SingletonMonoBehaviour<PopUpManager>.Instance.PopBuyItemFirstPopUp(ID,cost);
            SoundManager.SeDecide();
        }
    }
}
