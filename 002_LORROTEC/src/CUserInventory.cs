using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// What the player owns: the cards (inventory), the inventory slots, his currencies and level
/// (UserProfile), the cards waiting in the mail for a free slot (PendingGiftCards) and which
/// one-time sale offers were bought (OfferDataSales). Saved in the UserData document
/// (collection "UserData", by uid) as strings:
///  - inv: "slots,purchasedSlotPacks;item;item;" (item: see CInventoryItem), so the card count is
///    the number of ';' parts minus two;
///  - pro1: "silver,gold,level,inventoryReceived;";
///  - pendingGiftCard: "playerId,level;...";
///  - sales: "offerIndex,bought(0/1);...".
/// GetString (and each part's GetString) writes them; SetUserInventoryPC reads a UserData document
/// back. The inventory string is also kept on the device (PlayerPrefs "UserInventory") and read back
/// when the inventory is first used, as the profile is (CUserProfileRC): a guest keeps his cards.
/// </summary>
public class CUserInventory : Singleton<CUserInventory>, ISingleton
{
	#region Enums
	/// <summary>Which cards a list holds (see CMasterTables.GetPlayerDataList).</summary>
	public enum CardFilter
	{
		NoFilter,
		Upgrade,
		Team,
		TeamUnique,
		Tier,
		TeamTier,
		OnlyInternationalPlayer
	}
	#endregion

	#region Constants
	/// <summary>Slots of a new inventory.</summary>
	public const int NEW_INVENTORY_SLOTS = 20;
	/// <summary>Silver (coins) of a new player.</summary>
	public const int NEW_PLAYER_SILVER = 500;
	/// <summary>Gold of a new player.</summary>
	public const int NEW_PLAYER_GOLD = 50;
	private const string KEY_LOCAL_INVENTORY = "UserInventory";
	#endregion

	#region CUserProfile
	/// <summary>
	/// The player's currencies (silver is called dust in the code) and level.
	/// </summary>
	public class CUserProfile
	{
		private int m_iDust;
		private int m_iGold;
		private int m_iPlayerLevel;
		private int m_iInventoryReceivedData;

		public int Dust { get { return m_iDust; } }
		public int Gold { get { return m_iGold; } }

		public int PlayerLevel
		{
			get { return m_iPlayerLevel; }
			set { m_iPlayerLevel = value; }
		}

		/// <summary>Which inventory grants the player received (its tens digit: the RC inventory).</summary>
		public int InventoryReceivedData
		{
			get { return m_iInventoryReceivedData; }
			set { m_iInventoryReceivedData = value; }
		}

		public void AddGold(int a_iGold)
		{
			m_iGold += a_iGold;
		}

		public void AddDust(int a_iDust)
		{
			m_iDust += a_iDust;
		}

		public void DeductGold(int a_iGold)
		{
			if (a_iGold > m_iGold)
			{
				DebugUtils.Warning("DeductGold " + a_iGold + " with only " + m_iGold + " gold: nothing deducted");
				return;
			}
			m_iGold -= a_iGold;
		}

		public void DeductDust(int a_iDust)
		{
			if (a_iDust > m_iDust)
			{
				DebugUtils.Warning("DeductDust " + a_iDust + " with only " + m_iDust + " silver: nothing deducted");
				return;
			}
			m_iDust -= a_iDust;
		}

		/// <summary>"silver,gold,level,inventoryReceived;" (pro1).</summary>
		public string GetString()
		{
			return m_iDust.ToString(CultureInfo.InvariantCulture) + "," + m_iGold.ToString(CultureInfo.InvariantCulture) + ","
				+ m_iPlayerLevel.ToString(CultureInfo.InvariantCulture) + "," + m_iInventoryReceivedData.ToString(CultureInfo.InvariantCulture) + ";";
		}

		public void SetFromString(string a_strProfile)
		{
			string[] aFields = a_strProfile.Split(';')[0].Split(',');
			m_iDust = ReadInt(aFields, 0);
			m_iGold = ReadInt(aFields, 1);
			m_iPlayerLevel = ReadInt(aFields, 2);
			m_iInventoryReceivedData = ReadInt(aFields, 3);
		}

		public void SetNew(int a_iDust, int a_iGold)
		{
			m_iDust = a_iDust;
			m_iGold = a_iGold;
			m_iPlayerLevel = 0;
			m_iInventoryReceivedData = 0;
		}
	}
	#endregion

	#region CInventory
	/// <summary>The cards and the slots for them.</summary>
	public class CInventory
	{
		public int InventorySlots = 0;
		/// <summary>How many times slots were bought (the next slot price follows it).</summary>
		public int PurchasedInventorySlotCount = 0;
		public List<CInventoryItem> Items = new List<CInventoryItem>();
	}
	#endregion

	#region CPendingGiftCards
	/// <summary>Cards won or bought while the inventory was full, waiting in the mail.</summary>
	public class CPendingGiftCards
	{
		/// <summary>(player id, card level) of each waiting card.</summary>
		public List<KeyValuePair<int, int>> Cards = new List<KeyValuePair<int, int>>();

		public void AddNewPlayerCardToMail(int a_PlayerId, int a_Level)
		{
			Cards.Add(new KeyValuePair<int, int>(a_PlayerId, a_Level));
		}

		/// <summary>"playerId,level;..." (pendingGiftCard).</summary>
		public string GetString()
		{
			StringBuilder aBuilder = new StringBuilder();
			foreach (KeyValuePair<int, int> aCard in Cards)
			{
				aBuilder.Append(aCard.Key).Append(',').Append(aCard.Value).Append(';');
			}
			return aBuilder.ToString();
		}

		public void SetFromString(string a_strCards)
		{
			Cards.Clear();
			foreach (string aCard in a_strCards.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] aFields = aCard.Split(',');
				Cards.Add(new KeyValuePair<int, int>(ReadInt(aFields, 0), ReadInt(aFields, 1)));
			}
		}
	}
	#endregion

	#region COfferDataSales
	/// <summary>
	/// The sale offers seen, "offerIndex,bought" each (bought 1 once a one-time offer is bought).
	/// </summary>
	public class COfferDataSales
	{
		public List<string> OfferItems = new List<string>();

		public void AddItem(string a_strItem)
		{
			OfferItems.Add(a_strItem);
		}

		/// <summary>Marks the offer at a_iIndex bought.</summary>
		public void UpdateItem(int a_iIndex)
		{
			while (OfferItems.Count <= a_iIndex)
			{
				OfferItems.Add(OfferItems.Count + ",0");
			}
			OfferItems[a_iIndex] = a_iIndex + ",1";
		}

		/// <summary>"offerIndex,bought;..." (sales).</summary>
		public string GetString()
		{
			return string.Join(";", OfferItems.ToArray());
		}

		public void SetFromString(string a_strItems)
		{
			OfferItems = a_strItems.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		}
	}
	#endregion

	#region datamember's
	private CUserProfile m_UserProfile = new CUserProfile();
	private CInventory m_Inventory = new CInventory();
	private CPendingGiftCards m_PendingGiftCards = new CPendingGiftCards();
	private COfferDataSales m_OfferDataSales = new COfferDataSales();
	#endregion

	#region singleton class boilerplate
	CUserInventory() {}

	/// <summary>Reads back the inventory kept on the device, if any.</summary>
	public void OnInstanceCreated()
	{
		string aInventory = PlayerPrefs.GetString(KEY_LOCAL_INVENTORY, string.Empty);
		if (!string.IsNullOrEmpty(aInventory))
		{
			SetInventoryFromString(aInventory);
		}
	}
	#endregion

	#region Properties
	public CUserProfile UserProfile { get { return m_UserProfile; } }
	public CInventory Inventory { get { return m_Inventory; } }
	public CPendingGiftCards PendingGiftCards { get { return m_PendingGiftCards; } }
	public COfferDataSales OfferDataSales { get { return m_OfferDataSales; } }
	#endregion

	#region Load / Save
	/// <summary>
	/// Loads the player's UserData document: from the server, or from the device (PC build,
	/// local-only debug, offline). The answer arrives in UserInventoryLoadedCallback.
	/// </summary>
	public void LoadUpdatedInventory(string a_strUserName)
	{
		DebugUtils.Log("Loading the inventory of " + a_strUserName, (int)DebugLev.DEBUG, DebugCategory.ALL);
		if (CDebugSettings.Instance.RunningForPCBuild || CDebugSettings.Instance.m_bLoadOnlyFromLocal
		    || !Singleton<NetworkManager>.Instance.IsOnline)
		{
			UserInventoryLoadedCallback(Singleton<StorageManager>.Instance.ReadFromUserData());
		}
		else
		{
			Singleton<StorageManager>.Instance.LoadData(LoadUpdateNetworkCall.LoadInventory);
		}
	}

	/// <summary>
	/// The UserData document arrived (its JSON text): the inventory is read from it and the user
	/// data load goes on (CGameFSM.PostLoadUpdatedInventoryComplete). Empty text means no answer:
	/// the document saved on the device is read and nothing else follows.
	/// </summary>
	public void UserInventoryLoadedCallback(string a_strUserData)
	{
		bool aAnswered = !string.IsNullOrEmpty(a_strUserData);
		string aDocument = aAnswered ? a_strUserData : Singleton<StorageManager>.Instance.ReadFromUserData();
		if (!string.IsNullOrEmpty(aDocument))
		{
			SetUserInventoryPC(new JSON(aDocument));
		}
		else
		{
			DebugUtils.Warning("UserInventoryLoadedCallback: no UserData document");
		}

		if (aAnswered)
		{
			CGameFSM.Instance.PostLoadUpdatedInventoryComplete();
		}
	}

	/// <summary>
	/// Reads a UserData document (keys inv, pro1, pendingGiftCard, sales; missing keys keep the
	/// current values). Cards still in a process are handed to CGameTimer to be completed.
	/// </summary>
	public void SetUserInventoryPC(JSON a_UserData)
	{
		if (a_UserData == null)
		{
			return;
		}
		if (a_UserData.ContainsKey(StorageManager.m_userInventoryKey))
		{
			SetInventoryFromString((string)a_UserData[StorageManager.m_userInventoryKey] ?? string.Empty);
		}
		if (a_UserData.ContainsKey(StorageManager.m_userProfileKey))
		{
			m_UserProfile.SetFromString((string)a_UserData[StorageManager.m_userProfileKey] ?? string.Empty);
		}
		if (a_UserData.ContainsKey(StorageManager.m_userMailKey))
		{
			m_PendingGiftCards.SetFromString((string)a_UserData[StorageManager.m_userMailKey] ?? string.Empty);
		}
		if (a_UserData.ContainsKey(StorageManager.m_userSalesKey))
		{
			m_OfferDataSales.SetFromString((string)a_UserData[StorageManager.m_userSalesKey] ?? string.Empty);
		}
		DebugUtils.Log("Inventory: " + m_Inventory.Items.Count + " cards in " + m_Inventory.InventorySlots + " slots, silver " + m_UserProfile.Dust + ", gold " + m_UserProfile.Gold, (int)DebugLev.DEBUG, DebugCategory.ALL);

		List<CInventoryItem> aInProcess = m_Inventory.Items.FindAll(aItem => aItem.m_endTimeStamp > 0);
		if (aInProcess.Count > 0)
		{
			MBSingleton<CGameTimer>.Instance.ResetInventoryCallBackList();
			foreach (CInventoryItem aItem in aInProcess)
			{
				MBSingleton<CGameTimer>.Instance.AddItemForProcess(aItem);
			}
		}
	}

	/// <summary>
	/// A new player's inventory: NEW_INVENTORY_SLOTS slots, the starting silver and gold, and the
	/// cards already in hand (the starter pack opened before the account was made).
	/// </summary>
	public void InitializeNewInventory()
	{
		m_Inventory = new CInventory { InventorySlots = NEW_INVENTORY_SLOTS, Items = m_Inventory.Items };
		m_UserProfile.SetNew(NEW_PLAYER_SILVER, NEW_PLAYER_GOLD);
		m_PendingGiftCards = new CPendingGiftCards();
		m_OfferDataSales = new COfferDataSales();
		DebugUtils.Log("New inventory created", (int)DebugLev.DEBUG, DebugCategory.ALL);
	}

	/// <summary>"slots,purchasedSlotPacks;item;item;" (inv).</summary>
	public string GetString()
	{
		StringBuilder aBuilder = new StringBuilder();
		aBuilder.Append(m_Inventory.InventorySlots).Append(',').Append(m_Inventory.PurchasedInventorySlotCount).Append(';');
		foreach (CInventoryItem aItem in m_Inventory.Items)
		{
			aBuilder.Append(aItem.GetString()).Append(';');
		}
		return aBuilder.ToString();
	}

	private void SetInventoryFromString(string a_strInventory)
	{
		CInventory aInventory = new CInventory();
		string[] aParts = a_strInventory.Split(';');
		string[] aHead = aParts[0].Split(',');
		aInventory.InventorySlots = ReadInt(aHead, 0);
		aInventory.PurchasedInventorySlotCount = ReadInt(aHead, 1);
		for (int i = 1; i < aParts.Length; i++)
		{
			if (!string.IsNullOrEmpty(aParts[i]))
			{
				aInventory.Items.Add(CInventoryItem.FromString(aParts[i]));
			}
		}
		m_Inventory = aInventory;
	}
	#endregion

	#region Cards
	/// <summary>
	/// The player's cards that pass the filter (same rules as CMasterTables.GetPlayerDataList, on
	/// each card's master data; TeamUnique keeps one card per player).
	/// </summary>
	public List<CInventoryItem> GetUserInventoryList(CardFilter a_cardFilter, int a_arg1 = -1, int a_arg2 = -1, int a_arg3 = -1, int a_arg4 = -1)
	{
		List<CInventoryItem> aList = new List<CInventoryItem>();
		HashSet<int> aPlayers = new HashSet<int>();
		foreach (CInventoryItem aItem in m_Inventory.Items)
		{
			if (a_cardFilter == CardFilter.NoFilter)
			{
				aList.Add(aItem);
				continue;
			}
			CPlayerData aData = Singleton<CMasterTables>.Instance.GetPlayerDataById(aItem.m_PlayerId);
			if (aData == null)
			{
				continue;
			}
			bool aPass = false;
			switch (a_cardFilter)
			{
			case CardFilter.Upgrade:
				aPass = aData.m_Id == a_arg1;
				break;
			case CardFilter.Team:
				aPass = aData.m_TeamId == a_arg1;
				break;
			case CardFilter.TeamUnique:
				aPass = aData.m_TeamId == a_arg1 && aPlayers.Add(aData.m_Id);
				break;
			case CardFilter.Tier:
				aPass = aData.m_Tier == a_arg1 || a_arg1 == -1;
				break;
			case CardFilter.TeamTier:
				aPass = (aData.m_TeamId == a_arg1 || a_arg1 == -1) && (aData.m_Tier == a_arg2 || a_arg2 == -1)
					&& (aData.m_PlayerBowlerType == a_arg3 || a_arg3 == -1) && (aData.m_PlayerHand == a_arg4 || a_arg4 == -1);
				break;
			case CardFilter.OnlyInternationalPlayer:
				aPass = aData.IsPartOfCatalog;
				break;
			}
			if (aPass)
			{
				aList.Add(aItem);
			}
		}
		return aList;
	}

	/// <summary>A card of this player as the store offers it (a copy of the master card, level 0 as in the master).</summary>
	public CPlayerData GetNewPlayerDataFromID(int a_PlayerId)
	{
		CPlayerData aMaster = Singleton<CMasterTables>.Instance.GetPlayerDataById(a_PlayerId);
		if (aMaster == null)
		{
			DebugUtils.Warning("GetNewPlayerDataFromID: no card " + a_PlayerId);
			return null;
		}
		return new CPlayerData(aMaster);
	}

	/// <summary>Adds a card of this player (at the master level) to the inventory, and saves it.</summary>
	public void BuyItem(int a_PlayerId)
	{
		CPlayerData aMaster = Singleton<CMasterTables>.Instance.GetPlayerDataById(a_PlayerId);
		AddCard(a_PlayerId, aMaster != null ? aMaster.CurrentLevel : 0);
		SaveInventory();
	}

	/// <summary>Adds one card per entry, at that card's level, and saves them.</summary>
	public void AddItemListToInventory(List<CPlayerData> a_lstCards)
	{
		foreach (CPlayerData aCard in a_lstCards)
		{
			if (aCard != null)
			{
				AddCard(aCard.m_Id, aCard.CurrentLevel);
			}
		}
		SaveInventory();
	}

	private void AddCard(int a_PlayerId, int a_Level)
	{
		long aPlaceHolderId = m_Inventory.Items.Count == 0 ? 1 : m_Inventory.Items.Max(aItem => aItem.m_PlaceHolderId) + 1;
		m_Inventory.Items.Add(new CInventoryItem(aPlaceHolderId, a_PlayerId, a_Level, 0));
		DebugUtils.Log("Card " + a_PlayerId + " added to the inventory (placeholder " + aPlaceHolderId + ")", (int)DebugLev.DEBUG, DebugCategory.ALL);
	}

	/// <summary>
	/// The process of a card ended (CGameTimer): the upgrade is done, the card goes up a level;
	/// with a_bSave the inventory is saved. The team management screen is told.
	/// </summary>
	public void ProcessInventoryComplete(long a_PlaceHolderId, bool a_bSave)
	{
		CInventoryItem aItem = m_Inventory.Items.Find(aCard => aCard.m_PlaceHolderId == a_PlaceHolderId);
		if (aItem == null)
		{
			DebugUtils.Warning("ProcessInventoryComplete: no card with placeholder " + a_PlaceHolderId);
			return;
		}
		aItem.m_endTimeStamp = 0;
		aItem.m_Level++;
		if (a_bSave)
		{
			SaveInventory();
		}
		CGameFSM.Instance.ProcessInventoryComplete();
	}

	/// <summary>
	/// Saves the inventory and the profile after a purchase or a grant (the currency spent on it is
	/// deducted before): on the device, and to the server with the user-data update
	/// (StorageManager.UpdateCommonCollection; its answer, NCBUpdateUserData, updates the device's UserData document).
	/// </summary>
	private void SaveInventory()
	{
		PlayerPrefs.SetString(KEY_LOCAL_INVENTORY, GetString());
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateInventoryAndUserProfile);
	}
	#endregion

	#region Slots
	/// <summary>Adds slots (one slot purchase), and saves them.</summary>
	public void BuyInventorySlots(int a_iSlots)
	{
		m_Inventory.InventorySlots += a_iSlots;
		m_Inventory.PurchasedInventorySlotCount++;
		SaveInventory();
	}

	public int GetInventoryItemCount()
	{
		return m_Inventory.Items.Count;
	}

	public int GetInventorySlots()
	{
		return m_Inventory.InventorySlots;
	}

	public int GetEmptyInventorySlots()
	{
		return m_Inventory.InventorySlots - m_Inventory.Items.Count;
	}
	#endregion

	#region Helpers
	private static int ReadInt(string[] a_Fields, int a_iIndex)
	{
		int aValue;
		if (a_iIndex < a_Fields.Length && int.TryParse(a_Fields[a_iIndex].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out aValue))
		{
			return aValue;
		}
		return 0;
	}
	#endregion
}
