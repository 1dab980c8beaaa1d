using System;
using System.Collections.Generic;

/// <summary>
/// The featured players master (document "featuredPlayersData", or
/// JSONResources/CSuperStarOfTheDayValue): the cards that take turns as the superstar of the day and
/// the gold price of that card, {"ver":"1","FeaturedPlayerIds":[..],"Price":"200"}.
/// </summary>
[System.Serializable]
public class CSuperStarOfTheDayValue : MasterBase
{
	#region Members
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.featuredPlayersData;
	[NonSerialized]
	static CSuperStarOfTheDayValue m_objSuperStarOfTheDayValue;

	List<int> m_lstFeaturedPlayerIds = new List<int>();
	int m_iPrice;
	#endregion

	#region Constructor
	public CSuperStarOfTheDayValue() : base()
	{
		m_masterType = MasterBase.EMasterType.featuredPlayersData;
		// -1 for a fresh instance, so any real version differs from it.
		m_iVersion = -1;
	}

	public CSuperStarOfTheDayValue(JSON a_objJSON) : base()
	{
		m_masterType = MasterBase.EMasterType.featuredPlayersData;
		m_iVersion = Int32.Parse((string)a_objJSON["ver"]);
		foreach (JSON aId in a_objJSON["FeaturedPlayerIds"])
		{
			m_lstFeaturedPlayerIds.Add((int)aId);
		}
		m_iPrice = (int)a_objJSON["Price"];
		DebugUtils.Log("m_objSuperStarOfTheDayValue.m_iVersion: " + Version, 5, DebugCategory.ALL);
	}

	protected override string ResourceName
	{
		get { return "CSuperStarOfTheDayValue"; }
	}

	public CSuperStarOfTheDayValue ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new CSuperStarOfTheDayValue(a_objJSON);
	}
	#endregion Constructor

	#region helpers
	//Singleton
	public static CSuperStarOfTheDayValue Instance
	{
		get
		{
			if (m_objSuperStarOfTheDayValue == null)
			{
				m_objSuperStarOfTheDayValue = new CSuperStarOfTheDayValue();
			}
			return m_objSuperStarOfTheDayValue;
		}
		set { m_objSuperStarOfTheDayValue = value; }
	}

	/// <summary>The players that take turns as the superstar of the day, in turn order.</summary>
	public List<int> FeaturedPlayerIds { get { return m_lstFeaturedPlayerIds; } }

	public int Price { get { return m_iPrice; } }
	#endregion

	#region Load/Save Data
	protected override void LoadFromServer()
	{
		Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadFeaturedPlayersData, StorageManager.KEY_FEATURE_PALYER_VERSION);
	}

	public override void LoadData()
	{
		Load<CSuperStarOfTheDayValue>(ref m_objSuperStarOfTheDayValue, VersionData.Instance.FeaturedPlayersDataVersion, ConstructorMethod_JSON);
	}

	public override void LoadDataCallBack(string a_strData)
	{
		LoadCallBack<CSuperStarOfTheDayValue>(a_strData, ref m_objSuperStarOfTheDayValue, ConstructorMethod_JSON);
	}
	#endregion Load/Save Data

	protected override void PostLoadData()
	{
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
