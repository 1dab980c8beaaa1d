/*
 * A persistent Unity component receives ad and wallet callbacks as string messages and republishes
 * them as static C# events. Each receiver method logs, checks whether its event has any
 * subscriber, and either invokes it or logs that it is empty. AdmofiAndroid.assignListeners is
 * what fills these events, so callbacks arriving before it runs are only logged and then dropped.
 * The two wallet-data receivers first split one payload string on an "_admw_" separator into appID
 * and amount.
 */
using UnityEngine;

public class AdmofiAndroidManager : MonoBehaviour {

		// ================================================================
		///	This Manager class takes care of the different types of 
		/// Delegates which are passed to AdmofiAndroid class as AdmofiAndroid.assignListeners()
		// ================================================================

		public delegate void onAdmAdLoadedEvent(string appID);
		/// <summary>
		/// Events are static, so subscriptions are shared by every manager instance and outlive any
		/// one of them; an event with no subscribers is null, which each receiver checks before
		/// invoking.
		/// </summary>
		public static event onAdmAdLoadedEvent updateOnLoad;
	
		public delegate void onAdmAdReadyEvent(string appID);
		public static event onAdmAdReadyEvent updateOnReady;
	
		public delegate void onAdmErrorNoNetworkEvent(string appID);
		public static event onAdmErrorNoNetworkEvent updateOnNoNetwork;
	
		public delegate void onAdmExceptionEvent(string appID);
		public static event onAdmExceptionEvent updateOnException;
	
		public delegate void onAdmIllegalHttpStatusCodeEvent (string appID);
		public static event onAdmIllegalHttpStatusCodeEvent updateOnIllHttp;
	
		public delegate void onAdmAdClickedEvent(string appID);
		public static event onAdmAdClickedEvent updateOnClick;
	
		public delegate void onAdmCompletedEvent(string appID);
		public static event onAdmCompletedEvent updateOnCompl;
	
		public delegate void onAdmNoAdEvent(string appID);
		public static event onAdmNoAdEvent updateOnNoAd;

	// ================================================================
	/// Wallet delegates 
	// ================================================================

		public delegate void onAdmWalletTransactionSuccessEvent(string appID,string amount);
		public static event onAdmWalletTransactionSuccessEvent updateOnAdmWalletTransactionSuccess;

		public delegate void onAdmWalletGetStatusEvent(string appID,string amount);
		public static event onAdmWalletGetStatusEvent updateOnAdmWalletGetStatus;
	
		public delegate void onAdmWalletExceptionEvent(string appID);
		public static event onAdmWalletExceptionEvent updateOnAdmWalletException;
	
		public delegate void onAdmWalletFailedEvent (string appID);
		public static event onAdmWalletFailedEvent updateOnAdmWalletFailed;

	
	// ================================================================
	///	 Constructor
	// ================================================================

		static AdmofiAndroidManager ()
		{
			Debug.Log("AdmofiAndroidManager: Constructor Called");
		}
		
		void Awake ()
		{
			// Renames the GameObject to the class name, "AdmofiAndroidManager", giving it a fixed
			// name however it was placed in the scene.
			gameObject.name = (GetType().ToString());
			// Keeps the receiver from being destroyed on scene changes, so later callbacks still
			// have an object to land on.
			DontDestroyOnLoad(this);
		}

	// ================================================================
	///	Handle the Callback events forwarded from Admofi Library
	// ================================================================

		public void onAdmAdLoaded(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmAdLoaded Fired --"+appId);
				// With no subscriber the callback is only logged, not queued for handlers added
				// later.
				if (updateOnLoad != null)
			{
				updateOnLoad(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnLoad is empty--"+appId);}
		}

		public void onAdmAdReady(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmAdReadyEvent Fired--"+appId);
				if (updateOnReady != null)
			{
				updateOnReady(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnReady is empty--"+appId);
			}
		}

		
		
		public void onAdmErrorNoNetwork(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmErrorNoNetworkEvent Fired--"+appId);
				if (updateOnNoNetwork != null)
			{
				updateOnNoNetwork(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnNoNetwork is empty--"+appId);
			}
		}

		public void onAdmException(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmException Fired "+appId);
				if (updateOnException != null)
			{
				updateOnException(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnException is empty "+appId);
			}
		}

		public void onAdmIllegalHttpStatusCode(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmIllegalHttpStatusCodeEvent Fired--"+appId);
				if (updateOnIllHttp != null)
			{
				updateOnIllHttp(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnIllHttp is empty--"+appId);
			}
		}

		public void onAdmAdClicked(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmAdClickedEvent Fired--"+appId);
				if (updateOnClick != null)
			{
				updateOnClick(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnClick is empty--"+appId);
			}
		}

		public void onAdmCompleted(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmCompletedEvent Fired--"+appId);
				if (updateOnCompl != null)
			{
				updateOnCompl(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnCompl is empty--"+appId);
			}
		}
		
		public void onAdmNoAd(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmNoAdEvent Fired--"+appId);
				if (updateOnNoAd != null)
			{
				updateOnNoAd(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnNoAd is empty--"+appId);
			}
		}  

	// ================================================================
	/// Wallet Callback Events forwarded from AdmofiUnityPlugin.java
	// ================================================================

		public void onAdmWalletTransactionSuccess(string data)
		{
			Debug.Log("AdmofiAndroidManager: onAdmWalletTransactionSuccessEvent Fired--"+data);
			// data must be non-null when a subscriber exists, since Split is called on it
			// directly; the status receiver below checks for null first.
			if (updateOnAdmWalletTransactionSuccess != null)
			{
			string appID=string.Empty;
			string amount = string.Empty;
			// The payload is appID, separator, amount; e.g. "game1_admw_50" splits to ["game1",
			// "50"].
			string[] array = new string[]{"_admw_"};
			string[] temp = data.Split(array,System.StringSplitOptions.None);

				// Any other part count, such as no separator (one part) or a repeated separator
				// (three parts), leaves both values empty, yet subscribers are still invoked with
				// the empty strings.
				if(temp != null && temp.Length == 2)
				{
				appID = temp[0];
					amount = temp[1];
				}
								
				updateOnAdmWalletTransactionSuccess(appID ,amount);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnAdmWalletTransactionSuccess is empty--"+data);
			}
		}

		public void onAdmWalletGetStatus(string data)
		{
			Debug.Log("AdmofiAndroidManager: onAdmWalletGetStatusEvent Fired--"+data);
			// A null payload takes the else branch and is only logged, the same as having no
			// subscriber.
			if (updateOnAdmWalletGetStatus != null && data != null)
			{
				
				string appID=string.Empty;
				string amount = string.Empty;
				string[] array = new string[]{"_admw_"};
				string[] temp = data.Split(array,System.StringSplitOptions.None);
				
				if(temp != null && temp.Length == 2)
				{
					appID = temp[0];
					amount = temp[1];
				}

				updateOnAdmWalletGetStatus(appID ,amount);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnAdmWalletGetStatus is empty--"+data);
			}
		}


		public void onAdmWalletException(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmWalletExceptionEvent Fired--"+appId);
			// Exception and failure wallet events pass the raw string through with no splitting.
			if (updateOnAdmWalletException != null)
			{
				updateOnAdmWalletException(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnAdmWalletException is empty--"+appId);
			}
		}

		public void onAdmWalletFailed(string appId)
		{
			Debug.Log("AdmofiAndroidManager: onAdmWalletFailedEvent Fired--"+appId);
			if (updateOnAdmWalletFailed != null)
			{
				updateOnAdmWalletFailed(appId);
			} else {
				Debug.Log("AdmofiAndroid Unity: Event updateOnAdmWalletFailed is empty--"+appId);
			}
		}
}
