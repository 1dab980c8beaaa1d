using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The world tour match master (document "worldTourMatchInfo-101", or
/// JSONResources/WorldTourMatchInfoData): overs and difficulty of each tour match,
/// {"ver":"1","Matches":[WorldTourMatchInfo,..]}.
/// </summary>
[System.Serializable]
public class WorldTourMatchInfoData : MasterBase
{
	#region Constants
	// The overs of a match the table does not list, as the match setup's own default.
	const int DEFAULT_OVERS = 2;
	#endregion

	#region Members
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.WorldTourMatchInfoData;
	[NonSerialized]
	static WorldTourMatchInfoData m_objWorldTourMatchInfoData;

	List<WorldTourMatchInfo> m_lstMatches = new List<WorldTourMatchInfo>();
	#endregion

	#region Constructor
	public WorldTourMatchInfoData() : base()
	{
		m_masterType = MasterBase.EMasterType.WorldTourMatchInfoData;
		// -1 for a fresh instance, so any real version differs from it.
		m_iVersion = -1;
	}

	public WorldTourMatchInfoData(JSON a_objJSON) : base()
	{
		m_masterType = MasterBase.EMasterType.WorldTourMatchInfoData;
		m_iVersion = Int32.Parse((string)a_objJSON["ver"]);
		((IEnumerable)a_objJSON["Matches"]).OfType<JSON>().ToList().ForEach(
			aMatch => m_lstMatches.Add(new WorldTourMatchInfo(aMatch)));
		DebugUtils.Log("m_objWorldTourMatchInfoData.m_iVersion: " + Version, 5, DebugCategory.ALL);
	}

	protected override string ResourceName
	{
		get { return "WorldTourMatchInfoData"; }
	}

	public WorldTourMatchInfoData ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new WorldTourMatchInfoData(a_objJSON);
	}
	#endregion Constructor

	#region helpers
	//Singleton
	public static WorldTourMatchInfoData Instance
	{
		get
		{
			if (m_objWorldTourMatchInfoData == null)
			{
				m_objWorldTourMatchInfoData = new WorldTourMatchInfoData();
			}
			return m_objWorldTourMatchInfoData;
		}
		set { m_objWorldTourMatchInfoData = value; }
	}

	/// <summary>
	/// The overs and difficulty of match a_iMatchID; a match the table does not list is logged and
	/// played over the default 2 overs at Level1.
	/// </summary>
	public WorldTourMatchInfo GetOverAndDiffByMatchId(int a_iMatchID)
	{
		WorldTourMatchInfo aInfo = m_lstMatches.FirstOrDefault(aMatch => aMatch.m_iMatchID == a_iMatchID);
		if (aInfo == null)
		{
			DebugUtils.Warning("WorldTourMatchInfoData: no match " + a_iMatchID + ", playing " + DEFAULT_OVERS + " overs");
			aInfo = new WorldTourMatchInfo(a_iMatchID, DEFAULT_OVERS, CIGTeam.ETeamLevelDifficulty.Level1);
		}
		return aInfo;
	}
	#endregion

	#region Load/Save Data
	protected override void LoadFromServer()
	{
		Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadWorldTourMatchInfoData, StorageManager.KEY_WORLDTOURMATCHINFODATA_VERSION);
	}

	public override void LoadData()
	{
		Load<WorldTourMatchInfoData>(ref m_objWorldTourMatchInfoData, VersionData.Instance.WorldTourMatchInfoDataVersion, ConstructorMethod_JSON);
	}

	public override void LoadDataCallBack(string a_strData)
	{
		LoadCallBack<WorldTourMatchInfoData>(a_strData, ref m_objWorldTourMatchInfoData, ConstructorMethod_JSON);
	}
	#endregion Load/Save Data

	protected override void PostLoadData()
	{
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
