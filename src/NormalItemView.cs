/*
 * Runs the item drawer with two tabs, normal and special. normalItemCosts caches the next cost for
 * each normal item. Only ResetCostsListAndUi refills it, and every frame Update reads it to count
 * affordable items for the badge. Clicking a tab rebuilds Content's children and opens, closes or
 * switches the drawer. Opening or closing sets isAnimating for 0.5 s, and tab clicks are ignored
 * during that time. SetTabIndex then reorders the tabs and the note so the right one draws on top.
 */
using UnityEngine;

public class NormalItemView : SingletonMonoBehaviour<NormalItemView> {

	public GameObject NormalItemNodePrefab;
	public GameObject SpecialItemNodePrefab;

	public GameObject Content;
	public GameObject NormalItemBtn;
	public GameObject SpecialItemBtn;
    public GameObject NoteTop;
	public GameObject CloseScrollViewArea;

	public GameObject Batch;
	public UnityEngine.UI.Text BatchText;
	public GameObject SaleBatch;

	enum ItemType {
		NORMAL = 0,
		SPECIAL
	}


	/// <summary>
	/// isOpen tracks whether the drawer is shown. selectedItem records which tab last built the
	/// Content list.
	/// </summary>
	private bool isOpen;
	private ItemType selectedItem;

	public EasyTween Tween;

	// [皇帝への勅命アニメーション再生中]用のアニメーション処理中である
	private bool isAnimating = false;

	/// <summary>
	/// Each entry is 0 for an item past the unlock range, -1 for an item at max level, or the cost
	/// of the next level.
	/// </summary>
	double[] normalItemCosts = new double[ItemManager.NORMAL_ITEM_SUM];

	void Start () {
		isOpen = false;

		CloseScrollViewArea.SetActive(false);

		// The offer starts only when its cooldown has ended and neither the camera nor the 400
		// boost is active.
		if (DataManager.IsEndItemOfferCoolTime () &&    !DataManager.IsActiveCamera () &&    !DataManager.IsActive400Boost ()) {
			DataManager.StartItemOffer ();
		}

		ResetCostsListAndUi ();
	}

    // Update is called once per frame
	void Update () {
		// For example, with costs [-1, 50, 200, 0, …] and capital 100: index 0 is skipped, index 1
		// counts, index 2 is too dear and index 3 stops the loop, so the badge shows 1.
		int batchNum = 0;
		for (int i = 0; i < normalItemCosts.Length; i++) {
			// -1は最大レベルのアイテムで数えずに次へ、0は未解放のアイテムで、そこで集計を打ち切る
			if (normalItemCosts[i] == 0) {
				// Items unlock in order, so the first locked entry ends the count; a maxed entry is
				// skipped and the items after it are still counted.
				break;
			} else {
        // 所持金がアイテムコストを超えていたら使用可能
        if(normalItemCosts[i] != -1 && SingletonMonoBehaviour<IncremeterManager>.Instance.capital >= normalItemCosts[i]) {
          //最後の世界暦アイテムの場合はフラグチェックをする
          if (i == normalItemCosts.Length-1 && DataManager.CheckIsBuyWorld()) {
            // The last index counts only while CheckIsBuyWorld is true. Every other index needs
            // only enough capital.
            batchNum++;
          } else if (i != normalItemCosts.Length-1) {
            batchNum++;
          }
				}
			}
		}

		if (batchNum == 0) {
			Batch.SetActive (false);
		} else {
			Batch.SetActive (true);
			BatchText.text = batchNum.ToString();
		}

		// SetActive is called only when the sale badge differs from the offer state.
		if (DataManager.IsActiveItemOfferTime() && !SaleBatch.activeSelf) {
			SaleBatch.SetActive (true);
		} else if (!DataManager.IsActiveItemOfferTime() && SaleBatch.activeSelf) {
			SaleBatch.SetActive (false);
		}
	}

	/// <summary>
	/// The loop fills indices 0 through GetUnlockItemNomber inclusive, the same range
	/// CreateNormalItemList marks unlocked. For example, an unlock number of 2 fills 0, 1 and 2 and
	/// leaves the rest at 0.
	/// </summary>
	public void ResetCostsListAndUi() {
		for (int i = 0; i < normalItemCosts.Length; i++) {
			normalItemCosts [i] = 0;
		}


		// 解放済みの次のアイテムまで扱うので+1
		// 存在しないindexが発生しないように配列の長さで抜ける
		for (int i = 0; i < DataManager.GetUnlockItemNomber() + 1; i++) {
			// This stops the loop when the unlock number reaches or passes the array length.
			if (i == normalItemCosts.Length) break; 

			int itemLevel = DataManager.GetNormalItemLevel (i);
			//　最大レベルのアイテムは-1
			if (itemLevel == ItemManager.NORMAL_ITEM_MAX_LEVEL[i]) {
				// An item is treated as maxed only when its level exactly equals its entry in
				// NORMAL_ITEM_MAX_LEVEL.
				normalItemCosts [i] = -1;
			} else {
				normalItemCosts [i] = DataManager.GetItemCostByLevel (i, itemLevel);
			}
		}

	}


	/// <summary>
	/// Destroy is deferred to the end of the frame, so the old nodes stay under Content while the
	/// new ones are added in the same frame. Resetting the local position returns the scroll to its
	/// start.
	/// </summary>
	void ResetItemList() {
		foreach (Transform child in Content.transform)
		{
			Destroy(child.gameObject);
		}

		Content.transform.localPosition = new Vector3 (0f, 0f, 0f);
	}

	void CreateNormalItemList() {
		ResetItemList ();

		int unlockNum = DataManager.GetUnlockItemNomber ();
		for (int i = 0; i < ItemManager.NORMAL_ITEM_SUM; i++) {
			GameObject nodeObj = Instantiate (NormalItemNodePrefab);

			nodeObj.transform.SetParent (Content.transform);
			nodeObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			nodeObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			nodeObj.name = "ItemNode_" + i.ToString ();

			NormalItemBtn itemObj = nodeObj.GetComponent<NormalItemBtn> ();
			// Items with an index above the unlock number are built as locked buttons.
			bool lockFlag = i > unlockNum ? true : false;
			itemObj.UpdateBtn (i, lockFlag);
		}

		SingletonMonoBehaviour<AppManager>.Instance.PopScene ("InvestList");
	}

	void CreateSpecialItemList() {
		ResetItemList ();

		for (int i = 0; i < ItemManager.SPECIAL_ITEM_SUM_FOR_REAL; i++) {
			// Index 0 is listed only while the offer is active, and index 4 is never listed. Node
			// names keep the raw index, so the names can have gaps.
			if (i == 0 && !DataManager.IsActiveItemOfferTime ()) { continue; }

      // ksk 非表示
      if (i == 4) { continue; }


			GameObject nodeObj = Instantiate (SpecialItemNodePrefab);

			nodeObj.transform.SetParent (Content.transform);
			nodeObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			nodeObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			nodeObj.name = "ItemNode_" + i.ToString ();

			SpecialItemBtn itemObj = nodeObj.GetComponent<SpecialItemBtn> ();
			itemObj.UpdateBtn (i);
		}

		SingletonMonoBehaviour<AppManager>.Instance.PopScene ("BuyItemList");
	}

	/// <summary>
	/// When closed, this builds the normal list and opens. When open on the normal tab, it closes.
	/// When open on the special tab, it rebuilds in place with the decide sound and no slide
	/// animation.
	/// </summary>
	public void ClickNormalItemBtn() {
		// [皇帝への勅命アニメーション再生中]は処理しない
		if (isAnimating) return;
				
		if (!isOpen) {
			selectedItem = ItemType.NORMAL;
			CreateNormalItemList ();
			OpenScrollView ();
		} else {
			if (selectedItem == ItemType.NORMAL) {
				CloseScrollView ();
			} else if (selectedItem == ItemType.SPECIAL) {
				selectedItem = ItemType.NORMAL;
				CreateNormalItemList ();

				SoundManager.SeDecide ();
			}
		}
		SetTabIndex ();
	}

	/// <summary>
	/// Mirrors ClickNormalItemBtn with the two tabs swapped.
	/// </summary>
	public void ClickSpecialItemBtn() {
		// [皇帝への勅命アニメーション再生中]は処理しない
		if (isAnimating) return;

		if (!isOpen) {
			selectedItem = ItemType.SPECIAL;
			CreateSpecialItemList ();
			OpenScrollView ();
		} else {
			if (selectedItem == ItemType.SPECIAL) {
				CloseScrollView ();
			} else if (selectedItem == ItemType.NORMAL) {
				selectedItem = ItemType.SPECIAL;
				CreateSpecialItemList ();

				SoundManager.SeDecide ();
			}
		}
		SetTabIndex ();
	}

	public void OpenScrollView() {
		if (isOpen || isAnimating) {
			return;
		}
		// isOpen flips as soon as the tween starts, while isAnimating blocks further opens and
		// closes for 0.5 s.
		Tween.OpenCloseObjectAnimation ();
		StartAnimation ();
		isOpen = true;
		CloseScrollViewArea.SetActive (true);
	}

	public void CloseScrollView() {
		// SetTabIndex below runs even when this guard skips the close.
		if (isOpen && !isAnimating) {
			Tween.OpenCloseObjectAnimation ();
			StartAnimation ();
			isOpen = false;
			CloseScrollViewArea.SetActive (false);
			SingletonMonoBehaviour<AppManager>.Instance.BackScene ();
		}
		SetTabIndex ();
	}

    // 開閉状態と選択中のタブに応じて、タブとノートの表示順を調整する
	void SetTabIndex() {
		// Later siblings draw on top, so the selected tab at index 3 covers the note at 2. When
		// the drawer is closed, the note at 3 covers both tabs.
		if (isOpen) {
			if (selectedItem == ItemType.NORMAL) {
				this.NormalItemBtn.transform.SetSiblingIndex(3);
				this.SpecialItemBtn.transform.SetSiblingIndex(1);
                NoteTop.transform.SetSiblingIndex(2);

			} else if (selectedItem == ItemType.SPECIAL) {
				this.NormalItemBtn.transform.SetSiblingIndex(1);
				this.SpecialItemBtn.transform.SetSiblingIndex(3);
                NoteTop.transform.SetSiblingIndex(2);
			}
		} else {
			this.NormalItemBtn.transform.SetSiblingIndex(1);
			this.SpecialItemBtn.transform.SetSiblingIndex(2);
            NoteTop.transform.SetSiblingIndex(3);
		}
	}

	public void StartAnimation() {
		isAnimating = true;
		// EndAnimation is looked up by its name as a string, so renaming that method stops the
		// flag from ever clearing.
		Invoke ("EndAnimation", 0.5f);
		SoundManager.SeSlide ();
	}

	public void EndAnimation() {
		isAnimating = false;
	}
}
