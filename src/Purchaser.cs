/*
 * Connects the game to Unity IAP. It registers the product ids, starts purchases, and turns each
 * completed transaction into a reward through UserDataManager. Initialization is asynchronous, so
 * OnInitialized must run before BuyProductID or RestorePurchase can do anything; until then both
 * only log. The controller and provider are static, so every Purchaser instance shares one store.
 */
using System ;
using UnityEngine ;
using UnityEngine.Purchasing ;

public class Purchaser : MonoBehaviour, IStoreListener {
	/// <summary>
	/// Set only in OnInitialized; both must be non-null for IsInitialized to report true.
	/// </summary>
	private static IStoreController storeController;
	private static IExtensionProvider extensionProvider;

	/// <summary>
	/// Each id is used unchanged on both the Apple and Google stores and is matched again in
	/// ProcessPurchase.
	/// </summary>
	public const string productId1 = "fliptherocket_double_coin";
	public const string productId2 = "fliptherocket_unique_pack";
	public const string productId3 = "fliptherocket_legendary_pack";
	public const string productId4 = "fliptherocket_noads";

	private static System.Action<bool> gk ;

	void Start(){
		InitializePurchasing ();
	}

	private bool IsInitialized(){
		return storeController != null && extensionProvider != null ;
	}

	public void InitializePurchasing(){
		if(IsInitialized())
		{
			return ;
		}
		var module = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(module);
		builder.AddProduct(productId1, ProductType.Consumable , new IDs{{productId1, AppleAppStore.Name}, {productId1, GooglePlay.Name}});
		builder.AddProduct(productId2, ProductType.Consumable , new IDs{{productId2, AppleAppStore.Name}, {productId2, GooglePlay.Name}});
		builder.AddProduct(productId3, ProductType.Consumable , new IDs{{productId3, AppleAppStore.Name}, {productId3, GooglePlay.Name}});
		builder.AddProduct(productId3, ProductType.Consumable , new IDs{{productId3, AppleAppStore.Name}, {productId3, GooglePlay.Name}});
		builder.AddProduct(productId4, ProductType.Consumable , new IDs{{productId4, AppleAppStore.Name}, {productId4, GooglePlay.Name}});
		// Returns at once; the outcome arrives later through OnInitialized or OnInitializeFailed
		// on this object.
		UnityPurchasing.Initialize (this, builder);
	}

	public void BuyProductID(string productId){
		try {
			if (IsInitialized())
			{
				Product product = storeController.products.WithID(productId);

				// A missing id or a product the store reports as unavailable only logs, and
				// nothing is bought.
				if(product != null && product.availableToPurchase)
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'" , product.definition.id));
					// Starts the store flow; success is reported to ProcessPurchase, and failure
					// or cancellation to OnPurchaseFailed.
					storeController.InitiatePurchase(product);
				}
				else
				{
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		}catch (Exception e){
			Debug.Log ("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}

	public void RestorePurchase() {
		if(!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		// Restoring is attempted only on iOS and macOS players; other platforms just log.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log("RestorePurchases started ...");
		
			var apple = extensionProvider.GetExtension<IAppleExtensions>();
			// The callback's flag only reports whether the restore succeeded; restored items
			// themselves arrive through ProcessPurchase like new purchases.
			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}else{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public void OnInitialized (IStoreController sc, IExtensionProvider ep)
	{
		Debug.Log ("OnInitialized : PASS");
		// storeController와 extension provider 넘겨주는부분
		storeController = sc;
		extensionProvider = ep;
	}

	public void OnInitializeFailed (InitializationFailureReason reason)
	{
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + reason);
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		// 구매 성공시
		switch (args.purchasedProduct.definition.id) {
		case productId1:
			UserDataManager.Instance.SetDoubleCoin ();
			break;
		case productId2:
			UserDataManager.Instance.SetUniquePack ();
			break;
		case productId3:
			UserDataManager.Instance.SetLegendaryPack ();
			break;
		case productId4:
			UserDataManager.Instance.SetNoAds ();
			break;
		}

		// Complete tells Unity IAP the transaction is finished, so it is not delivered again; the
		// reward must therefore already be granted above.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
