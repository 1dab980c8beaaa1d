using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Daily objectives and achievements. The game reports what happens (SetValueChange): each event
/// raises counters (eConditionType) kept in the player's objective data
/// (CUserProfileRC.UserObjectivesData): lifetime counters for the achievements and counters since
/// today's daily objectives were given for those. An objective whose conditions are all met becomes
/// JustCompleted; claiming it pays its reward (gold for a daily objective, silver for an
/// achievement, as the achievements page shows it) and makes it Claimed.
/// A match's own counters wait until the match ends (MatchEnd); an interrupted match counts for
/// nothing.
/// The objectives themselves come from the objectives master document (SetObjectivesMaster):
/// {"ver":"3","DailyObjectives":[objective...],"Achievements":[objective...],"Latest":"1,4,7"}
/// (objective: see CObjectiveNode; "Latest": today's daily objective ids, else the first three).
/// The documents received are kept in PlayerPrefs (ObjectivesMaster, ObjectivesLatest) for offline
/// starts.
/// </summary>
public class CAchievementAndObjectiveManager : Singleton<CAchievementAndObjectiveManager>, ISingleton
{
	#region Enums
	/// <summary>Objective status; its number is what the game document stores.</summary>
	public enum eObjectiveStatus
	{
		NotCompleted,
		JustCompleted,
		Completed,
		Claimed
	}

	/// <summary>What the game reports to the objectives.</summary>
	public enum eObjectiveEventType
	{
		MatchEnd,
		WorldTour,
		FacebookConnection,
		GoldInStore,
		Store
	}

	/// <summary>The counters the objectives' conditions test; the number is the storage2 key.</summary>
	public enum eConditionType
	{
		MatchesCompleted,
		WorldTourMatchesWon,
		FacebookConnected,
		GoldSpentInStore,
		CardsBought,
		CardPacksBought
	}
	#endregion

	#region Constants
	private const string KEY_OBJECTIVES_MASTER = "ObjectivesMaster";
	private const string KEY_OBJECTIVES_LATEST = "ObjectivesLatest";
	#endregion

	#region datamember's
	private List<CObjectiveNode> m_lstDailyObjectives = new List<CObjectiveNode>();
	private List<CObjectiveNode> m_lstAchievements = new List<CObjectiveNode>();
	private List<int> m_lstLatestDailyObjectiveIds = new List<int>();
	private int m_iLatestDailyObjectiveVersion = 0;

	/// <summary>Counters of the match being played, added when it ends.</summary>
	private Dictionary<eConditionType, int> m_MatchValues = new Dictionary<eConditionType, int>();
	#endregion

	#region singleton class boilerplate
	CAchievementAndObjectiveManager() {}

	public void OnInstanceCreated()
	{
		// The objectives first, then the latest daily selection, as they arrived.
		string aMaster = PlayerPrefs.GetString(KEY_OBJECTIVES_MASTER, string.Empty);
		if (!string.IsNullOrEmpty(aMaster))
		{
			ReadObjectivesMaster(aMaster);
		}
		string aLatest = PlayerPrefs.GetString(KEY_OBJECTIVES_LATEST, string.Empty);
		if (!string.IsNullOrEmpty(aLatest))
		{
			ReadObjectivesMaster(aLatest);
		}
	}
	#endregion

	#region Properties
	public int LatestDailyObjectiveVersion
	{
		get { return m_iLatestDailyObjectiveVersion; }
	}

	private CObjectiveAndAchievementSaveData SaveData
	{
		get { return CUserProfileRC.Instance.UserObjectivesData; }
	}
	#endregion

	#region Objectives master
	/// <summary>
	/// Takes an objectives document; the lists it holds replace the known ones, and it is kept for
	/// offline starts (a document with objectives as the master, one with only a version and
	/// "Latest" as the latest selection). False when the text is not an objectives document.
	/// </summary>
	public bool SetObjectivesMaster(string a_strDocument)
	{
		if (!ReadObjectivesMaster(a_strDocument))
		{
			return false;
		}
		JSON aDocument = new JSON(a_strDocument);
		if (aDocument.ContainsKey("DailyObjectives") || aDocument.ContainsKey("Achievements"))
		{
			PlayerPrefs.SetString(KEY_OBJECTIVES_MASTER, a_strDocument);
			PlayerPrefs.DeleteKey(KEY_OBJECTIVES_LATEST);
		}
		else
		{
			PlayerPrefs.SetString(KEY_OBJECTIVES_LATEST, a_strDocument);
		}
		return true;
	}

	private bool ReadObjectivesMaster(string a_strDocument)
	{
		JSON aDocument;
		try
		{
			aDocument = new JSON(a_strDocument);
		}
		catch (FormatException e)
		{
			DebugUtils.Error("Objectives document is not JSON: " + e.Message);
			return false;
		}

		int aVersion;
		if (!aDocument.ContainsKey("ver") || !int.TryParse((string)aDocument["ver"], NumberStyles.Integer, CultureInfo.InvariantCulture, out aVersion))
		{
			DebugUtils.Error("Objectives document without a version: " + a_strDocument);
			return false;
		}
		m_iLatestDailyObjectiveVersion = aVersion;

		if (aDocument.ContainsKey("DailyObjectives"))
		{
			m_lstDailyObjectives = ReadObjectives(aDocument["DailyObjectives"]);
		}
		if (aDocument.ContainsKey("Achievements"))
		{
			m_lstAchievements = ReadObjectives(aDocument["Achievements"]);
		}

		m_lstLatestDailyObjectiveIds = new List<int>();
		if (aDocument.ContainsKey("Latest"))
		{
			foreach (string aId in ((string)aDocument["Latest"] ?? string.Empty).Split(','))
			{
				int aValue;
				if (int.TryParse(aId.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out aValue) && GetDailyObjective(aValue) != null)
				{
					m_lstLatestDailyObjectiveIds.Add(aValue);
				}
			}
		}
		if (m_lstLatestDailyObjectiveIds.Count == 0)
		{
			m_lstLatestDailyObjectiveIds = m_lstDailyObjectives.Take(CObjectiveAndAchievementSaveData.DAILY_OBJECTIVE_COUNT).Select(aNode => aNode.m_ObjectiveId).ToList();
		}
		DebugUtils.Log("Objectives master version " + aVersion + ": " + m_lstDailyObjectives.Count + " daily objectives, " + m_lstAchievements.Count + " achievements", (int)DebugLev.DEBUG, DebugCategory.ALL);
		return true;
	}

	private static List<CObjectiveNode> ReadObjectives(JSON a_List)
	{
		List<CObjectiveNode> aObjectives = new List<CObjectiveNode>();
		if (a_List != null)
		{
			foreach (JSON aObjective in a_List)
			{
				aObjectives.Add(new CObjectiveNode(aObjective));
			}
		}
		return aObjectives;
	}

	/// <summary>Ids of the daily objectives the latest objectives document gives for today.</summary>
	public List<int> GetLatestDailyObjectiveIds()
	{
		return new List<int>(m_lstLatestDailyObjectiveIds);
	}
	#endregion

	#region Lists
	/// <summary>The player's daily objectives for today, in order.</summary>
	public List<CObjectiveNode> GetListOfDailyObjectives()
	{
		List<CObjectiveNode> aList = new List<CObjectiveNode>();
		foreach (int aId in SaveData.m_DailyObjectiveDataToBeSaved.Keys)
		{
			CObjectiveNode aNode = GetDailyObjective(aId);
			if (aNode != null)
			{
				aList.Add(aNode);
			}
		}
		return aList;
	}

	public List<CObjectiveNode> GetListOfAchievements()
	{
		return new List<CObjectiveNode>(m_lstAchievements);
	}

	private CObjectiveNode GetDailyObjective(int a_Id)
	{
		return m_lstDailyObjectives.Find(aNode => aNode.m_ObjectiveId == a_Id);
	}

	private CObjectiveNode GetAchievement(int a_Id)
	{
		return m_lstAchievements.Find(aNode => aNode.m_ObjectiveId == a_Id);
	}
	#endregion

	#region Events
	/// <summary>
	/// Reports an event: MatchEnd (adds the ended match's counters), WorldTour (a world tour
	/// fixture won), FacebookConnection, GoldInStore (args: the gold spent) and Store (args: the
	/// CStorePage_new.EPurchaseType bought, and for a card its tier). The objectives met by it
	/// become JustCompleted; at the end of a match they are shown in the objectives popup.
	/// </summary>
	public void SetValueChange(eObjectiveEventType a_Event, object[] a_Args = null)
	{
		switch (a_Event)
		{
		case eObjectiveEventType.MatchEnd:
			foreach (KeyValuePair<eConditionType, int> aEntry in m_MatchValues)
			{
				AddToCounters(aEntry.Key, aEntry.Value);
			}
			m_MatchValues.Clear();
			break;
		case eObjectiveEventType.WorldTour:
			AddToCounters(eConditionType.WorldTourMatchesWon, 1);
			break;
		case eObjectiveEventType.FacebookConnection:
			SaveData.m_ValuesToSaveForLocalChecks[eConditionType.FacebookConnected] = 1;
			SaveData.m_DailyValues[eConditionType.FacebookConnected] = 1;
			break;
		case eObjectiveEventType.GoldInStore:
			if (a_Args != null && a_Args.Length > 0)
			{
				AddToCounters(eConditionType.GoldSpentInStore, Convert.ToInt32(a_Args[0], CultureInfo.InvariantCulture));
			}
			break;
		case eObjectiveEventType.Store:
			if (a_Args != null && a_Args.Length > 0 && a_Args[0] is CStorePage_new.EPurchaseType)
			{
				CStorePage_new.EPurchaseType aPurchase = (CStorePage_new.EPurchaseType)a_Args[0];
				if (aPurchase == CStorePage_new.EPurchaseType.Card)
				{
					AddToCounters(eConditionType.CardsBought, 1);
				}
				else if (aPurchase == CStorePage_new.EPurchaseType.CardPacks)
				{
					AddToCounters(eConditionType.CardPacksBought, 1);
				}
			}
			break;
		}

		List<LORROTEC.Tuple<bool, CObjectiveNode>> aCompleted = TestObjectives();
		DebugUtils.Log("Objective event " + a_Event + ": " + aCompleted.Count + " objectives completed", (int)DebugLev.DEBUG, DebugCategory.ALL);
		CUserProfileRC.Instance.SaveAllData(false);

		if (a_Event == eObjectiveEventType.MatchEnd && aCompleted.Count > 0 && CGameFSM.Instance != null)
		{
			CGameFSM.Instance.ShowObjectives(aCompleted);
		}
	}

	/// <summary>
	/// A match ended with its result synced: it counts as a completed match when the match end is
	/// reported.
	/// </summary>
	public void CompletedMatchWithDataSync()
	{
		int aValue;
		m_MatchValues.TryGetValue(eConditionType.MatchesCompleted, out aValue);
		m_MatchValues[eConditionType.MatchesCompleted] = aValue + 1;
	}

	/// <summary>Forgets the counters of the match that ended.</summary>
	public void ResetValuesAfterMatchEnd()
	{
		m_MatchValues.Clear();
	}

	/// <summary>
	/// The game is left (quit): the match under way counts for nothing, and the objective data
	/// gathered so far is saved.
	/// </summary>
	public void InterruptMatchAndObjectives()
	{
		m_MatchValues.Clear();
		CUserProfileRC.Instance.SaveAllData(false);
	}
	#endregion

	#region Claim
	/// <summary>
	/// Pays the reward of every JustCompleted daily objective and achievement and marks them
	/// Claimed. True when any was claimed (the caller then saves).
	/// </summary>
	public bool ClaimAllJustCompletedObjectives()
	{
		bool aClaimed = false;
		foreach (int aId in SaveData.m_DailyObjectiveDataToBeSaved.Keys.ToList())
		{
			if (SaveData.m_DailyObjectiveDataToBeSaved[aId] == eObjectiveStatus.JustCompleted)
			{
				CObjectiveNode aNode = GetDailyObjective(aId);
				if (aNode != null)
				{
					Singleton<CUserInventory>.Instance.UserProfile.AddGold(aNode.m_RewardHardCurrency);
				}
				SaveData.m_DailyObjectiveDataToBeSaved[aId] = eObjectiveStatus.Claimed;
				aClaimed = true;
			}
		}
		foreach (CObjectiveNode aNode in m_lstAchievements)
		{
			if (SaveData.GetAchievementDataStatus(aNode.m_ObjectiveId) == eObjectiveStatus.JustCompleted)
			{
				ClaimAchievement(aNode);
				aClaimed = true;
			}
		}
		if (aClaimed)
		{
			CUserProfileRC.Instance.SaveAllData(true);
		}
		return aClaimed;
	}

	/// <summary>
	/// Claims one achievement: pays its reward if it is completed and not claimed yet.
	/// </summary>
	public void ClaimFromOverAllAchievementsRewards(int a_AchievementId)
	{
		CObjectiveNode aNode = GetAchievement(a_AchievementId);
		eObjectiveStatus aStatus = SaveData.GetAchievementDataStatus(a_AchievementId);
		if (aNode == null || (aStatus != eObjectiveStatus.JustCompleted && aStatus != eObjectiveStatus.Completed))
		{
			DebugUtils.Log("Achievement " + a_AchievementId + " has nothing to claim (" + aStatus + ")", (int)DebugLev.DEBUG, DebugCategory.ALL);
			return;
		}
		ClaimAchievement(aNode);
		CUserProfileRC.Instance.SaveAllData(true);
	}

	private void ClaimAchievement(CObjectiveNode a_Node)
	{
		Singleton<CUserInventory>.Instance.UserProfile.AddDust(a_Node.m_RewardHardCurrency);
		SaveData.SetAchievementDataStatus(a_Node.m_ObjectiveId, eObjectiveStatus.Claimed);
	}
	#endregion

	#region Implimentation
	private void AddToCounters(eConditionType a_Type, int a_iValue)
	{
		SaveData.m_ValuesToSaveForLocalChecks[a_Type] += a_iValue;
		SaveData.m_DailyValues[a_Type] += a_iValue;
	}

	/// <summary>
	/// Marks JustCompleted every not completed objective whose conditions are met (daily ones on
	/// the daily counters, achievements on the lifetime ones); returns them (true for an
	/// achievement).
	/// </summary>
	private List<LORROTEC.Tuple<bool, CObjectiveNode>> TestObjectives()
	{
		List<LORROTEC.Tuple<bool, CObjectiveNode>> aCompleted = new List<LORROTEC.Tuple<bool, CObjectiveNode>>();
		foreach (int aId in SaveData.m_DailyObjectiveDataToBeSaved.Keys.ToList())
		{
			CObjectiveNode aNode = GetDailyObjective(aId);
			if (aNode != null && SaveData.m_DailyObjectiveDataToBeSaved[aId] == eObjectiveStatus.NotCompleted && aNode.AreConditionsMet(SaveData.m_DailyValues))
			{
				SaveData.m_DailyObjectiveDataToBeSaved[aId] = eObjectiveStatus.JustCompleted;
				aCompleted.Add(new LORROTEC.Tuple<bool, CObjectiveNode>(false, aNode));
			}
		}
		foreach (CObjectiveNode aNode in m_lstAchievements)
		{
			if (SaveData.GetAchievementDataStatus(aNode.m_ObjectiveId) == eObjectiveStatus.NotCompleted && aNode.AreConditionsMet(SaveData.m_ValuesToSaveForLocalChecks))
			{
				SaveData.SetAchievementDataStatus(aNode.m_ObjectiveId, eObjectiveStatus.JustCompleted);
				aCompleted.Add(new LORROTEC.Tuple<bool, CObjectiveNode>(true, aNode));
			}
		}
		return aCompleted;
	}
	#endregion
}
