using UnityEngine;

/// <summary>
/// The settings screen: the sound and music switches, back, and the restore of the player's earlier
/// in-app purchases: the billing service reports each product (CInAppManager.RestoreTransaction),
/// and each one it confirms as bought is unlocked again on this device, the same way buying it
/// unlocks it.
/// </summary>
public class CSettingsPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public static CSettingsPage Instance;

	public UILabel m_RestoreStatusLabel;

	#endregion

	#region DATA_MEMBERS

	private int m_RestoredCount = 0;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.SETTINGS_PAGE;
		Instance = this;
	}

	#endregion

	#region METHODS

	/// <summary>
	/// One product's restore answer: { product id, bought (bool), error }. Only a product the billing
	/// service confirms as bought is unlocked.
	/// </summary>
	public void OnRestorePurchasedResponse(object[] a_Response)
	{
		if (a_Response == null || a_Response.Length < 2)
		{
			return;
		}
		string t_ProductId = a_Response[0].ToString();
		bool t_DidSucceed = (bool)a_Response[1];
		DebugUtils.Log("CSettingsPage : restore " + t_ProductId + " = " + t_DidSucceed);
		if (!t_DidSucceed)
		{
			return;
		}

		CGameFSM t_GameFSM = CGameFSM.Instance;
		switch (t_ProductId)
		{
			case CInAppManager.PRODUCT_ID_WORLD_CUP_UNLOCK:
				t_GameFSM.m_IsWorldCupPurchased = true;
				Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
				break;

			case CInAppManager.PRODUCT_ID_NO_ADS:
				RestoreRemoveAds();
				break;

			case CInAppManager.PRODUCT_ID_ONLY_BATTING:
				t_GameFSM.m_IsOnlyBattingPurchased = 1;
				PlayerPrefs.SetInt("OnlyBatting_mode", 1);
				Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserOnlyBattingMode, true);
				break;

			// The longer quick matches also remove the ads when bought.
			case CInAppManager.OVERS_2:
				PlayerPrefs.SetInt("QuickMatchMode_2", 1);
				RestoreRemoveAds();
				Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_2, true);
				break;

			case CInAppManager.OVERS_5:
				PlayerPrefs.SetInt("QuickMatchMode_5", 1);
				RestoreRemoveAds();
				Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_5, true);
				break;

			case CInAppManager.OVERS_20:
				PlayerPrefs.SetInt("QuickMatchMode_20", 1);
				RestoreRemoveAds();
				Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_20, true);
				break;

			default:
				DebugUtils.Log("CSettingsPage : nothing to restore for " + t_ProductId);
				return;
		}

		m_RestoredCount++;
		Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());
		m_RestoreStatusLabel.text = m_RestoredCount + " PURCHASE(S) RESTORED";
	}

	private void RestoreRemoveAds()
	{
		CGameFSM.Instance.m_IsRemoveAdPurchased = 1;
		PlayerPrefs.SetInt("remove_ads", 1);
		Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserRemoveAd, true);
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnRestorePurchaseClicked()
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			GameFSM.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
			return;
		}
		m_RestoredCount = 0;
		m_RestoreStatusLabel.text = string.Empty;
		Singleton<CInAppManager>.Instance.RestoreTransaction();
	}

	public void OnBackButtonPressed()
	{
		GameFSM.OnSettingsButtonBack();
	}

	/// <summary>
	/// The sound effects switch; the sound manager keeps it in PlayerPrefs.
	/// </summary>
	public void OnSoundButtonClicked()
	{
		CGameSoundManager t_SoundManager = CGameSoundManager.GetSoundManagerInstance();
		t_SoundManager.m_PlaySound = !t_SoundManager.m_PlaySound;
		GameFSM.OnOptionsButtonClicked();
	}

	/// <summary>
	/// The music switch: the menu music stops when it goes off and starts again when it comes on.
	/// </summary>
	public void OnMusicButtonClicked()
	{
		CGameSoundManager t_SoundManager = CGameSoundManager.GetSoundManagerInstance();
		t_SoundManager.m_PlayMusic = !t_SoundManager.m_PlayMusic;
		if (t_SoundManager.m_PlayMusic)
		{
			t_SoundManager.PlayBackgroundMusic();
		}
		else
		{
			t_SoundManager.StopBackgroundMusic();
		}
		GameFSM.OnOptionsButtonClicked();
	}

	#endregion
}
