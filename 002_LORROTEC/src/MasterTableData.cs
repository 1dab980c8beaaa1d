/*
 * Builds a list of CPlayerData from the "MasterTableData" array of a JSON master and keeps it in a
 * lazily created static instance. LoadData runs MasterBase.Load, which reads a saved copy or the
 * bundled resource. When online and the versions differ, it asks UploadManager for a newer copy,
 * and the reply comes back through LoadDataCallBack. PostLoadData then records whether this master
 * matched the expected version and reports to CGameFSM.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#region 1.1.0.0 implementation

[System.Serializable]
public class MasterTableData : MasterBase
{
	#region Members
	public List<CPlayerData> m_PlayerData;
    protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.MasterTable;
	[NonSerialized]
	static MasterTableData m_objMasterTableData;
	#endregion MemberRegion

	#region Constructor
	public MasterTableData() : base()
	{
        m_masterType = MasterBase.EMasterType.MasterTable;
		// With version 0, a default instance differs from any non-zero expected version.
		m_iVersion = 0;
		m_PlayerData = new List<CPlayerData>();
		DebugUtils.Log("m_objMasterTableData.m_iVersion: " + Version + "NEW instance", 5, DebugCategory.ALL);
	}

	public MasterTableData(JSON a_objJSON) : base()
	{
        m_masterType = MasterBase.EMasterType.MasterTable;
		// Throws if "ver" is missing or is not an integer string.
		m_iVersion = Int32.Parse( (string)a_objJSON["ver"] );
		// The field has no initializer, so the list is created here.
		if( m_PlayerData == null )
		{
			m_PlayerData = new List<CPlayerData>();
		}
		((IEnumerable)a_objJSON["MasterTableData"]).OfType<JSON>().ToList().ForEach(
				aPlayerData => AddToList(aPlayerData));
		DebugUtils.Log("m_objMasterTableData.m_iVersion: " + Version, 5, DebugCategory.ALL);
		DebugUtils.Log("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX m_PlayerData count" + m_PlayerData.Count, 10, DebugCategory.ALL);	
	}

	protected override string ResourceName 
	{
		get
		{ return "MasterTableData"; }
	}

	/// <summary>
	/// Builds a new instance on each call rather than filling this one.
	/// </summary>
	public MasterTableData ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new MasterTableData(a_objJSON);
	}
	#endregion Constructor

	void  AddToList(JSON a_playerData)
	{
		m_PlayerData.Add( new CPlayerData(a_playerData) );
	}

	#region helpers
	//Singleton
	public static MasterTableData Instance
    {
        get { 
			// Created on first access, and the setter or LoadData may later replace it.
			if (m_objMasterTableData == null)
			{
				m_objMasterTableData = new MasterTableData();
			}
			return m_objMasterTableData; }
		set{ m_objMasterTableData = value; }
    }
	#endregion
	
	#region Load/Save Data

	protected override void LoadFromServer()
	{
		MBSingleton<UploadManager>.Instance.LoadMasterTableData();
	}

	public override void LoadData()
	{
		Load<MasterTableData>(ref m_objMasterTableData, VersionData.Instance.MasterTableDataVersion, ConstructorMethod_JSON);
	}

	public override void LoadDataCallBack(string a_strData)
	{
		LoadCallBack<MasterTableData>(a_strData, ref m_objMasterTableData, ConstructorMethod_JSON);
	}

	#endregion Load/Save Data

	protected override void PostLoadData()
	{
        // Keeps the shared flag true only if it was already true and this master's version matches
        // VersionData's expected version.
        Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce = Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce && VersionData.Instance.MasterTableDataVersion == MasterTableData.Instance.Version;
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
#endregion
