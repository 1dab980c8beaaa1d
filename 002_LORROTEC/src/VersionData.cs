using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The version table: the document "ver-101" of the server's MasterTableData collection (or the
/// game's own JSONResources/VersionData). It holds, under each master's document key, the version of
/// that master; a master whose local version differs from the one here is fetched again from the server.
/// Loading it starts the master-data chain (LoadMaster_PostLoad with EMasterType.Version).
/// </summary>
[System.Serializable]
public class VersionData : MasterBase
{
	#region Members
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.Version;
	[NonSerialized]
	static VersionData m_objVersionData;

	// Index of the essential asset bundle being downloaded, moved on by the asset bundle loader.
	[NonSerialized]
	static int m_iCurrentEssAssetBundleIndex = 0;

	int m_iMasterTableDataVersion;
	int m_iPromotionDataVersion;
	int m_iStoreUIDataVersion;
	int m_iEventsDataVersion;
	int m_iEconomyDataVersion;
	int m_iAbusiveDataVersion;
	int m_iFeaturedPlayersDataVersion;
	int m_iDailyBonusGridVersion;
	int m_iSalePopupVersion;
	int m_iWorldTourMatchInfoDataVersion;
	int m_iBattingAIXMLDataVersion;
	int m_iGameVersion;
	string m_strActiveABTests = string.Empty;
	List<string> m_lstEssAssestBundlesInfo = new List<string>();
	#endregion

	#region Constructor
	public VersionData() : base()
	{
		m_masterType = MasterBase.EMasterType.Version;
		// -1 for a fresh table, so it never matches a loaded one.
		m_iVersion = -1;
	}

	/// <summary>
	/// Reads a version document: {"fid":"ver-101","ver":"1","mtd-101":"1","promo2-101":"1",...,
	/// "gm2And-101":"1","test2-101":"&lt;active AB tests&gt;","eab2-101":["bundle",...]}. A master key that is missing
	/// gives version 0.
	/// </summary>
	public VersionData(JSON a_objJSON) : base()
	{
		m_masterType = MasterBase.EMasterType.Version;
		m_iVersion = ReadInt(a_objJSON, "ver");
		m_iMasterTableDataVersion = ReadInt(a_objJSON, StorageManager.KEY_MASTER_TABLE_VERSION);
		m_iPromotionDataVersion = ReadInt(a_objJSON, StorageManager.KEY_PROMOTION_DATA_VERSION);
		m_iStoreUIDataVersion = ReadInt(a_objJSON, StorageManager.KEY_STORE_UI_DATA_VERSION);
		m_iEventsDataVersion = ReadInt(a_objJSON, StorageManager.KEY_EVENTSDATA_VERSION);
		m_iEconomyDataVersion = ReadInt(a_objJSON, StorageManager.KEY_ECONOMYMASTER_VERSION);
		m_iAbusiveDataVersion = ReadInt(a_objJSON, StorageManager.KEY_ABUSIVEDATA_VERSION);
		m_iFeaturedPlayersDataVersion = ReadInt(a_objJSON, StorageManager.KEY_FEATURE_PALYER_VERSION);
		m_iDailyBonusGridVersion = ReadInt(a_objJSON, DailyBonusGrid.KEY_DAILY_BONUS_GRID_VERSION);
		m_iSalePopupVersion = ReadInt(a_objJSON, SalePopup.KEY_SALE_POPUP_VERSION);
		m_iWorldTourMatchInfoDataVersion = ReadInt(a_objJSON, StorageManager.KEY_WORLDTOURMATCHINFODATA_VERSION);
		m_iBattingAIXMLDataVersion = ReadInt(a_objJSON, StorageManager.KEY_BATTING_XML_VERSION);
		m_iGameVersion = ReadInt(a_objJSON, StorageManager.KEY_GAME_VERSION);

		if (a_objJSON.ContainsKey(StorageManager.KEY_AB_TEST_VERSION))
		{
			m_strActiveABTests = (string)a_objJSON[StorageManager.KEY_AB_TEST_VERSION] ?? string.Empty;
		}

		if (a_objJSON.ContainsKey(StorageManager.KEY_ESSENICATIONAL_ASSETBUNDLES))
		{
			((IEnumerable)a_objJSON[StorageManager.KEY_ESSENICATIONAL_ASSETBUNDLES]).OfType<JSON>().ToList().ForEach(
				aBundle => m_lstEssAssestBundlesInfo.Add((string)aBundle));
		}
		DebugUtils.Log("VersionData.m_iVersion: " + Version, 5, DebugCategory.ALL);
	}

	protected override string ResourceName
	{
		get { return "VersionData"; }
	}

	static int ReadInt(JSON a_objJSON, string a_strKey)
	{
		int aValue = 0;
		if (a_objJSON.ContainsKey(a_strKey))
		{
			int.TryParse((string)a_objJSON[a_strKey], out aValue);
		}
		return aValue;
	}
	#endregion Constructor

	#region helpers
	//Singleton
	public static VersionData Instance
	{
		get
		{
			if (m_objVersionData == null)
			{
				m_objVersionData = new VersionData();
			}
			return m_objVersionData;
		}
		set { m_objVersionData = value; }
	}

	public static int CurrentEssAssetBundleIndex
	{
		get { return m_iCurrentEssAssetBundleIndex; }
		set { m_iCurrentEssAssetBundleIndex = value; }
	}

	public int MasterTableDataVersion { get { return m_iMasterTableDataVersion; } }
	public int PromotionDataVersion { get { return m_iPromotionDataVersion; } }
	public int StoreUIDataVersion { get { return m_iStoreUIDataVersion; } }
	public int EventsDataVersion { get { return m_iEventsDataVersion; } }
	public int EconomyDataVersion { get { return m_iEconomyDataVersion; } }
	public int AbusiveDataVersion { get { return m_iAbusiveDataVersion; } }
	public int FeaturedPlayersDataVersion { get { return m_iFeaturedPlayersDataVersion; } }
	public int DailyBonusGridVersion { get { return m_iDailyBonusGridVersion; } }
	public int SalePopupVersion { get { return m_iSalePopupVersion; } }
	public int WorldTourMatchInfoDataVersion { get { return m_iWorldTourMatchInfoDataVersion; } }
	public int BattingAIXMLDataVersion { get { return m_iBattingAIXMLDataVersion; } }

	/// <summary>
	/// The AB tests running now, as the server names them.
	/// </summary>
	public string ActiveABTests
	{
		get { return m_strActiveABTests; }
	}

	/// <summary>
	/// Names of the essential asset bundles, downloaded before the others.
	/// </summary>
	public List<string> EssAssestBundlesInfo
	{
		get { return m_lstEssAssestBundlesInfo; }
	}
	#endregion

	#region Load/Save Data
	/// <summary>
	/// Online, asks the server for the version document; the answer comes back through
	/// LoadVersionDataCallBack. Offline (or forced local), takes the saved or the game's own table.
	/// </summary>
	public void LoadVersionData()
	{
		if (!ForceLoadLocal && Singleton<NetworkManager>.Instance.IsOnline)
		{
			StorageManager.Log("VersionData LOAD From Server Request");
			LoadFromServer();
		}
		else
		{
			LoadLocal();
			PostLoadData();
		}
	}

	/// <summary>
	/// a_arrData is { bool failed, int errorCode, string versionDocument }. A failed answer, or a
	/// document that is no version table, falls back to the saved or the game's own table.
	/// </summary>
	public void LoadVersionDataCallBack(object[] a_arrData)
	{
		bool bFailed = a_arrData.Length > 0 && a_arrData[0] is bool && (bool)a_arrData[0];
		string strData = a_arrData.Length > 2 ? a_arrData[2] as string : null;

		VersionData aLoaded = null;
		if (!bFailed && !string.IsNullOrEmpty(strData))
		{
			try
			{
				JSON aJSON = new JSON(strData);
				if (aJSON.ContainsKey("ver"))
				{
					aLoaded = new VersionData(aJSON);
				}
			}
			catch (FormatException e)
			{
				DebugUtils.Error("VersionData: not a version document: " + e.Message);
			}
		}

		if (aLoaded != null)
		{
			m_objVersionData = aLoaded;
			CGameFSM.Instance.LoadMaster_CallBack(m_masterType);
			// The server's game-version flag, kept for offline starts: 0 asks for an update, and the start stops there.
			UnityEngine.PlayerPrefs.SetInt("GameVersion", aLoaded.m_iGameVersion);
			if (aLoaded.m_iGameVersion == 0)
			{
				CMasterTables.Instance.ShowUpdateRequiredMessage();
				return;
			}
		}
		else
		{
			DebugUtils.Warning("VersionData: server answer unusable (failed: " + bFailed + ", code: " + (a_arrData.Length > 1 ? a_arrData[1] : null) + "), using the local version table");
			LoadLocal();
		}
		// Each load goes on to the instance that is current now.
		Instance.PostLoadData();
	}

	/// <summary>
	/// The version table saved after the last complete start, else the game's own.
	/// </summary>
	void LoadLocal()
	{
		if (SerializedSave.FileExist(ResourceName))
		{
			VersionData aSaved = Instance;
			SerializedSave.Load<VersionData>(ResourceName, ref aSaved, false);
			m_objVersionData = aSaved;
			StorageManager.Log("VersionData LOAD SerializedFile");
		}
		else
		{
			UnityEngine.TextAsset aAsset = UnityEngine.Resources.Load("JSONResources/" + ResourceName) as UnityEngine.TextAsset;
			if (aAsset == null)
			{
				DebugUtils.Error("VersionData does not exist in local resource folder");
				return;
			}
			m_objVersionData = new VersionData(new JSON(aAsset.text));
			StorageManager.Log("VersionData LOAD ResourceFile");
		}
		CGameFSM.Instance.LoadMaster(m_masterType);
	}

	protected override void LoadFromServer()
	{
		Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadVersionData, StorageManager.VersionDataID);
	}

	public override void LoadData()
	{
		LoadVersionData();
	}

	public override void LoadDataCallBack(string a_strData)
	{
		LoadVersionDataCallBack(new object[] { false, 0, a_strData });
	}
	#endregion Load/Save Data

	protected override void PostLoadData()
	{
		DebugUtils.Log("VersionData version: " + Version, 0, DebugCategory.ALL);
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
