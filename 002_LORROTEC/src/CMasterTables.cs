/*
 * Singleton front for static game data: player catalogue lookups and filters over the list held by
 * MasterTableData.Instance, and prices drawn from EconomyValues. It also stores the A/B test name
 * received from a JSON callback, shows the update-required popup and runs the saved-login step
 * after asset bundles load. OnInstanceCreated must run before any lookup, since it creates the
 * MasterTableData those lookups read.
 */
using UnityEngine;
using System.Collections.Generic;
 
using System.Linq;
using System.Text;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

public class CMasterTables : Singleton<CMasterTables>, ISingleton
{
	
	#region singleton class boilerplate
	
	CMasterTables() {}
	
	#endregion
	
	CGameFSM m_GameFSM;
	/// <summary>
	/// Fetched from CGameFSM.Instance on first use and cached after that.
	/// </summary>
	CGameFSM GameFSM
	{
		get
		{
			if(m_GameFSM == null)
			{
				m_GameFSM = CGameFSM.Instance;
			}
			
			return m_GameFSM;
		}
	}
	
	private bool m_bHaveMastersLoadedOnce = false;
	public bool HaveMastersLoadedOnce
	{
		get { return m_bHaveMastersLoadedOnce; }
		set { m_bHaveMastersLoadedOnce = value; }
	}
	

	public EconomyValues EconomyValuesInstance
	{
		get
		{
			return EconomyValues.Instance;
		}
	}
	
	/// <summary>
	/// Empty until LoadABTestDataCallBack runs.
	/// </summary>
	string m_strCurrentABTest = string.Empty;
	public string CurrentABTest
	{
		get
		{
			return m_strCurrentABTest;
		}
	}
	const string m_AbusiveDataFileName = "AbusiveDataFile"; 
	
	AbusiveData m_objAbusiveData;
	
	public void OnInstanceCreated()
	{
		MasterTableData.Instance = new MasterTableData();
		VersionData.Instance = null;
	}
	
	/// <summary>
	/// Parses the JSON reply and stores the A/B test name before notifying the state machine, so
	/// CurrentABTest is already set when the state machine reacts.
	/// </summary>
	public void LoadABTestDataCallBack(string a_strData)
	{
		DebugUtils.Log(a_strData,5,DebugCategory.ALL);

		
		JSON cJSON = new JSON(a_strData);
		m_strCurrentABTest = (string)cJSON[StorageManager.KEY_AB_TEST_VERSION];

		DebugUtils.Log("Current AB Test Name is : " + CurrentABTest,5,DebugCategory.ALL);

		GameFSM.PostABTestDataReceived();


	}
	
	/// <summary>
	/// The page handed to this callback must be a CGameVersionCheckPopupPage.
	/// </summary>
	void ShowGameVersionCheckPopup(CUIPage a_page)
	{
		string tText = "You need to download the latest version to continue playing.";
  
		(a_page as CGameVersionCheckPopupPage).ShowPopUp(tText,"Update Available!");
	}
	
	public void ShowUpdateRequiredMessage()
	{
		CUIManager.Instance.AddPage(CUIPage.EUIPageId.GAME_VERSION_CHECK_POPUP, ShowGameVersionCheckPopup);
	}
	
	/// <summary>
	/// Marks the masters as loaded whether or not a login follows; a login with the saved
	/// credentials starts only when a saved login id exists.
	/// </summary>
	public void PostLoadAllAssetBundles()
	{
		string loginId = PlayerPrefs.GetString("loginId", string.Empty);
		string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);


		m_bHaveMastersLoadedOnce = true;
		
		if (loginId != string.Empty)
		{
			UserManager.Instance.LoginUsingShepHertz (loginId, loginPassword);
		}
	}
	
	
	public int GetTotalCount()
	{
		if (MasterTableData.Instance.m_PlayerData != null)
		{
			return MasterTableData.Instance.m_PlayerData.Count;
		}
		
		return 0;
	}
	
	int m_VipPassPrice = 200;
	public int GetVipPassPrice()
	{
		return m_VipPassPrice;
	}
	
	int m_PriceCardPack = 200;
	public int GetCardPackPrice()
	{
		return m_PriceCardPack;
	}
	
	/// <summary>
	/// Indexed by the number of slots already bought and clamped to the last cost: with costs 50,
	/// 100, 200 and five slots bought, the price is 200. InvSlotCosts must not be empty.
	/// </summary>
	public int GetInventorySlotPrice(int a_PurchasedInventorySlotCount)
	{
		if(EconomyValues.Instance.InvSlotCosts.Length > a_PurchasedInventorySlotCount)
		{
			return EconomyValues.Instance.InvSlotCosts[a_PurchasedInventorySlotCount];
		}
		else
		{
			return EconomyValues.Instance.InvSlotCosts[EconomyValues.Instance.InvSlotCosts.Length-1];
		}
	}
	
	int m_SellTimeFactor = 3;
	/// <summary>
	/// Adds train times back to the nearest level where level+1 is a multiple of 3, or to level 0;
	/// level 4 gives Train(2)+Train(3)+Train(4), level 5 gives Train(5) alone, level 1
	/// Train(0)+Train(1).
	/// </summary>
	public int GetUpgradeTime(int a_level)
	{
		if((a_level+1)%3==0 || a_level == 0)
		{
			return GetTrainTime(a_level);
		}
		else
		{
			return GetUpgradeTime(a_level-1) + GetTrainTime(a_level);
		}
	}
	
	/// <summary>
	/// The level indexes TrainTime directly, so it must lie within that array.
	/// </summary>
	public int GetTrainTime(int a_level)
	{
		return EconomyValues.Instance.TrainTime[a_level];
	}
	
	int m_SellTime = 5;
	public int GetSellTime(int a_level)
	{
		return 0;
	}
	
	/// <summary>
	/// Linear scan that returns the first player with that id, or null.
	/// </summary>
	public CPlayerData GetPlayerDataById(int a_id)
	{
		for(int i=0; i<MasterTableData.Instance.m_PlayerData.Count; ++i)
		{
			if(MasterTableData.Instance.m_PlayerData[i].m_Id == a_id)
				return MasterTableData.Instance.m_PlayerData[i];
		}
		return null;
	}
	
	/// <summary>
	/// Every filtered case keeps only catalogue players, and -1 in an argument of Tier or TeamTier
	/// matches any value; e.g. TeamTier with 3, -1, -1, -1 returns all catalogue players of team 3.
	/// Team and TeamUnique filter alike. NoFilter, or any filter not listed, returns the master
	/// list itself, so changing the returned list changes the table.
	/// </summary>
	public List<CPlayerData> GetPlayerDataList(CUserInventory.CardFilter a_cardFilter = CUserInventory.CardFilter.NoFilter, int a_arg1 = -1, int a_arg2 = -1, int a_arg3 = -1, int a_arg4 = -1)
	{
		switch(a_cardFilter)
		{
		case CUserInventory.CardFilter.Upgrade:
			return MasterTableData.Instance.m_PlayerData.FindAll(delegate(CPlayerData aPlayer){
				return (aPlayer.m_Id == a_arg1 && aPlayer.IsPartOfCatalog);
			}).ToList();
		case CUserInventory.CardFilter.Team:
		case CUserInventory.CardFilter.TeamUnique:
			return MasterTableData.Instance.m_PlayerData.FindAll(delegate(CPlayerData aPlayer){
				return (aPlayer.m_TeamId == a_arg1 && aPlayer.IsPartOfCatalog);
			}).ToList();
			
		case CUserInventory.CardFilter.Tier:
			return MasterTableData.Instance.m_PlayerData.FindAll(delegate(CPlayerData aPlayer){
				return ((aPlayer.m_Tier == a_arg1 || a_arg1 == -1)
				        && aPlayer.IsPartOfCatalog);
			}).ToList();

			
			
		case CUserInventory.CardFilter.TeamTier:
			return MasterTableData.Instance.m_PlayerData.FindAll(delegate(CPlayerData aPlayer){
				return ((aPlayer.m_TeamId == a_arg1 || a_arg1 == -1)
				        &&  (aPlayer.m_Tier == a_arg2 || a_arg2 == -1)
				        &&  (aPlayer.m_PlayerBowlerType == a_arg3 || a_arg3 == -1)
				        &&  (aPlayer.m_PlayerHand == a_arg4 || a_arg4 == -1)
				        && aPlayer.IsPartOfCatalog);
			}).ToList();
			
		case CUserInventory.CardFilter.OnlyInternationalPlayer:
			return MasterTableData.Instance.m_PlayerData.FindAll(delegate(CPlayerData aPlayer){
				return (aPlayer.IsPartOfCatalog);
			}).ToList();

		}
		return MasterTableData.Instance.m_PlayerData;
	}

}
