using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The blacklisted words master (document "abuse-101", or JSONResources/AbusiveData):
/// {"ver":"1","words":["..",..]}. Account creation refuses a team name holding one of them (UserManager).
/// </summary>
[System.Serializable]
public class AbusiveData : MasterBase
{
	#region Members
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.Abusive;
	[NonSerialized]
	static AbusiveData m_objAbusiveData;

	List<string> m_lstWords = new List<string>();
	#endregion

	#region Constructor
	public AbusiveData() : base()
	{
		m_masterType = MasterBase.EMasterType.Abusive;
		// -1 for a fresh instance, so any real version differs from it.
		m_iVersion = -1;
	}

	public AbusiveData(JSON a_objJSON) : base()
	{
		m_masterType = MasterBase.EMasterType.Abusive;
		m_iVersion = Int32.Parse((string)a_objJSON["ver"]);
		((IEnumerable)a_objJSON["words"]).OfType<JSON>().ToList().ForEach(
			aWord => m_lstWords.Add(((string)aWord).Trim().ToLowerInvariant()));
		DebugUtils.Log("m_objAbusiveData.m_iVersion: " + Version + " words: " + m_lstWords.Count, 5, DebugCategory.ALL);
	}

	protected override string ResourceName
	{
		get { return "AbusiveData"; }
	}

	public AbusiveData ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new AbusiveData(a_objJSON);
	}
	#endregion Constructor

	#region helpers
	//Singleton
	public static AbusiveData Instance
	{
		get
		{
			if (m_objAbusiveData == null)
			{
				m_objAbusiveData = new AbusiveData();
			}
			return m_objAbusiveData;
		}
		set { m_objAbusiveData = value; }
	}

	/// <summary>True when a_strText holds one of the words, whatever its case.</summary>
	public bool HoldsAbusiveWord(string a_strText)
	{
		return m_lstWords.Any(aWord => a_strText.ToLowerInvariant().Contains(aWord));
	}
	#endregion

	#region Load/Save Data
	protected override void LoadFromServer()
	{
		Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadAbusiveData, StorageManager.KEY_ABUSIVEDATA_VERSION);
	}

	public override void LoadData()
	{
		Load<AbusiveData>(ref m_objAbusiveData, VersionData.Instance.AbusiveDataVersion, ConstructorMethod_JSON);
	}

	/// <summary>
	/// An empty answer (a local write standing in for the server) carries no words: the ones loaded
	/// stay, and the chain goes on when the server's own answer arrives.
	/// </summary>
	public override void LoadDataCallBack(string a_strData)
	{
		if (string.IsNullOrEmpty(a_strData))
		{
			DebugUtils.Log("AbusiveData: empty answer, keeping version " + Version, 5, DebugCategory.ALL);
			return;
		}
		LoadCallBack<AbusiveData>(a_strData, ref m_objAbusiveData, ConstructorMethod_JSON);
	}
	#endregion Load/Save Data

	protected override void PostLoadData()
	{
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
