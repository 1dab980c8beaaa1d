/*
 * Connects the game to the platform billing plugin for in-app purchases and turns store callbacks
 * into game events and state changes. On creation it subscribes to EventManager events, and it
 * starts billing only when online; billingSupportedEvent then requests product data for one fixed
 * list of IDs. The returned list comes back to this class through ItemDescriptionReceived, which
 * keeps the known products in a fixed order and derives the region from the currency. Purchase
 * callbacks go out as ItemPurchased events and return to OnItemPurchased, which routes each result
 * by product ID and game state to UI pages, PlayerPrefs, storage sync and analytics.
 * RestoreTransaction reports six owned products one by one through RestoreTransactionDone to the
 * settings page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A Singleton with a private constructor, so the only instance comes from
/// Singleton&lt;CInAppManager&gt;.Instance, which calls OnInstanceCreated to wire up its events.
/// </summary>
public class CInAppManager : Singleton<CInAppManager>, ISingleton 
{
	//Products to purchase
	public const string PRODUCT_ID_BAG_OF_GOLD       = "10010";
	/// <summary>
	/// Each ID must match a store entry exactly. RequestProductData and ItemDescriptionReceived
	/// look products up by these strings, and OnItemPurchased compares purchase results against
	/// them.
	/// </summary>
	public const string PRODUCT_ID_KIT_OF_GOLD       = "10020";
	public const string PRODUCT_ID_POT_OF_GOLD       = "10060";
	public const string PRODUCT_ID_BOX_OF_GOLD       = "10030";
	public const string PRODUCT_ID_STADIUM_OF_GOLD   = "10040";
	public const string PRODUCT_ID_PLANET_OF_GOLD    = "10050";
	public const string PRODUCT_ID_EPIC_PACK         = "10100";
	public const string PRODUCT_ID_WORLD_CUP_UNLOCK  = "12500";
	public const string PRODUCT_ID_NO_ADS            = "30100_1";
	public const string PRODUCT_ID_ONLY_BATTING      = "30500_1";

	/// <summary>
	/// Silver IDs go in the product request and get their own slots (7 to 10) in
	/// ItemDescriptionReceived. OnItemPurchased has no branch of its own for them, so their results
	/// go to the sale popup or the store page, or else to OnInAppPurchaseResponse.
	/// </summary>
	public const string PRODUCT_ID_KIT_OF_SILVER     = "20020";
	public const string PRODUCT_ID_POT_OF_SILVER     = "20060";
	public const string PRODUCT_ID_BOX_OF_SILVER     = "20030";
	public const string PRODUCT_ID_UNIVERSE_OF_SILVER     = "20050";


	/// <summary>
	/// Ticket pack results go to CDailyBonusGridUI in OnItemPurchased. They are also excluded from
	/// the main-menu sale popup route.
	/// </summary>
	public const string TICKET_PACK_1                   = "40100_1";
	public const string TICKET_PACK_2                   = "40200_1";
	public const string TICKET_PACK_3                   = "40300_1";

	/// <summary>
	/// Purchases of these three IDs unlock a quick match mode, mark ads as removed and set a
	/// DefaultOvers value before the quick match starts.
	/// </summary>
	public const string OVERS_20                        = "50500_1";
	public const string OVERS_5                         = "50200_1";
	public const string OVERS_2                         = "50100_1";



	/// <summary>
	/// These IDs are requested from the store and kept in slots 18 to 27 of the filtered product
	/// list, like the other products. No purchase branch in this class names them.
	/// </summary>
	public const string DUMMY_SILVER_KIT     = "dum111";
	public const string DUMMY_SILVER_POT     = "dum112";
	public const string DUMMY_SILVER_BOX     = "dum113";
	public const string DUMMY_SILVER_UNIVERSE     = "dum114";


	public const string DUMMY_BAG_OF_GOLD       = "dum115";
	public const string DUMMY_KIT_OF_GOLD       = "dum116";
	public const string DUMMY_POT_OF_GOLD       = "dum117";
	public const string DUMMY_BOX_OF_GOLD       = "dum118";

	public const string DUMMY_UNIVERSE_OF_GOLD       = "dum119";



	public const string DUMMY_CARD_PACK             = "dum120";

	//Delegates
	public event InAppPurchaseResponse OnInAppPurchaseResponse;
	/// <summary>
	/// OnInAppPurchaseResponse is raised only from the last else of OnItemPurchased. It passes the
	/// same array that went into ItemPurchased: product ID, success flag, error and transaction ID.
	/// </summary>
	public delegate void InAppPurchaseResponse(object[] a_arrObj);

	/// <summary>
	/// Buffer that ItemDescriptionReceived reuses. It is cleared and refilled on every product
	/// list, then becomes m_productList_IAP.
	/// </summary>
	List<IAPProduct> temperoryList;
	/// <summary>
	/// Null until ItemDescriptionReceived runs. After that it holds only the products found among
	/// the 29 looked-up IDs, in slot order, not in the order the store returned them.
	/// </summary>
	List<IAPProduct> m_productList_IAP;
	/// <summary>
	/// Holds the enum default until a product list arrives. After that it is set from the first
	/// product's currency code, with ETC as the fallback.
	/// </summary>
	PromoCampaign.Regions m_CurrentRegion;
	/// <summary>
	/// Written only for successful purchases that are not the World Cup unlock, together with
	/// m_CurrentProductId, so the two always describe the same last purchase.
	/// </summary>
	string m_CurrentTransactionId;
	string m_CurrentProductId;
	/// <summary>
	/// Set true after every World Cup unlock result, whether or not it succeeded. This class never
	/// sets it back to false.
	/// </summary>
	public bool m_IsComingFromUserInventory;

	//Properties
	public List<IAPProduct> ProductList_IAP {get{return m_productList_IAP;}}
	/// <summary>
	/// False until the billing plugin raises billingSupportedEvent. RequestProductData returns
	/// early while it is false.
	/// </summary>
	bool  m_isBillingSupported;
	public PromoCampaign.Regions CurrentRegion{ get { return m_CurrentRegion; } }
	public bool IsBillingSupported { get{ return m_isBillingSupported; } set{ m_isBillingSupported = value; } }
	public string CurrentTransactionId{ get{ return m_CurrentTransactionId; } }
	public string CurrentProductId{ get{ return m_CurrentProductId; } }

	//======================================================================================================
	// Common APIs
	//======================================================================================================


	#region Singleton Constructor
	/// <summary>
	/// Prevent external Instantiation of thid class.
	/// </summary>
	private CInAppManager()
	{
		
	}
	#endregion

	#region Singleton methods

	/// <summary>
	/// Called once by the singleton base when the instance is first made. The handlers registered
	/// here stay active until OnDisable removes them.
	/// </summary>
	public void OnInstanceCreated ()
	{
		DebugUtils.Log ("InApp Unity : ********OnInstanceCreated*************m_isBillingSupported = " + m_isBillingSupported, 0,  DebugCategory.ALL);

		// Resets billing support so no product request can run before the plugin confirms billing
		// through billingSupportedEvent.
		IsBillingSupported = false;	

		Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.LoginCompleted, OnLoginCompleted);
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.ItemPurchased, OnItemPurchased);
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.ItemDescriptionReceived, ItemDescriptionReceived);

		DebugUtils.Log ("(2) InApp Unity : ********OnInstanceCreated*************m_isBillingSupported = " + m_isBillingSupported, 0,  DebugCategory.ALL);


		// RestoreTransactionDone is both raised and handled by this class. RestoreTransaction
		// raises it, and OnRestoreTransactionDone passes each result on to the settings page.
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.RestoreTransactionDone, OnRestoreTransactionDone);

	
		
		// When offline at creation, nothing starts here. OnLoginCompleted starts billing later if
		// the device is online then.
		if( Singleton<NetworkManager>.Instance.IsOnline )
		{
			InitializeInApp();
			
		}
		

		
		
	}
	
	/// <summary>
	/// A second chance to start billing after login. It runs only online, and only if billing has
	/// not been confirmed or no product list has been stored yet.
	/// </summary>
	private void OnLoginCompleted(object[] a_args)
	{
		if( Singleton<NetworkManager>.Instance.IsOnline )
		{
			// A failed or empty product response sets m_productList_IAP to null, so this condition
			// makes the next login retry the whole setup.
			if( !IsBillingSupported || m_productList_IAP == null )
				InitializeInApp();
		}
	}

	/// <summary>
	/// Subscribes to the plugin's billing-supported event before calling IAP.init. The subscription
	/// must exist before init so the reply is not missed, because that reply is what starts the
	/// product request.
	/// </summary>
	void InitializeInApp()
	{
		
		string m_storeKeyToValidate = null;
		
		m_storeKeyToValidate = "YOUR_GOOGLE_PLAY_PUBLIC_KEY" ;
		
		GoogleIABManager.billingSupportedEvent		+= billingSupportedEvent;
		IAP.init(m_storeKeyToValidate);
	}
	
	/// <summary>
	/// Undoes the subscriptions made in InitializeInApp and OnInstanceCreated. After this,
	/// purchase, product, login and restore events no longer reach this class.
	/// </summary>
	void OnDisable ()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.ItemPurchased, OnItemPurchased);
		Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.ItemDescriptionReceived, ItemDescriptionReceived);
		Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.LoginCompleted, OnLoginCompleted);
		Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.RestoreTransactionDone, OnRestoreTransactionDone);

	}
	//Automatic method calls using event subscription
	void billingSupportedEvent() 
	{
		DebugUtils.Log ("InApp Unity : ********billingSupportedEvent*************Is Billiig   supported called",0,  DebugCategory.ALL);
		
		IsBillingSupported = true;
		RequestProductData();

	}

	/// <summary>
	/// Asks the store for prices and details of every product ID declared above. The reply is sent
	/// as ItemDescriptionReceived so other listeners get the raw list, while this class's own
	/// handler filters it. Any owned item left in the Purchased state is then consumed.
	/// </summary>
	public void RequestProductData()
	{
		if (IsBillingSupported == false){
			DebugUtils.Log("InApp Unity : Billing is not suppored stop GO TO OnInstanceCreated!!!!",0,  DebugCategory.ALL);
			return; 
		}

		// Both arrays list the same IDs in the same order. Either one can be edited alone, but
		// then the two stores would be asked for different product sets.
		string[] productIdentifiers = new string[] {
			
			PRODUCT_ID_BOX_OF_GOLD, PRODUCT_ID_BAG_OF_GOLD, PRODUCT_ID_POT_OF_GOLD, PRODUCT_ID_KIT_OF_GOLD,
			PRODUCT_ID_PLANET_OF_GOLD,PRODUCT_ID_EPIC_PACK,PRODUCT_ID_WORLD_CUP_UNLOCK,PRODUCT_ID_NO_ADS,
			PRODUCT_ID_ONLY_BATTING,

			PRODUCT_ID_KIT_OF_SILVER,PRODUCT_ID_POT_OF_SILVER,PRODUCT_ID_BOX_OF_SILVER,PRODUCT_ID_UNIVERSE_OF_SILVER,

			TICKET_PACK_1,TICKET_PACK_2,TICKET_PACK_3,

			OVERS_20,OVERS_5,OVERS_2,



			DUMMY_SILVER_KIT,

			DUMMY_SILVER_POT,

			DUMMY_SILVER_BOX,

			DUMMY_SILVER_UNIVERSE,



			DUMMY_BAG_OF_GOLD,

			DUMMY_KIT_OF_GOLD,

			DUMMY_POT_OF_GOLD,

			DUMMY_BOX_OF_GOLD,

			DUMMY_UNIVERSE_OF_GOLD,

			DUMMY_CARD_PACK
		}; 
		string[] productIdentifiers_Apple = new string[]{
			
			PRODUCT_ID_BOX_OF_GOLD, PRODUCT_ID_BAG_OF_GOLD ,PRODUCT_ID_POT_OF_GOLD , PRODUCT_ID_KIT_OF_GOLD,
			PRODUCT_ID_PLANET_OF_GOLD,PRODUCT_ID_EPIC_PACK,PRODUCT_ID_WORLD_CUP_UNLOCK,PRODUCT_ID_NO_ADS,
			PRODUCT_ID_ONLY_BATTING,

			PRODUCT_ID_KIT_OF_SILVER,PRODUCT_ID_POT_OF_SILVER,PRODUCT_ID_BOX_OF_SILVER,PRODUCT_ID_UNIVERSE_OF_SILVER,

			TICKET_PACK_1,TICKET_PACK_2,TICKET_PACK_3,

			OVERS_20,OVERS_5,OVERS_2,




			DUMMY_SILVER_KIT,
			
			DUMMY_SILVER_POT,
			
			DUMMY_SILVER_BOX,
			
			DUMMY_SILVER_UNIVERSE,



			DUMMY_BAG_OF_GOLD,
			
			DUMMY_KIT_OF_GOLD,
			
			DUMMY_POT_OF_GOLD,
			
			DUMMY_BOX_OF_GOLD,
			
			DUMMY_UNIVERSE_OF_GOLD,
			
			DUMMY_CARD_PACK

		};
		
		// The Apple array is passed first and the other array second. The callback runs later,
		// when the store replies, not during this call.
		IAP.requestProductData(productIdentifiers_Apple, productIdentifiers, (productList) =>
		                       {
			DebugUtils.Log("InApp Unity : Product list received ", 0 ,DebugCategory.ALL);


			Debug.Log("InApp Unity : Product list received " + productList.Count );


			for (int idx = 0; idx < productList.Count; idx++)
			{
				Debug.Log("InApp Unity : Product list received " + productList[idx].price + " : " + productList[idx].productId);

			}


			// This class's own ItemDescriptionReceived handler receives this list. It replaces
			// m_productList_IAP with a filtered, reordered copy and sets the region, so
			// ProductList_IAP is only ready after this point.
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ItemDescriptionReceived, new object[] { productList });
			
			// Consumes if item was stuck in limbo state
			DebugUtils.Log("InApp Unity : Product status "+IAP.androidPurchasedItems.Count, 0 ,DebugCategory.ALL);
			// The check looks only at purchaseState and not at product ID, so every item in that
			// state is consumed. ItemConsumed carries its ID so listeners can grant it.
			for (int i = 0; i < IAP.androidPurchasedItems.Count; i++) 
			{
				DebugUtils.Log("InApp Unity :  Product status " + IAP.androidPurchasedItems[i].purchaseState, 0 ,DebugCategory.ALL);
				
				if (IAP.androidPurchasedItems[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
				{
					Debug.Log("Consuming product id  =  "+ IAP.androidPurchasedItems[i].productId + " which is already purchased state = " + IAP.androidPurchasedItems[i].purchaseState);
					GoogleIAB.consumeProduct(IAP.androidPurchasedItems[i].productId);
					Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ItemConsumed, new object[] { IAP.androidPurchasedItems[i].productId });
				} 
			}
		});
	}


	/// <summary>
	/// Looks up six products in the plugin's purchased list and raises RestoreTransactionDone once
	/// for each, always in the same order: World Cup, no ads, only batting, then overs 20, 5 and 2.
	/// Each event is either [id, true, null] or [id, false, "Something Went Wrong"].
	/// </summary>
	public void RestoreTransaction ()
	{
		foreach(var item in IAP.androidPurchasedItems)
		{
			

			DebugUtils.Log("IAP.androidPurchasedItems : a_item.productId = " + item.productId, 0 ,DebugCategory.ALL);
		}

		// Find returns null when the ID is absent. The null check that follows treats absence the
		// same as a purchase in any other state, and reports it as not restored.
		GooglePurchase a_WorldCupPurchased = IAP.androidPurchasedItems.Find(item => item.productId == PRODUCT_ID_WORLD_CUP_UNLOCK);

		DebugUtils.Log("a_WorldCupPurchased = " + a_WorldCupPurchased, 0 ,DebugCategory.ALL);
		if (a_WorldCupPurchased != null && a_WorldCupPurchased.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			DebugUtils.Log("a_WorldCupPurchased.purchaseState = " + a_WorldCupPurchased.purchaseState, 0 ,DebugCategory.ALL);
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] { PRODUCT_ID_WORLD_CUP_UNLOCK, true , null });
		}
		else
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] { PRODUCT_ID_WORLD_CUP_UNLOCK, false , "Something Went Wrong" });
		}



		GooglePurchase a_RemoveAdPurchased = IAP.androidPurchasedItems.Find(item => item.productId == PRODUCT_ID_NO_ADS);
		
		DebugUtils.Log("a_WorldCupPurchased = " + a_WorldCupPurchased, 0 ,DebugCategory.ALL);
		if (a_RemoveAdPurchased != null && a_RemoveAdPurchased.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			DebugUtils.Log("PRODUCT_ID_NO_ADS.purchaseState = " + a_RemoveAdPurchased.purchaseState, 0 ,DebugCategory.ALL);
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] { PRODUCT_ID_NO_ADS, true , null });

		}
		else
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] { PRODUCT_ID_NO_ADS, false , "Something Went Wrong" });
		}



		GooglePurchase a_OnlyBattingPurchased = IAP.androidPurchasedItems.Find(item => item.productId == PRODUCT_ID_ONLY_BATTING);
		
		DebugUtils.Log("a_WorldCupPurchased = " + a_WorldCupPurchased, 0 ,DebugCategory.ALL);
		if (a_OnlyBattingPurchased != null && a_OnlyBattingPurchased.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			DebugUtils.Log("PRODUCT_ID_ONLY_BATTING.purchaseState = " + a_OnlyBattingPurchased.purchaseState, 0 ,DebugCategory.ALL);
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] { PRODUCT_ID_ONLY_BATTING, true , null });
			
		}
		else
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] { PRODUCT_ID_ONLY_BATTING, false , "Something Went Wrong" });
		}


		// The three overs products follow the same pattern. An overs product that was consumed or
		// never bought is reported with false and the error text.
		GooglePurchase a_OverSOne = IAP.androidPurchasedItems.Find(item => item.productId == OVERS_20);
		
		DebugUtils.Log("a_Overs_20_Purchased = " + a_OverSOne, 0 ,DebugCategory.ALL);
		if (a_OverSOne != null && a_OverSOne.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			DebugUtils.Log("a_Overs_20_Purchased.purchaseState = " + a_OverSOne.purchaseState, 0 ,DebugCategory.ALL);
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] {OVERS_20, true , null });
		}
		else
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] { OVERS_20, false , "Something Went Wrong" });
		}

		GooglePurchase a_OverSTwo = IAP.androidPurchasedItems.Find(item => item.productId == OVERS_5);
		
		DebugUtils.Log("a_Overs_5_Purchased = " + a_OverSTwo, 0 ,DebugCategory.ALL);
		if (a_OverSTwo != null && a_OverSTwo.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			DebugUtils.Log("a_Overs_5_Purchased.purchaseState = " + a_OverSTwo.purchaseState, 0 ,DebugCategory.ALL);
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] {OVERS_5, true , null });
		}
		else
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] { OVERS_5, false , "Something Went Wrong" });
		}


		GooglePurchase a_OverSThree = IAP.androidPurchasedItems.Find(item => item.productId == OVERS_2);
		
		DebugUtils.Log("a_Overs_2_Purchased = " + a_OverSThree, 0 ,DebugCategory.ALL);
		if (a_OverSThree != null && a_OverSThree.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			DebugUtils.Log("a_Overs_20_Purchased.purchaseState = " + a_OverSThree.purchaseState, 0 ,DebugCategory.ALL);
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] {OVERS_2, true , null });
		}
		else
		{
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.RestoreTransactionDone, new object[] { OVERS_2, false , "Something Went Wrong" });
		}
	}

	/// <summary>
	/// Purchase results are not handled here. The callback packs [productId, didSucceed, error,
	/// transactionId] into an ItemPurchased event, and OnItemPurchased reads that array by
	/// position. Failures are sent as events too, so UI listeners can close or reset after an
	/// error.
	/// </summary>
	public void PurchaseConsumable( string productId )
	{
		IAP.purchaseConsumableProduct(productId, (didSucceed, error, transactionId) =>
		                              {
			DebugUtils.Log("InApp Unity : purchasing product = " + productId + " : didSucceed = " + didSucceed + " : transactionId = " + transactionId, 0 ,DebugCategory.ALL);


			if (!didSucceed)
			{
				DebugUtils.Log("InApp Unity : purchase error: " + error, 0 ,DebugCategory.ALL);

			}
			// The array layout is fixed by OnItemPurchased: index 0 is the product ID, index 1 a
			// bool, index 2 the error and index 3 the transaction ID, which may be null.
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ItemPurchased, new object[] { productId, didSucceed, error, transactionId});

			
		});
	}

	/// <summary>
	/// Works like PurchaseConsumable and builds the same four-item event array, but goes through
	/// the plugin's non-consumable purchase call.
	/// </summary>
	public void PurchaseNonConsumable(string productId)
	{
		DebugUtils.Log("InApp Unity : PurchaseNonConsumable : productId = " + productId , 0 ,DebugCategory.ALL);

		IAP.purchaseNonconsumableProduct(productId, (didSucceed, error, transactionId) =>
		                                 {
			DebugUtils.Log("InApp Unity : purchasing : productId = " + productId + " : didSucceed = " + didSucceed + " : transactionId = " + transactionId , 0 ,DebugCategory.ALL);


			if (!didSucceed)
			{
				DebugUtils.Log("InApp Unity : purchase error: " + error, 0 ,DebugCategory.ALL);
				
			}
			Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ItemPurchased, new object[]{ productId, didSucceed, error, transactionId});
		});
	}

	/// <summary>
	/// Handles every purchase result. The World Cup unlock goes to the page for the current game
	/// state. All other products first record the transaction, update the store page, and then
	/// follow one branch of an if/else-if chain chosen by game state and product ID. Only one of
	/// the sale popup, batting, no-ads, tickets, overs or event branches runs for each result.
	/// </summary>
	private void OnItemPurchased(object[] a_arg)
	{
		DebugUtils.Log("InApp Unity : OnItemPurchased : a_object.Length = " + a_arg.Length , 0 ,DebugCategory.ALL);

		string a_ProductId = a_arg[0].ToString();
		// A direct cast, so index 1 must hold a boxed bool, as the purchase callbacks in this
		// class provide.
		bool a_DidSucceed = (bool)a_arg[1];

		DebugUtils.Log("InApp Unity : OnItemPurchased : a_ProductId : " + a_ProductId + " : " +a_DidSucceed, 0 ,DebugCategory.ALL);
		string a_TransactionId = string.Empty;
		// A null transaction ID, as on some failures, becomes an empty string, so later logging
		// and the stored ID never hold null.
		if(a_arg[3] != null)
		{
			a_TransactionId = a_arg[3].ToString();
		}
		
		DebugUtils.Log("InApp Unity : ===========> OnItemPurchased : a_ProductId = " + a_ProductId + " : a_DidSucceed = " + a_DidSucceed + " : a_TransactionId = " + a_TransactionId, 0 ,DebugCategory.ALL);
		
		if( a_ProductId == PRODUCT_ID_WORLD_CUP_UNLOCK )
		{
			// Only the page for the current state is told. In any other state no page gets the
			// result, but the flag below is still set.
			if( CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE )
			{
				CMainMenuPage a_MainMenu = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum( CUIPage.EUIPageId.MAIN_MENU_PAGE) as CMainMenuPage;
				if( a_MainMenu != null )
				{
					a_MainMenu.OnWorldCupPurchased(a_arg);
				}
			}
			else if( CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_CUP_TRY_AND_BUY_STATE )
			{
				CWorldCupTryAndBuyPage a_WC_TryAndBuyPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum( CUIPage.EUIPageId.WORLD_CUP_TRY_AND_BUY_PAGE) as CWorldCupTryAndBuyPage;
				if( a_WC_TryAndBuyPage != null )
				{
					a_WC_TryAndBuyPage.OnWorldCupPurchased(a_arg);
				}
			}
			else if( CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE )
			{
				CWorldCupFixtureSelectPage a_WC_FixtureSelect = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum( CUIPage.EUIPageId.WORLD_CUP_FIXTURE_SELECT_PAGE) as CWorldCupFixtureSelectPage;
				if( a_WC_FixtureSelect != null )
				{
					a_WC_FixtureSelect.OnWorldCupPurchased(a_arg);
				}
			}
			
			m_IsComingFromUserInventory = true;
			
			
			
		}
		else
		{
			if( a_DidSucceed )
			{
				// Failed purchases leave the previous transaction and product IDs unchanged.
				m_CurrentTransactionId = a_TransactionId;
				m_CurrentProductId     = a_ProductId;
			}

			//For closing the popup in normal store
			if (CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.STORE_STATE)
			{
				if (
					(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox) ||
					(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag) ||
					(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit) ||
					(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot) ||
					(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet) ||
					(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldStadium)
				)
				{
					if (CStorePage_new.Instance != null && MBSingleton<CDynamicPopupPurchaseHandler>.Instance)
					{
						
						CStorePage_new.Instance.selectedGoldButtonId = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_PurchaseItemId;
						DebugUtils.Log("selectedGoldButtonId is ==> " + CStorePage_new.Instance.selectedGoldButtonId, 0, DebugCategory.ALL);


					}
				}
			}
			
			// In the store screen, results are forwarded to the store page unless the Hot Deals
			// tab is selected. This runs in addition to the product branches below, not instead of
			// them.
			if( CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE && CStorePage_new.Instance.m_SelectedTabId != CStorePage_new.EStoreTabId.HotDeals)
			{
				DebugUtils.Log("Current State is StorePage State !!!!!!!!!!", 0, DebugCategory.ALL);					
				if(CStorePage_new.Instance != null)
				{
					CStorePage_new.Instance.OnItemPurchased(a_arg);
				}
				else
				{
					DebugUtils.Log("StorePage Instance is NULL !!!!!!!!!!", 0, DebugCategory.ALL);
					
				}
			}

			// In the main menu, every product except the tickets, no ads and only batting goes to
			// the sale popup. This includes the overs products, so in the main menu the overs
			// branch below does not run for them. For example, buying OVERS_5 in the main menu
			// reaches CSalePopupUI and not the QuickMatchMode_5 code.
			if( CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE
			   && a_ProductId != TICKET_PACK_1 && a_ProductId != TICKET_PACK_2 && a_ProductId != TICKET_PACK_3 && a_ProductId != PRODUCT_ID_NO_ADS && a_ProductId != PRODUCT_ID_ONLY_BATTING)
			{
				DebugUtils.Log("Current State is MAINMENU_STATE State !!!!!!!!!!", 0, DebugCategory.ALL);					
				if(CSalePopupUI.Instance != null)
				{
					CSalePopupUI.Instance.OnItemPurchased(a_arg);
				}
				else
				{
					DebugUtils.Log("MAINMENU_STATE Instance is NULL !!!!!!!!!!", 0, DebugCategory.ALL);
					
				}
			}

			else if(a_ProductId == PRODUCT_ID_ONLY_BATTING)
			{
				DebugUtils.Log("PRODUCT_ID_ONLY_BATTING", 0 ,DebugCategory.ALL);
				string a_Error = string.Empty;
				// Looks up the price and currency for the analytics calls below. It searches the
				// filtered list built by ItemDescriptionReceived.
				IAPProduct a_Product = ProductList_IAP.FirstOrDefault(item => item.productId == a_ProductId);
				DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + a_ProductId + " : a_DidSucceed = " + a_DidSucceed + " : a_Error = " + a_Error, 0 ,DebugCategory.ALL);
				
				if( a_DidSucceed && a_ProductId == PRODUCT_ID_ONLY_BATTING)
				{
					
					// On success the unlock is recorded in four places, in this order: the button
					// is hidden, the CGameFSM flag is set, PlayerPrefs is written, and storage is
					// updated and then synced. The sync reads user data after
					// UpdateGameCollection, so the order matters.
					CMainMenuPage.Instance.m_BuyBattingStarButton.SetActive(false);
					CGameFSM.Instance.m_IsOnlyBattingPurchased = 1;
					PlayerPrefs.SetInt("OnlyBatting_mode", 1 );
					Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserOnlyBattingMode, true);
					Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());
					
					Singleton<CDMOEventPost>.Instance.PostPaymentInfo("batting_star_mode ","1",a_Product.price, a_Product.currencyCode, "batting_star_mode");
					Singleton<ShephzMACalls>.Instance.IAPEventCall("batting_star_mode", a_Product.price);
					
				}
				
			}
			else if( a_ProductId == PRODUCT_ID_NO_ADS )
			{
				
				DebugUtils.Log("Remove ads", 0 ,DebugCategory.ALL);
				
				string a_Error = string.Empty;
				
				IAPProduct a_Product = ProductList_IAP.FirstOrDefault(item => item.productId == a_ProductId);
				
				DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + a_ProductId + " : a_DidSucceed = " + a_DidSucceed + " : a_Error = " + a_Error, 0 ,DebugCategory.ALL);
				
				// Marks ads as removed in the same four places used by the batting unlock, then
				// reports the payment with the product's price and currency.
				if( a_DidSucceed && a_ProductId == PRODUCT_ID_NO_ADS)
				{
					
					CStorePage_new.Instance.RemoveAdsButton.SetActive(false);
					
					
					
					CGameFSM.Instance.m_IsRemoveAdPurchased = 1;
					PlayerPrefs.SetInt("remove_ads", 1 );
					Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserRemoveAd, true);
					Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());
					
					Singleton<CDMOEventPost>.Instance.PostPaymentInfo("No Ads ","1",a_Product.price, a_Product.currencyCode, "ads");
					Singleton<ShephzMACalls>.Instance.IAPEventCall("No Ads", a_Product.price);
					
				}
				
				// Runs on failure too. If ads were removed earlier, through the flag or the saved
				// pref, the main menu button is still hidden.
				if (CGameFSM.Instance.m_IsRemoveAdPurchased == 1 || PlayerPrefs.GetInt("remove_ads") == 1)
				{

					CMainMenuPage.Instance.RemoveAdButton.SetActive(false);
				}

				
				
			}
			else if(a_ProductId == TICKET_PACK_1  ||  a_ProductId == TICKET_PACK_2  ||  a_ProductId == TICKET_PACK_3)
			{


				string a_Error = string.Empty;

				if(CDailyBonusGridUI.Instance != null)
				{
					CDailyBonusGridUI.Instance.OnItemPurchased(a_arg);
				}
				else
				{
					DebugUtils.Log("CDailyBonusGridUI Instance is NULL !!!!!!!!!!", 0, DebugCategory.ALL);
					
				}

						
				
			}
		
			else if( a_ProductId == OVERS_20 || a_ProductId == OVERS_5 || a_ProductId == OVERS_2 )
			{


	            DebugUtils.Log("OversUnlock", 0 ,DebugCategory.ALL);
				
				string a_Error = string.Empty;
				
				IAPProduct a_Product = ProductList_IAP.FirstOrDefault(item => item.productId == a_ProductId);
				
				DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + a_ProductId + " : a_DidSucceed = " + a_DidSucceed + " : a_Error = " + a_Error, 0 ,DebugCategory.ALL);
				
				if( a_DidSucceed )
				{

					if(a_ProductId == OVERS_20)
					{
						DebugUtils.Log("======OVERS_20============", 0 ,DebugCategory.ALL);
						PlayerPrefs.SetInt("QuickMatchMode_20", 1 );
						
						CGameFSM.Instance.m_IsRemoveAdPurchased = 1;
						PlayerPrefs.SetInt("remove_ads", 1 );
						Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserRemoveAd, true);

						Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_20, true);
						Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());

						// The stored default is set per product: OVERS_20 gives 3, OVERS_5 gives 2
						// and OVERS_2 gives 1. It is set just before OnClickQuickMatch, so the
						// match starts with that value.
						PlayerPrefs.SetInt("DefaultOvers", 3);
						CMainMenuPage.Instance.OnClickQuickMatch();

						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("QuickMatch_20","1",a_Product.price, a_Product.currencyCode, "Quick_Match_mode");
						
						Singleton<ShephzMACalls>.Instance.IAPEventCall("QuickMatch_20",  a_Product.price);

					}
					else if(a_ProductId == OVERS_2)
					{
						
						DebugUtils.Log("======OVERS_2============", 0 ,DebugCategory.ALL);
						PlayerPrefs.SetInt("QuickMatchMode_2", 1 );
						
						CGameFSM.Instance.m_IsRemoveAdPurchased = 1;
						PlayerPrefs.SetInt("remove_ads", 1 );
						Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserRemoveAd, true);

						Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_2, true);
						Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());


						PlayerPrefs.SetInt("DefaultOvers", 1);
						CMainMenuPage.Instance.OnClickQuickMatch();

						
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("QuickMatch_2","1",a_Product.price, a_Product.currencyCode, "Quick_Match_mode");
						
						Singleton<ShephzMACalls>.Instance.IAPEventCall("QuickMatch_2",  a_Product.price);
					}
					else if(a_ProductId == OVERS_5)
					{
						DebugUtils.Log("======OVERS_5============", 0 ,DebugCategory.ALL);
						PlayerPrefs.SetInt("QuickMatchMode_5", 1 );
						
						CGameFSM.Instance.m_IsRemoveAdPurchased = 1;
						PlayerPrefs.SetInt("remove_ads", 1 );
						Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserRemoveAd, true);

						Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_5, true);
						Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());


						PlayerPrefs.SetInt("DefaultOvers", 2);
						CMainMenuPage.Instance.OnClickQuickMatch();

						
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("QuickMatch_5","1",a_Product.price, a_Product.currencyCode, "Quick_Match_mode");
						
						Singleton<ShephzMACalls>.Instance.IAPEventCall("QuickMatch_5",  a_Product.price);
					}
				}
				
				
			}

			else
			{


				// Reached for any product that no branch above claims, such as the gold and silver
				// products outside the main menu. The raw array goes to OnInAppPurchaseResponse
				// subscribers, if there are any.
				Debug.Log("Current State is NOT StorePage State !!!!!!!!!!");					
				if(OnInAppPurchaseResponse != null)
				{
					OnInAppPurchaseResponse(a_arg);
				}

			}
		}
	}
	
	/// <summary>
	/// Replaces the product list with the store's reply filtered to known IDs in a fixed order, and
	/// sets the region from the currency. An empty argument array, a first element of the wrong
	/// type or a null list all leave the list null and the region ETC.
	/// </summary>
	void ItemDescriptionReceived(object[] a_arg)
	{
		Debug.Log("InApp Unity : ItemDescriptionReceived************************START********************* ");
		if(a_arg.Length != 0)
		{
			try
			{
				// The cast throws if index 0 is not a List<IAPProduct>. The catch turns that into
				// a null list, so the branch for a null list handles it.
				m_productList_IAP = (List<IAPProduct>)a_arg[0];
			}
			catch(Exception ex)
			{
				Debug.Log("InApp Unity : ItemDescriptionReceived exception = " + ex.ToString());
				m_productList_IAP  = null;
			}
			
			Debug.Log("InApp Unity : ItemDescriptionReceived : m_productList_IAP = " + m_productList_IAP);
			
			if(m_productList_IAP != null)
			{
				
				Debug.Log("InApp Unity : ItemDescriptionReceived : m_productList_IAP.Count = " + m_productList_IAP.Count);

				// The buffer is reused across calls. Clearing it is safe here because
				// m_productList_IAP already points to the newly received list, not to the buffer.
				if(temperoryList == null)
				{
					temperoryList = new List<IAPProduct>();
				}
				else
				{
					temperoryList.Clear();
				}


				IAPProduct a_Item = null;
				
				// The index fixes which ID to look up; the received list is never indexed. At most
				// 29 lookups run, but never more than the number of products received. If the
				// store returns 5 products, only slots 0 to 4 (bag, kit, pot and box of gold, then
				// planet of gold) are searched, and the rest are never added even if they were in
				// the reply.
				for (int i = 0; i < 29 && i < m_productList_IAP.Count; i++)
				{
					// !!!!!!!!!!!!!!!!for new product charge point and other changes
					
					if( i == 0 )
					{
						// ProductList_IAP still returns the received list here, because the
						// reassignment to the buffer happens only after the loop.
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_BAG_OF_GOLD);
					}
					else if( i == 1 )
					{
						
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_KIT_OF_GOLD);
						
					}
					else if( i == 2 )
					{
						
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_POT_OF_GOLD);
						
					}
					
					else if( i == 3 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_BOX_OF_GOLD);
					}
					
					else if( i == 4 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_PLANET_OF_GOLD);
					}
					else if( i == 5 )
					{
						
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_EPIC_PACK);
						
					}
					else if( i == 6 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_WORLD_CUP_UNLOCK);
						
					}
					else if( i == 7)
					{
						
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_KIT_OF_SILVER);
						
					}
					
					else if( i == 8 )
					{
						
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_POT_OF_SILVER);
						
					}
					
					
					else if( i == 9 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_BOX_OF_SILVER);
					}
					
					else if( i == 10 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_UNIVERSE_OF_SILVER);
					}
					
					else if( i == 11 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == TICKET_PACK_1);
					}
					
					else if( i == 12 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == TICKET_PACK_2);
					}

					else if( i == 13 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == TICKET_PACK_3);
					}
					else if( i == 14 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == OVERS_20);
					}
					else if( i == 15 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == OVERS_5);
					}
					else if( i == 16 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == OVERS_2);
					}
					else if( i == 17 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_ONLY_BATTING);
					}

					else if( i == 18 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_SILVER_KIT);
					}
					else if( i == 19 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_SILVER_POT);
					}
					else if( i == 20 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_SILVER_BOX);
					}
					else if( i == 21 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_SILVER_UNIVERSE);
					}

					else if( i == 22 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_BAG_OF_GOLD);
					}
					else if( i == 23 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_KIT_OF_GOLD);
					}
					else if( i == 24)
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_POT_OF_GOLD);
					}
					else if( i == 25 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_UNIVERSE_OF_GOLD);
					}
					else if( i == 26 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_CARD_PACK);
					}
					else if( i == 27 )
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == DUMMY_BOX_OF_GOLD);
					}
					else if (i == 28)
					{
						a_Item = ProductList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_NO_ADS);
					}
					
					// IDs the store did not return are skipped and not stored as null. Later slots
					// then shift down, so an item's position in the final list depends on which
					// earlier IDs were found.
					if(a_Item != null)
					{
						Debug.Log("InApp Unity : Added ItemDescriptionReceived*******Title "+ a_Item.title + " Price = " + a_Item.price);

						temperoryList.Add(a_Item);
						
					}
					
					else{
						Debug.Log("InApp Unity : STOP !!! Product ID not found from the IOS & Google server i = " + i);
					}
				}

				// From here on, ProductList_IAP and the purchase-time price lookups see only the
				// filtered products.
				this.m_productList_IAP = temperoryList;


				for (int i = 0; i < this.m_productList_IAP.Count; i++)
				{
					Debug.Log("InApp Unity : ItemDescriptionReceived*******Title "+ this.m_productList_IAP[i].title + " Price = " + this.m_productList_IAP[i].price);
				}

				DebugUtils.Log("InApp Unity : ItemDescriptionReceived*******************STOP*********** length =  " + a_arg.Length, 0 ,DebugCategory.ALL);

				// Only the first product's currency is checked. For example, a list whose first
				// item is priced in "INR" sets IND. An empty filtered list gives null, which falls
				// to ETC, as does any currency not named here.
				switch (ProductList_IAP.Count > 0 ? ProductList_IAP[0].currencyCode : null)
				{
				case "USD":
					m_CurrentRegion = PromoCampaign.Regions.USA;
					break;
				case "INR":
					m_CurrentRegion = PromoCampaign.Regions.IND;
					break;
				case "GBP":
					m_CurrentRegion = PromoCampaign.Regions.UK;
					break;
				case "AUD":
					m_CurrentRegion = PromoCampaign.Regions.AUS;
					break;
				default:
					m_CurrentRegion = PromoCampaign.Regions.ETC;
					break;
				}
			}
			else
			{
				m_productList_IAP = null;
				m_CurrentRegion   = PromoCampaign.Regions.ETC;
			}
			
		}
		else
		{
			m_productList_IAP = null;
			m_CurrentRegion   = PromoCampaign.Regions.ETC;
			DebugUtils.Log("InApp Unity : ItemDescriptionReceived*******************STOP*********** length =  " + a_arg.Length, 0 ,DebugCategory.ALL);
		}
		
		
	}
	
	/// <summary>
	/// Receives each restore result raised by RestoreTransaction. It reads the product ID and
	/// success flag for logging only, then passes the whole array on to the settings page.
	/// </summary>
	private void OnRestoreTransactionDone(object[] a_arg)
	{
		DebugUtils.Log("InApp Unity : OnRestoreTransactionDone + : a_arg.Length = " + a_arg.Length, 0 ,DebugCategory.ALL);

		string a_ProductId = string.Empty;
		bool a_DidSucceed = false;
		// Arrays shorter than two items keep the empty ID and false. Index 1 is cast directly, so
		// it must be a bool when present.
		if(a_arg.Length >= 2)
		{
			a_ProductId = a_arg[0].ToString();
			a_DidSucceed = (bool)a_arg[1];
		}
		
		DebugUtils.Log("InApp Unity : ===========> OnItemPurchased : a_ProductId = " + a_ProductId + " : a_DidSucceed = " + a_DidSucceed, 0 ,DebugCategory.ALL);


		// If the settings page is not open, the result is only logged, and that restore event is
		// not delivered anywhere else.
		if( CSettingsPage.Instance != null)
		{
			CSettingsPage.Instance.OnRestorePurchasedResponse(a_arg);
		}
		else
		{
			DebugUtils.Log("InApp Unity : CSettingsPage Instance is NULL !!!!!!!!!!", 0 ,DebugCategory.ALL);
		}
		
	}
	#endregion


}
