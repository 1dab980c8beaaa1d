using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The economy master (document "economyMaster-101", or JSONResources/EconomyValues): prices, in-app
/// amounts, card pack odds, train times, the first eleven cards, the XP of each level and the reward
/// tables of the match modes.
/// </summary>
[System.Serializable]
public class EconomyValues : MasterBase
{
	#region Members
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.Economy;
	[NonSerialized]
	static EconomyValues m_objEconomyValues;

	int[] m_arrInvSlotCosts = new int[0];
	int[] m_arrTrainTime = new int[0];
	int[] m_arrFirstElevenIDS = new int[0];
	int[] m_arrCardPackCost = new int[0];
	int[] m_arrCardPackUnlockLevel = new int[0];
	int[] m_arrInAppSilver = new int[0];
	int[] m_arrInAppGold = new int[0];
	int[] m_arrLevelXP = new int[0];
	// Odds of each card tier (0 to 4) in a pack, by pack type.
	Dictionary<int, int[]> m_dictCardPackProbability = new Dictionary<int, int[]>();
	List<CRewardForMatch> m_lstRewards = new List<CRewardForMatch>();
	#endregion

	#region Constructor
	public EconomyValues() : base()
	{
		m_masterType = MasterBase.EMasterType.Economy;
		// -1 for a fresh instance, so any real version differs from it.
		m_iVersion = -1;
	}

	/// <summary>
	/// Reads {"ver":"1","InvSlotCosts":[..],"TrainTime":[..],"FirstElevenIDS":[..],"CardPackCost":[..],
	/// "CardPackUnlockLevel":[..],"InAppSilver":[..],"InAppGold":[..],"LevelXP":[..],
	/// "CardPackProbability":[{"PackType":1,"Probability":[t0,t1,t2,t3,t4]},..],
	/// "Rewards":[CRewardForMatch,..]}. Int32.Parse throws if "ver" is missing.
	/// </summary>
	public EconomyValues(JSON a_objJSON) : base()
	{
		m_masterType = MasterBase.EMasterType.Economy;
		m_iVersion = Int32.Parse((string)a_objJSON["ver"]);

		m_arrInvSlotCosts = ReadIntArray(a_objJSON, "InvSlotCosts");
		m_arrTrainTime = ReadIntArray(a_objJSON, "TrainTime");
		m_arrFirstElevenIDS = ReadIntArray(a_objJSON, "FirstElevenIDS");
		m_arrCardPackCost = ReadIntArray(a_objJSON, "CardPackCost");
		m_arrCardPackUnlockLevel = ReadIntArray(a_objJSON, "CardPackUnlockLevel");
		m_arrInAppSilver = ReadIntArray(a_objJSON, "InAppSilver");
		m_arrInAppGold = ReadIntArray(a_objJSON, "InAppGold");
		m_arrLevelXP = ReadIntArray(a_objJSON, "LevelXP");

		if (a_objJSON.ContainsKey("CardPackProbability"))
		{
			foreach (JSON aPack in ((IEnumerable)a_objJSON["CardPackProbability"]).OfType<JSON>())
			{
				m_dictCardPackProbability[Int32.Parse((string)aPack["PackType"])] = ReadIntArray(aPack, "Probability");
			}
		}

		if (a_objJSON.ContainsKey("Rewards"))
		{
			((IEnumerable)a_objJSON["Rewards"]).OfType<JSON>().ToList().ForEach(
				aReward => m_lstRewards.Add(new CRewardForMatch(aReward)));
		}
		DebugUtils.Log("m_objEconomyValues.m_iVersion: " + Version, 5, DebugCategory.ALL);
	}

	protected override string ResourceName
	{
		get { return "EconomyValues"; }
	}

	public EconomyValues ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new EconomyValues(a_objJSON);
	}

	static int[] ReadIntArray(JSON a_objJSON, string a_strKey)
	{
		if (!a_objJSON.ContainsKey(a_strKey))
		{
			return new int[0];
		}
		return ((IEnumerable)a_objJSON[a_strKey]).OfType<JSON>().Select(aValue => Int32.Parse((string)aValue)).ToArray();
	}
	#endregion Constructor

	#region helpers
	//Singleton
	public static EconomyValues Instance
	{
		get
		{
			if (m_objEconomyValues == null)
			{
				m_objEconomyValues = new EconomyValues();
			}
			return m_objEconomyValues;
		}
		set { m_objEconomyValues = value; }
	}

	/// <summary>
	/// Gold price of each further inventory slot, by the number already bought.
	/// </summary>
	public int[] InvSlotCosts { get { return m_arrInvSlotCosts; } }

	/// <summary>
	/// Training time of a card, by its level.
	/// </summary>
	public int[] TrainTime { get { return m_arrTrainTime; } }

	/// <summary>
	/// Ids of the eleven cards a new player is granted.
	/// </summary>
	public IEnumerable<int> FirstElevenIDS { get { return m_arrFirstElevenIDS; } }

	/// <summary>
	/// Price of each card pack, by pack index.
	/// </summary>
	public int[] CardPackCost { get { return m_arrCardPackCost; } }

	/// <summary>
	/// Player level at which each card pack can be bought, by pack index.
	/// </summary>
	public int[] CardPackUnlockLevel { get { return m_arrCardPackUnlockLevel; } }

	/// <summary>
	/// Silver of each in-app silver product, in store order.
	/// </summary>
	public int[] InAppSilver { get { return m_arrInAppSilver; } }

	/// <summary>
	/// Gold of each in-app gold product, in store order.
	/// </summary>
	public int[] InAppGold { get { return m_arrInAppGold; } }

	/// <summary>
	/// XP needed to reach each level: LevelXP[n] is the total XP of level n + 1.
	/// </summary>
	public int[] LevelXP { get { return m_arrLevelXP; } }

	/// <summary>
	/// The reward tables, one per match mode and team difficulty.
	/// </summary>
	public List<CRewardForMatch> Rewards { get { return m_lstRewards; } }

	/// <summary>
	/// The odds of each card tier (index 0 to 4) for one card of a pack of type a_iPackType. A pack type
	/// with no odds gives all zeros.
	/// </summary>
	public int[] ProbabilityForCardPack(int a_iPackType)
	{
		int[] aProbability;
		if (m_dictCardPackProbability.TryGetValue(a_iPackType, out aProbability))
		{
			return aProbability;
		}
		DebugUtils.Error("EconomyValues: no card odds for pack type " + a_iPackType);
		return new int[5];
	}
	#endregion

	#region Load/Save Data
	protected override void LoadFromServer()
	{
		Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadMasterEconomyData, StorageManager.KEY_ECONOMYMASTER_VERSION);
	}

	public override void LoadData()
	{
		Load<EconomyValues>(ref m_objEconomyValues, VersionData.Instance.EconomyDataVersion, ConstructorMethod_JSON);
	}

	/// <summary>
	/// An empty answer (a local write standing in for the server) carries no values: the ones loaded
	/// stay, and the chain goes on when the server's own answer arrives.
	/// </summary>
	public override void LoadDataCallBack(string a_strData)
	{
		if (string.IsNullOrEmpty(a_strData))
		{
			DebugUtils.Log("EconomyValues: empty answer, keeping version " + Version, 5, DebugCategory.ALL);
			return;
		}
		LoadCallBack<EconomyValues>(a_strData, ref m_objEconomyValues, ConstructorMethod_JSON);
	}
	#endregion Load/Save Data

	protected override void PostLoadData()
	{
		Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce = Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce && VersionData.Instance.EconomyDataVersion == EconomyValues.Instance.Version;
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
