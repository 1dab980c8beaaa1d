/*
 * Wraps a Java-side ad plugin object for a Unity Android build: the static constructor fetches the
 * plugin instance once, and each public request method forwards its arguments to a named Java
 * method on that instance. Every method that touches the plugin first returns early when not
 * running on Android, so the shared static handle is only used where the constructor has set it.
 * Events travel the other way: assignListeners subscribes this class's static handlers to the
 * static events of AdmofiAndroidManager, which raises them. Several handlers log and pass the ID
 * on to CAdsManager.m_Instance, the ready handler posts an analytics action instead, and the rest
 * only log.
 */
using UnityEngine;


/// <summary>
/// Placement values are cast to int before being sent to Java; DEFAULT and CENTER share 0, so the
/// Java side receives the same number for both.
/// </summary>
public enum AdmofiAdPlacement
{
	AD_PLACEMENT_DEFAULT		= 00,
	AD_PLACEMENT_CENTER         = 00,
	AD_PLACEMENT_TOP_LEFT       = 01,
	AD_PLACEMENT_TOP_CENTER     = 02,
	AD_PLACEMENT_TOP_RIGHT      = 03,
	AD_PLACEMENT_BOTTOM_LEFT    = 04,
	AD_PLACEMENT_BOTTOM_CENTER  = 05,
	AD_PLACEMENT_BOTTOM_RIGHT   = 06
}

/// <summary>
/// Sizes are only sent by the three-argument createBanner overload; BANNER_SIZE_DEFAULT and BANNER
/// share 0 and reach Java as the same value.
/// </summary>
public enum AdmofiBannerAdSize
{
    BANNER_SIZE_DEFAULT			= 0,
	BANNER					    = 0,
	BANNER_SIZE_320x50			= 1,
	BANNER_SIZE_300x250			= 2,
	BANNER_SIZE_468x60			= 3,
	BANNER_SIZE_728x90			= 4
}

public class AdmofiAndroid  {


		/// <summary>
		/// Shared Java plugin instance, set once by the static constructor; it stays null off
		/// Android, which is why each caller repeats the platform check before using it.
		/// </summary>
		private static AndroidJavaObject _plugin;

	// ================================================================
	///	 AdmofiAndroid Class's Constructor
	// ================================================================

	static AdmofiAndroid ()
	{
		// Off Android there is no Java runtime to reach, so the constructor leaves _plugin null
		// and every other method must guard against that itself.
		if (Application.platform != RuntimePlatform.Android) {
						return;
				}


		Debug.Log("AdmofiAndroid: Constructor Called");

		// The using block disposes only the class handle; the object returned by the static
		// instance() call is kept in _plugin for all later calls.
		using (var pluginClass = new AndroidJavaClass("com.admofi.sdk.lib.and.unity.AdmofiUnityPlugin")) {
						_plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
				}


      }

	// ================================================================
	///	Sets the callback functions,
	/// Handlers to Manager Class
	// ================================================================

	public static void assignListeners() 
	{
		// Uses += without removing earlier subscriptions, so calling this twice makes each handler
		// run twice per event; unlike the other methods it has no platform check and runs on any
		// platform.
		Debug.Log("AdmofiAndroid: assignListeners Called");
		


			AdmofiAndroidManager.updateOnLoad       += onAdmAdLoadedEvent; 	
			AdmofiAndroidManager.updateOnReady      += onAdmAdReadyEvent; 
			AdmofiAndroidManager.updateOnCompl     	+= onAdmCompletedEvent; 
			AdmofiAndroidManager.updateOnClick      += onAdmAdClickedEvent; 
			AdmofiAndroidManager.updateOnNoAd       += onAdmNoAdEvent; 
			AdmofiAndroidManager.updateOnNoNetwork  += onAdmErrorNoNetworkEvent; 
			AdmofiAndroidManager.updateOnException	+= onAdmExceptionEvent;	
			AdmofiAndroidManager.updateOnIllHttp	+= onAdmIllegalHttpStatusCodeEvent;	

			// The wallet events carry two strings; the manager splits the raw callback payload
			// into appID and amount before these handlers see them.
			AdmofiAndroidManager.updateOnAdmWalletTransactionSuccess    += onAdmWalletTransactionSuccessEvent;
			AdmofiAndroidManager.updateOnAdmWalletGetStatus				+= onAdmWalletGetStatusEvent;
			AdmofiAndroidManager.updateOnAdmWalletException				+= onAdmWalletExceptionEvent;	
			AdmofiAndroidManager.updateOnAdmWalletFailed				+= onAdmWalletFailedEvent;


	}

	// ================================================================
	/// Wallet Callback Events that are fired and forwarded through
	/// AdmofiUnityPlugin Java to these functions
	// ================================================================
	public static void onAdmWalletTransactionSuccessEvent(string appID, string amount) 
	{
		// The wallet handlers only log; no game state is changed by them here.
		Debug.Log("AdmofiAndroid: OnAdmWalletTransactionSuccessEvent fired with appID::"+appID + " ::: "+amount);

	}
	public static void onAdmWalletGetStatusEvent(string appID, string amount) 
	{
		Debug.Log("AdmofiAndroid: onAdmWalletGetStatusEvent fired with appID"+appID + " ::: "+amount);
	}
	public static void onAdmWalletExceptionEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid: onAdmWalletExceptionEvent fired with appID"+appID);
	}
	public static void onAdmWalletFailedEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid: onAdmWalletFailedEvent fired with appID"+appID);
	}


	// ================================================================
	/// Function to Initialize the library with the AppIDs
	/// Log the stuff
	// ================================================================

	public static void assignAppIDs(string mAppIDs) 
	{
			if (Application.platform != RuntimePlatform.Android) {
			return;
						}

		Debug.Log("AdmofiAndroid: assignAppIDs Called");		
		
			// The Java mInit receives a null first argument followed by the ID string, passed
			// unchanged as one value.
			_plugin.Call ("mInit", null, mAppIDs);

	}
	
	// ================================================================
	/// Function to set the AdPartnerID
	// ================================================================
	
	public static void setpartnerid(string adPartnerID)
	{
			if (Application.platform != RuntimePlatform.Android) {
			return;
						}

		Debug.Log("AdmofiAndroid: setpartnerid called");	
		
			// The partner ID goes to Java as a single string argument.
			_plugin.Call ("setPartnerID", adPartnerID);
 
	}
    // ================================================================
    /// Function to Show banner,No dimension define
    // ================================================================

    public static void createBanner(string adUnitId, AdmofiAdPlacement position)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("UnityAds : AdmofiAndroid: createBanner called");

        // Enums must be cast to int so the Java method gets a plain integer; for example
        // AD_PLACEMENT_BOTTOM_CENTER arrives as 5. This overload sends two arguments and no size.
        _plugin.Call("showBannerAd", new object[] {adUnitId,(int)position});


    }

    // ================================================================
    /// Function to Show banner with the given dimension
    // ================================================================

    public static void createBanner(string adUnitId, AdmofiAdPlacement position, AdmofiBannerAdSize dimension)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("UnityAds : AdmofiAndroid: createBanner called");

		// Three arguments: a banner at AD_PLACEMENT_TOP_LEFT with BANNER_SIZE_300x250 reaches Java
		// as (adUnitId, 1, 2).
		_plugin.Call("showBannerAd", new object[] {adUnitId,(int)position, (int) dimension});


    }

	// ================================================================
	/// Function to Request the server for NativeAds
	// ================================================================
	
	public static void requestNativeAd(string adUnitId) 
	{
		if (Application.platform != RuntimePlatform.Android) {
			return;
						}

		Debug.Log("AdmofiAndroid: requestNativeAd Called");

		_plugin.Call ("requestNativeAd",adUnitId);

	}

    // ================================================================
    /// Functions to Hide the banner if shouldHide=True
    // ================================================================

    public static void hideBanner(string adUnitId, bool shouldHide)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("UnityAds : AdmofiAndroid: hideBanner Called " + shouldHide);

        // shouldHide is boxed into the argument array and reaches Java as a boolean next to the
        // unit ID.
        _plugin.Call("hideBannerAd", new object[] {adUnitId,shouldHide});

    }
    // ================================================================
    /// Functions to Destroy the banner
    // ================================================================
    
    public static void destroyBanner(string adUnitId)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        Debug.Log("AdmofiAndroid: destroyBanner Called");


		_plugin.Call("destroyBannerAd", adUnitId);

    }


    // ================================================================
    /// Function to Request the server for Interstitial Ads
    // ================================================================

    public static void requestInterstitalAd(string adUnitId)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
    

        Debug.Log("AdmofiAndroid: requestInterstitalAd Called-- "+adUnitId);

        // Requesting and showing are separate calls: this only asks for an interstitial, and
        // showInterstitalAd must be called later with the same ID to display it.
        _plugin.Call("requestInterstitalAd",adUnitId);

    }

	// ================================================================
	/// Function to Request the server for Incentivise Ads
	// ================================================================
	
	public static void requestIncentiviseAd(string adUnitId) 
	{
		if (Application.platform != RuntimePlatform.Android) {
			return;
						}


		Debug.Log("AdmofiAndroid: requestIncentiviseAd Called");

		// Like the interstitial path, this only requests; display needs a separate show call with
		// the same ID.
		_plugin.Call ("requestIncentiviseAd",adUnitId);
	
	}

    // ================================================================
    /// Function to Wallet ops
    // ================================================================


		public static void getWalletStatus(string adUnitId)
		{
			if (Application.platform != RuntimePlatform.Android) {
			return;
						}

			// The status result comes back through onAdmWalletGetStatusEvent once the manager
			// raises updateOnAdmWalletGetStatus.
			Debug.Log("AdmofiAndroid: requestInterstitalAd Called");

			_plugin.Call ("getWalletStatus",adUnitId);

		}


		public static void addToWallet(string adUnitId,string currencyName,int amount)
		{
			if (Application.platform != RuntimePlatform.Android) {
			return;
						}

		Debug.Log("AdmofiAndroid: requestInterstitalAd Called");

		// The amount is boxed as an int and no check on its sign or zero is done here, so such
		// values reach Java unchanged.
		_plugin.Call ("addToWallet",adUnitId,currencyName,amount);
		
		}


		public static void consumeFromWallet(string adUnitId,string currencyName,int amount)
		{
			if (Application.platform != RuntimePlatform.Android) {
			return;
						}


			Debug.Log("AdmofiAndroid: requestInterstitalAd Called");

			// Takes the same three arguments as addToWallet, with the same lack of checks on
			// amount.
			_plugin.Call ("consumeFromWallet",adUnitId,currencyName,amount);
		
		}

	// ================================================================
	/// Function to Display the Interstitial banner when it is ready
	// ================================================================

		public static void showInterstitalAd(string adUnitId)
		{
			if (Application.platform != RuntimePlatform.Android) {
			return;
						}

			Debug.Log("Inside AdmofiAndroid Show Interstitial--"+adUnitId);

			// The wrapper keeps no record of whether an ad is ready and forwards the show call
			// regardless.
			_plugin.Call ("showInterstitalAd",adUnitId);
		
		}

	// ================================================================
	/// Function to Display the Incentivise AD when it is ready
	// ================================================================
	
	public static void showIncentiviseAd(string adUnitId) 
	{
		if (Application.platform != RuntimePlatform.Android) {
			return;
						}

		Debug.Log("Inside AdmofiAndroid Show Interstitial");

		_plugin.Call ("showInterstitalAd",adUnitId);
		
	}
	// ================================================================
	/// Callback Events that is fired and forwarded through
	/// AdmofiUnityPlugin Java to these functions
	// ================================================================

	public static void onAdmAdLoadedEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid: onAdmAdLoadedEvent fired with appID"+appID);
		// CAdsManager.m_Instance is dereferenced without a check, so it must exist before any
		// loaded callback arrives.
		CAdsManager.m_Instance.onAdmAdLoaded(appID);
	}
	public static void onAdmAdReadyEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid inside unity: onAdmAdReadyEvent fired with appID"+appID);
		
		// No call to CAdsManager here: the ID is matched in order against fixed placement ID
		// strings, and the first match posts a fill_received action with a readable label, e.g.
		// the first banner ID posts ("fill_received", "Banner_ID_1"). An unmatched ID posts
		// nothing, and a null appID throws on Equals.
		if(appID.Equals("YOUR_ADMOFI_GAME_LAUNCH_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "Game Launch");
		}
		else if(appID.Equals("YOUR_ADMOFI_GAME_EXIT_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "game exit");
		}
		else if(appID.Equals("YOUR_ADMOFI_POST_MENU_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "post menu");
		}
		else if(appID.Equals("YOUR_ADMOFI_OVER_COMPLETE_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "Over Complete");
		}
		else if(appID.Equals("YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "Over Complete Quick Match");
		}
		else if(appID.Equals("YOUR_ADMOFI_INNINGS_COMPLETE_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "Innings Complete");
		}
		else if(appID.Equals("YOUR_ADMOFI_MATCH_COMPLETE_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "Match Complete");
		}
		else if(appID.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "Back to Main Menu");
		}
		else if(appID.Equals("YOUR_ADMOFI_BANNER_1_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received","Banner_ID_1");
		}
		else if(appID.Equals("YOUR_ADMOFI_BANNER_2_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "Banner_ID_2");
		}
		else if(appID.Equals("YOUR_ADMOFI_BANNER_3_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "Banner_ID_3");
		}
		else if(appID.Equals("YOUR_ADMOFI_BANNER_4_ID"))
		{
			Singleton<CDMOEventPost>.Instance.PostAdPlacementAction ("fill_received", "Banner_ID_4");
		}

	}
	public static void onAdmErrorNoNetworkEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid: onAdmErrorNoNetworkEvent fired with appID"+appID);
		// Follows the same pattern as the loaded handler: log, then hand the ID to the ads
		// manager, which must already exist.
		CAdsManager.m_Instance.onAdmErrorNoNetwork(appID);
	}
	/// <summary>
	/// This handler and the exception handler below only log. No game code sees these events.
	/// </summary>
	public static void onAdmIllegalHttpStatusCodeEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid: onAdmIllegalHttpStatusCodeEvent fired with appID"+appID);
	}
	public static void onAdmAdClickedEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid: onAdmAdClickedEvent fired with appID"+appID);
		// Clicks are forwarded by ID so the ads manager can tell which placement was tapped.
		CAdsManager.m_Instance.onAdmAdClicked(appID);
	}
	
	public static void onAdmCompletedEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid: onAdmCompletedEvent fired with appID"+appID);
		// Completion is forwarded by ID to the ads manager, same as the other routed handlers.
		CAdsManager.m_Instance.onAdmCompleted(appID);
	}

	public static void onAdmNoAdEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid: onAdmNoAdEvent fired with appID"+appID);
		// No-fill reports for the ID go to the ads manager; nothing is posted to analytics here,
		// unlike the ready path.
		CAdsManager.m_Instance.onAdmNoAd(appID);
	}

	public static void onAdmExceptionEvent(string appID) 
	{
		Debug.Log("AdmofiAndroid: onAdmExceptionEvent fired with appID"+appID);
	}




}
