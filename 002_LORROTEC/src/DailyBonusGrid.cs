using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The daily bonus master (document "dailyBonusGrid-101", or JSONResources/DailyBonusGrid): the reward
/// of each day of the bonus grid, {"ver":"1","Rewards":[{"m_type":"SILVER","m_iValue":"50"},..]}.
/// </summary>
[System.Serializable]
public class DailyBonusGrid : MasterBase
{
	#region Constants
	// Key of the daily bonus document, and of its version in the version table.
	public static string KEY_DAILY_BONUS_GRID_VERSION = "dailyBonusGrid-" + StorageManager.NewVersion;
	#endregion

	#region Members
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.DailyBonusGrid;
	[NonSerialized]
	static DailyBonusGrid m_objDailyBonusGrid;

	List<CReturnReward> m_lstRewards = new List<CReturnReward>();
	#endregion

	#region Constructor
	public DailyBonusGrid() : base()
	{
		m_masterType = MasterBase.EMasterType.DailyBonusGrid;
		// -1 for a fresh instance, so any real version differs from it.
		m_iVersion = -1;
	}

	public DailyBonusGrid(JSON a_objJSON) : base()
	{
		m_masterType = MasterBase.EMasterType.DailyBonusGrid;
		m_iVersion = Int32.Parse((string)a_objJSON["ver"]);
		((IEnumerable)a_objJSON["Rewards"]).OfType<JSON>().ToList().ForEach(
			aReward => m_lstRewards.Add(new CReturnReward(
				CUtilities.ConvertStringToEnum<CReturnReward.RewardType>((string)aReward["m_type"]),
				Int32.Parse((string)aReward["m_iValue"]))));
		DebugUtils.Log("m_objDailyBonusGrid.m_iVersion: " + Version, 5, DebugCategory.ALL);
	}

	protected override string ResourceName
	{
		get { return "DailyBonusGrid"; }
	}

	public DailyBonusGrid ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new DailyBonusGrid(a_objJSON);
	}
	#endregion Constructor

	#region helpers
	//Singleton
	public static DailyBonusGrid Instance
	{
		get
		{
			if (m_objDailyBonusGrid == null)
			{
				m_objDailyBonusGrid = new DailyBonusGrid();
			}
			return m_objDailyBonusGrid;
		}
		set { m_objDailyBonusGrid = value; }
	}

	/// <summary>
	/// The reward of each day of the grid, day 1 first.
	/// </summary>
	public List<CReturnReward> Rewards
	{
		get { return m_lstRewards; }
	}
	#endregion

	#region Load/Save Data
	protected override void LoadFromServer()
	{
		Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadDailyBonusGridData, KEY_DAILY_BONUS_GRID_VERSION);
	}

	public override void LoadData()
	{
		Load<DailyBonusGrid>(ref m_objDailyBonusGrid, VersionData.Instance.DailyBonusGridVersion, ConstructorMethod_JSON);
	}

	public override void LoadDataCallBack(string a_strData)
	{
		LoadCallBack<DailyBonusGrid>(a_strData, ref m_objDailyBonusGrid, ConstructorMethod_JSON);
	}
	#endregion Load/Save Data

	protected override void PostLoadData()
	{
		// The main menu opens the daily bonus grid only once its rewards are known.
		CGameSettings.isDailyBonusGridLoaded = Instance.Rewards.Count > 0;
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
