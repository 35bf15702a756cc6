using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener {
	public static Purchaser Instance;
	/// <summary>
	/// Static, so the store set up in one scene is reused by later Purchaser instances.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	/// <summary>
	/// Starts as the small bag id, so ProcessPurchase recognises that product even before
	/// BuyConsumable sets another.
	/// </summary>
	private static string kProductIDConsumable = "smallsp1";
	private static string kProductIDSmallSpBag = "smallsp1";
	private static string kProductIDMediumSpBag = "middlesp1";
	private static string kProductIDBigSpBag = "bigsp1";
	
	private static string kProductNameAppleSmallSPBag =   "smallSPBag2";
	private static string kProductNameAppleMediumSPBag = "middleSPBag2";
	private static string kProductNameAppleBigSPBag = "bigSPBag2";
	private static string kProductNameApplePlayPromo = "firstBuyersProm";
	private static string kProductNameApplePlayPromo2 = "firstBuyersProm";
	
	private static string kProductNameGooglePlaySmallSPBag =  "smallsp1";
	private static string kProductNameGooglePlayMediumSPBag = "middlesp1";
	private static string kProductNameGooglePlayBigSPBag =    "bigsp1";

	private static string kProductNameGooglePlayPromo = "buyerpromo1";
	private static string kProductNameGooglePlayPromo2 = "buyerpromo2";

	static Action<bool> pt;

    [Header("IAP Buttons")]
    public MarketItem smallSPBagBttn;
    public MarketItem middleSPBagBttn;
    public MarketItem bigSPBagBttn;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// First run: iapAuthorized stays false until OnInitialized. Later instances find the
	/// controller already set and fill in prices at once.
	/// </summary>
	void Start(){
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null) {
			WarcherGame.iapAuthorized = false;
			InitializePurchasing();
		}else{
			WarcherGame.iapAuthorized = true;
			smallSPBagBttn.setIapPrice(getLocalizedPrice(smallSPBagBttn.iapId_Android));
			middleSPBagBttn.setIapPrice(getLocalizedPrice(middleSPBagBttn.iapId_Android));
			bigSPBagBttn.setIapPrice(getLocalizedPrice(bigSPBagBttn.iapId_Android));
		}
	}

	public string getLocalizedPrice(string _id){
		if (IsInitialized ()) {
			return m_StoreController.products.WithID(_id).metadata.localizedPriceString;
		} else {
			// Shown as the price text whenever the store is not ready.
			return "Nulo";
		}
	}

	public void InitializePurchasing() 
	{
		if (IsInitialized()){
			return;
		}
		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Only the Google Play identifiers are registered, and WithID finds only registered
		// products. The three bags are consumable and can be bought again; the promos are
		// non-consumable.
		builder.AddProduct (kProductNameGooglePlaySmallSPBag, ProductType.Consumable);
		builder.AddProduct (kProductNameGooglePlayMediumSPBag, ProductType.Consumable);
		builder.AddProduct (kProductNameGooglePlayBigSPBag, ProductType.Consumable);
		builder.AddProduct (kProductNameGooglePlayPromo, ProductType.NonConsumable);
		builder.AddProduct (kProductNameGooglePlayPromo2, ProductType.NonConsumable);
		
		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}
	
	
	private bool IsInitialized(){
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyConsumable(string _id) {
		// The id is remembered for ProcessPurchase. Only the most recently requested id is
		// credited; any other purchase is logged as unrecognized but still returned as Complete.
		kProductIDConsumable = _id;
		// Buy the consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDConsumable);
	}
	
	
	void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		try{
			if (IsInitialized()) 
			{
				// ... look up the Product reference with the general product identifier and the Purchasing 
				// system's products collection.
				Product product = m_StoreController.products.WithID(productId);
				
				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase) {
					Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
					// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
					// asynchronously.
					m_StoreController.InitiatePurchase (product);
				}else{
					Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}else{
			}
		} catch(Exception){
			
		}
	}

	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized()){
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		
		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer){
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");
			
			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} else {
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}
	
	
	//  
	// --- IStoreListener
	//
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
		
		// Prices are read only after both references are set, since getLocalizedPrice checks
		// IsInitialized.
		WarcherGame.iapAuthorized = true;
		smallSPBagBttn.setIapPrice(getLocalizedPrice(smallSPBagBttn.iapId_Android));
		middleSPBagBttn.setIapPrice(getLocalizedPrice(middleSPBagBttn.iapId_Android));
		bigSPBagBttn.setIapPrice(getLocalizedPrice(bigSPBagBttn.iapId_Android));
	}
	
	
	public void OnInitializeFailed(InitializationFailureReason error) 
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
		
		// The buttons switch to their failed state.
		WarcherGame.iapAuthorized = false;

		smallSPBagBttn.setIapInitFail();
		middleSPBagBttn.setIapInitFail();
		bigSPBagBttn.setIapInitFail();
	}
	
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
	{
		// A consumable product has been purchased by this user.
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
		{
			Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The promotion unlocks its reward; any other product is credited through the market.
			if(args.purchasedProduct.definition.id == kProductNameGooglePlayPromo){
				PromotionManager.Instance.unlockPromotion();
			}else{
				Market.Instance.iapAutorized ();
			}


		}
		else 
		{
			// Or ... an unknown product has been purchased by this user.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		
		// Return a flag indicating wither this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

	}
}
