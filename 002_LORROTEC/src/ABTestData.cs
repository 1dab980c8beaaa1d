using System;

/// <summary>
/// The user's AB test variant: the test, the variant the server assigned and the variant's profile.
/// The user's document in the ActiveABTestGm2 collection keeps it as
/// {"uid":"..","test2-101":"&lt;test&gt;","variant":"&lt;variant&gt;","profile":{..}}.
/// </summary>
[System.Serializable]
public class ABTestData : MasterBase
{
	#region Constants
	const string KEY_VARIANT = "variant";
	const string KEY_PROFILE = "profile";
	#endregion

	#region Members
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.ABTest;
	[NonSerialized]
	static ABTestData m_objABTestData;

	string m_strTestName = string.Empty;
	string m_strVariantName = string.Empty;
	string m_strProfile = "{}";
	#endregion

	#region Constructor
	public ABTestData() : base()
	{
		m_masterType = MasterBase.EMasterType.ABTest;
		m_iVersion = -1;
	}

	/// <summary>
	/// Reads the user's document (see the class summary).
	/// </summary>
	public ABTestData(JSON a_objJSON) : base()
	{
		m_masterType = MasterBase.EMasterType.ABTest;
		m_strTestName = (string)a_objJSON[StorageManager.KEY_AB_TEST_VERSION] ?? string.Empty;
		m_strVariantName = (string)a_objJSON[KEY_VARIANT] ?? string.Empty;
		m_strProfile = a_objJSON.ContainsKey(KEY_PROFILE) ? a_objJSON[KEY_PROFILE].ToString() : "{}";
	}

	public ABTestData(string a_strTestName, string a_strVariantName, JSON a_Profile) : base()
	{
		m_masterType = MasterBase.EMasterType.ABTest;
		m_strTestName = a_strTestName;
		m_strVariantName = a_strVariantName;
		m_strProfile = a_Profile != null ? a_Profile.ToString() : "{}";
	}

	protected override string ResourceName
	{
		get { return "ABTestData"; }
	}

	public ABTestData ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new ABTestData(a_objJSON);
	}
	#endregion Constructor

	#region helpers
	//Singleton
	public static ABTestData Instance
	{
		get
		{
			if (m_objABTestData == null)
			{
				m_objABTestData = new ABTestData();
			}
			return m_objABTestData;
		}
		set { m_objABTestData = value; }
	}

	/// <summary>
	/// The user's document for this assignment.
	/// </summary>
	string ToJSONText()
	{
		JSON aJSON = new JSON("{}");
		aJSON.Add(StorageManager.m_userIdKey, UserManager.Instance.UserName);
		aJSON.Add(StorageManager.KEY_AB_TEST_VERSION, m_strTestName);
		aJSON.Add(KEY_VARIANT, m_strVariantName);
		aJSON.Add(KEY_PROFILE, new JSON(m_strProfile));
		return aJSON.ToString();
	}
	#endregion

	#region Load/Save Data
	protected override void LoadFromServer()
	{
		Singleton<StorageManager>.Instance.LoadABData();
	}

	/// <summary>
	/// Online, asks the server for the user's assigned variant (answered through LoadDataCallBack, or,
	/// when the user has none yet, through the AB test service). Offline, keeps the saved one.
	/// </summary>
	public override void LoadData()
	{
		if (!ForceLoadLocal && Singleton<NetworkManager>.Instance.IsOnline)
		{
			LoadFromServer();
		}
		else
		{
			if (SerializedSave.FileExist(ResourceName))
			{
				SerializedSave.Load<ABTestData>(ResourceName, ref m_objABTestData, false);
			}
			PostLoadData();
		}
	}

	/// <summary>
	/// The user's document as the server keeps it.
	/// </summary>
	public override void LoadDataCallBack(string a_strData)
	{
		LoadCallBack<ABTestData>(a_strData, ref m_objABTestData, ConstructorMethod_JSON);
	}

	/// <summary>
	/// A variant the AB test service has just assigned: kept, saved to the user's document, then the
	/// chain goes on.
	/// </summary>
	public void LoadDataCallBack(string a_strTestName, string a_strVariantName, JSON a_Profile)
	{
		m_objABTestData = new ABTestData(a_strTestName, a_strVariantName, a_Profile);
		DebugUtils.Log("ABTestData: test " + a_strTestName + " variant " + a_strVariantName, 5, DebugCategory.ALL);
		SerializedSave.Save<ABTestData>(ResourceName, m_objABTestData);
		Singleton<StorageManager>.Instance.SaveOrUpdateUserABData(m_objABTestData.ToJSONText());
		CGameFSM.Instance.LoadMaster_CallBack(m_masterType);
		PostLoadData();
	}
	#endregion Load/Save Data

	protected override void PostLoadData()
	{
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
