/*
 * Sets up Unity IAP with each real special item as a consumable product and serves as its store
 * listener. Awake starts initialization. OnInitialized keeps the controller and writes display
 * prices into ItemManager.SPECIAL_ITEM_COST. BuyItem starts a purchase, and ProcessPurchase maps
 * the bought product id to a DataManager grant, logs it and saves. m_PurchaseInProgress blocks a
 * second purchase until ProcessPurchase or OnPurchaseFailed clears it.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


/// <summary>
/// アプリ内課金の管理
/// </summary>
public class AppPurchaseManager : SingletonMonoBehaviour<AppPurchaseManager>, IStoreListener
{
	private IStoreController m_Controller;
	// Apple specific system for deferred purchases, ie. SourceType = Parental
	private IAppleExtensions m_AppleExtensions;
	/// <summary>
	/// Set when a purchase starts; cleared only in ProcessPurchase and OnPurchaseFailed.
	/// </summary>
	private bool m_PurchaseInProgress;
	private Selectable m_InteractableSelectable;
	private int m_SelectedItemIndex = -1;

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		m_Controller = controller;
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
		// Deferred purchases awaiting approval are routed to OnDeferred, which only logs them.
		m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

		// i follows the position in products.all and also advances for unavailable products, so
		// cost slot i pairs with products.all[i]; an unavailable product leaves its slot
		// unchanged.
		int i = 0;
		foreach (var item in controller.products.all)
		{
			if (item.availableToPurchase) {
				
				// For yen the numeric localizedPrice gets a 円 suffix, e.g. 120 → "120円"; other
				// currencies use the store's formatted price string.
				if (item.metadata.isoCurrencyCode == "JPY") {
					ItemManager.SPECIAL_ITEM_COST [i] = item.metadata.localizedPrice.ToString () + "円";
				} else {
					ItemManager.SPECIAL_ITEM_COST [i] = item.metadata.localizedPriceString;
				}
					
				Debug.Log (String.Join(" - ",
					new[]
					{
						item.definition.id,
						item.metadata.localizedTitle,
						item.metadata.localizedDescription,
						item.metadata.isoCurrencyCode,
						item.metadata.localizedPrice.ToString(),
						item.metadata.localizedPriceString
					}));
			}

			i++;
		}

		// Select first item by default.
		if (m_Controller.products.all.Length > 0) {
			m_SelectedItemIndex = 0;
		}
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		string purchaseItemKey = e.purchasedProduct.definition.id;
		Debug.Log("Purchase Item ID: "+purchaseItemKey);
		Debug.Log("Receipt: " + e.purchasedProduct.receipt);
		// Cleared before granting so the buy methods accept a new purchase once this returns.
		this.m_PurchaseInProgress = false;

		SingletonMonoBehaviour<PopUpManager>.Instance.RemoveOldDefaultPopUp();

		/*アイテムの効果を付与*/
		if (purchaseItemKey == ItemManager.SPECIAL_ITEM_ID [0]) {
			DataManager.BuyStarterSet ();

		}else if(purchaseItemKey == ItemManager.SPECIAL_ITEM_ID [1]){
			DataManager.Buy400Boost ();

		}else if(purchaseItemKey == ItemManager.SPECIAL_ITEM_ID [2]){
			DataManager.Buy2000Boost ();

		}else if(purchaseItemKey == ItemManager.SPECIAL_ITEM_ID [3]){
			DataManager.BuyCamera ();

		}else if(purchaseItemKey == ItemManager.SPECIAL_ITEM_ID [4]){
			DataManager.BuyKSK ();
		}

		AppManager.Instance.Google.LogEvent("BuyItem","Buy",purchaseItemKey,0);
		DataManager.SaveData ();

		// Complete tells Unity IAP the consumable is done so it is not delivered again; the grant
		// has already been saved just above.
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		Debug.Log("Purchase failed: " + item.definition.id);
		Debug.Log(r);
		m_PurchaseInProgress = false;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Billing failed to initialize!");
		switch (error)
		{
		case InitializationFailureReason.AppNotKnown:
			Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.PurchasingUnavailable:
			// Ask the user if billing is disabled in device settings.
			Debug.Log("Billing disabled!");
			break;
		case InitializationFailureReason.NoProductsAvailable:
			// Developer configuration error; check product metadata.
			Debug.Log("No products available for purchase!");
			break;
		}
	}

	public void Awake()
	{
		var module = StandardPurchasingModule.Instance();

		// This mode only affects Unity's fake store used outside real devices.
		module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

		var builder = ConfigurationBuilder.Instance(module);
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_LICENSE_KEY");
		// Each real special item is registered as a consumable under the same id for both the
		// Apple and Google stores.
		for(int i = 0; i < ItemManager.SPECIAL_ITEM_SUM_FOR_REAL ; i++){
			builder.AddProduct(ItemManager.SPECIAL_ITEM_ID[i], ProductType.Consumable, new IDs
				{
					{ ItemManager.SPECIAL_ITEM_ID[i], AppleAppStore.Name},
					{ ItemManager.SPECIAL_ITEM_ID[i], GooglePlay.Name },
				}
			);
		}

		// Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed; until
		// then m_Controller is null and the buy methods cannot run.
		UnityPurchasing.Initialize(this, builder);
	}

	void OnTransactionsRestored(bool success)
	{
		Debug.Log("Transactions restored.:"+success);
	}

	private void OnDeferred(Product item)
	{
		Debug.Log("Purchase deferred: " + item.definition.id);
	}


	public void buyReviveTicket(){
		if (m_PurchaseInProgress == true) {
			return;
		}
		// Buys whichever product is first in products.all.
		m_Controller.InitiatePurchase (m_Controller.products.all [0]);
		m_PurchaseInProgress = true;
	}

	//安心してGoogle側の責任にするために、GUIのボタンにメソッド指定してる
	public void BuyItem(int i){
		if (m_PurchaseInProgress == true) {
			return;
		}
		// i indexes products.all, so each button's argument must match that order.
		m_Controller.InitiatePurchase (m_Controller.products.all [i]);
		m_PurchaseInProgress = true;
	}

	public void restoreItem(){
	}
}
