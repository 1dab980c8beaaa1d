using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's objective data (CUserProfileRC.UserObjectivesData), saved in the game document:
///  - dob2: today's daily objectives, "version;id,status;id,status;id,status"
///    (DaliyObjectiveObjectToCSVJSON, read back by CGameFSM.SetUserDaliyObjective);
///  - storage2: the counters the conditions test, "type,value;..." (LocalStorageObjectToCSVJSON,
///    read back by CGameFSM.setUserStorage); lifetime counters under their condition type, the
///    counters of today's daily objectives under DAILY_KEY_OFFSET + type;
///  - ach2: the achievements' statuses, "id,status;..." (AchivementObjectToCSVJSON, read back by
///    CGameFSM.setAchievement).
/// A status is the number of a CAchievementAndObjectiveManager.eObjectiveStatus.
/// </summary>
[Serializable]
public class CObjectiveAndAchievementSaveData
{
	#region Constants
	/// <summary>Key offset of the daily counters in storage2.</summary>
	public const int DAILY_KEY_OFFSET = 100;
	/// <summary>Number of daily objectives given at a time.</summary>
	public const int DAILY_OBJECTIVE_COUNT = 3;
	#endregion

	#region Fields
	private int m_iDaliyObjectiveVersion = 0;

	/// <summary>Today's daily objectives (id -> status), in the order they are shown.</summary>
	public Dictionary<int, CAchievementAndObjectiveManager.eObjectiveStatus> m_DailyObjectiveDataToBeSaved = new Dictionary<int, CAchievementAndObjectiveManager.eObjectiveStatus>();

	/// <summary>Lifetime counters (condition type -> value); every condition type is present.</summary>
	public Dictionary<CAchievementAndObjectiveManager.eConditionType, int> m_ValuesToSaveForLocalChecks = NewCounters();

	/// <summary>Counters since today's daily objectives were given; every condition type is present.</summary>
	public Dictionary<CAchievementAndObjectiveManager.eConditionType, int> m_DailyValues = NewCounters();

	private Dictionary<int, CAchievementAndObjectiveManager.eObjectiveStatus> m_AchievementData = new Dictionary<int, CAchievementAndObjectiveManager.eObjectiveStatus>();
	#endregion

	#region Properties
	public int DaliyObjectiveVersion
	{
		get { return m_iDaliyObjectiveVersion; }
		set { m_iDaliyObjectiveVersion = value; }
	}
	#endregion

	#region Set / Get
	/// <summary>
	/// Sets today's daily objectives: a_Objectives[i] with status a_Values[i].
	/// </summary>
	public void SetNewDOBForUser(int[] a_Objectives, int[] a_Values)
	{
		m_DailyObjectiveDataToBeSaved.Clear();
		for (int i = 0; i < a_Objectives.Length && i < a_Values.Length; i++)
		{
			m_DailyObjectiveDataToBeSaved[a_Objectives[i]] = (CAchievementAndObjectiveManager.eObjectiveStatus)a_Values[i];
		}
	}

	/// <summary>
	/// Takes the counters read from storage2 (keys of unknown condition types are dropped).
	/// </summary>
	public void SetlocalStorageData(Dictionary<int, int> a_LocalData)
	{
		foreach (KeyValuePair<int, int> aEntry in a_LocalData)
		{
			bool aIsDaily = aEntry.Key >= DAILY_KEY_OFFSET;
			int aType = aIsDaily ? aEntry.Key - DAILY_KEY_OFFSET : aEntry.Key;
			if (!Enum.IsDefined(typeof(CAchievementAndObjectiveManager.eConditionType), aType))
			{
				continue;
			}
			if (aIsDaily)
			{
				m_DailyValues[(CAchievementAndObjectiveManager.eConditionType)aType] = aEntry.Value;
			}
			else
			{
				m_ValuesToSaveForLocalChecks[(CAchievementAndObjectiveManager.eConditionType)aType] = aEntry.Value;
			}
		}
	}

	/// <summary>
	/// Takes the achievements' statuses read from ach2 (achievement id -> status number).
	/// </summary>
	public void SetAchivmentData(Dictionary<int, int> a_AchievementData)
	{
		foreach (KeyValuePair<int, int> aEntry in a_AchievementData)
		{
			m_AchievementData[aEntry.Key] = (CAchievementAndObjectiveManager.eObjectiveStatus)aEntry.Value;
		}
	}

	public CAchievementAndObjectiveManager.eObjectiveStatus GetAchievementDataStatus(int a_AchievementId)
	{
		CAchievementAndObjectiveManager.eObjectiveStatus aStatus;
		if (m_AchievementData.TryGetValue(a_AchievementId, out aStatus))
		{
			return aStatus;
		}
		return CAchievementAndObjectiveManager.eObjectiveStatus.NotCompleted;
	}

	public void SetAchievementDataStatus(int a_AchievementId, CAchievementAndObjectiveManager.eObjectiveStatus a_Status)
	{
		m_AchievementData[a_AchievementId] = a_Status;
	}
	#endregion

	#region Daily objectives
	/// <summary>
	/// Gives a new player today's daily objectives from the objectives master, when it is known.
	/// </summary>
	public void CreateDefaultDailyObjective()
	{
		List<int> aIds = CAchievementAndObjectiveManager.Instance.GetLatestDailyObjectiveIds();
		if (aIds.Count == 0)
		{
			DebugUtils.Log("No daily objectives known yet; none given", (int)DebugLev.DEBUG, DebugCategory.ALL);
			return;
		}
		SetNewDailyObjectives(CAchievementAndObjectiveManager.Instance.LatestDailyObjectiveVersion, aIds);
	}

	/// <summary>
	/// Receives an objectives document from the server (the objectives master or the latest daily
	/// objectives): its objectives are kept by CAchievementAndObjectiveManager, and when its
	/// version ("ver") differs from the player's, the player gets the new daily objectives, not
	/// completed, with their daily counters reset.
	/// </summary>
	public void FetchDailyObjectiveFromServerCallBack(string a_strDocument)
	{
		if (!CAchievementAndObjectiveManager.Instance.SetObjectivesMaster(a_strDocument))
		{
			return;
		}

		int aVersion = CAchievementAndObjectiveManager.Instance.LatestDailyObjectiveVersion;
		List<int> aIds = CAchievementAndObjectiveManager.Instance.GetLatestDailyObjectiveIds();
		if (aVersion != DaliyObjectiveVersion && aIds.Count > 0)
		{
			DebugUtils.Log("New daily objectives, version " + DaliyObjectiveVersion + " -> " + aVersion, (int)DebugLev.DEBUG, DebugCategory.ALL);
			SetNewDailyObjectives(aVersion, aIds);
			CUserProfileRC.Instance.SaveAllData(true);
		}

		if (CGameFSM.Instance != null)
		{
			CGameFSM.Instance.PostFetchDailyObjectiveFromServer();
			CGameFSM.Instance.AfterDailyObjectiveRecived();
		}
	}

	private void SetNewDailyObjectives(int a_iVersion, List<int> a_Ids)
	{
		DaliyObjectiveVersion = a_iVersion;
		m_DailyObjectiveDataToBeSaved.Clear();
		foreach (int aId in a_Ids.Take(DAILY_OBJECTIVE_COUNT))
		{
			m_DailyObjectiveDataToBeSaved[aId] = CAchievementAndObjectiveManager.eObjectiveStatus.NotCompleted;
		}
		m_DailyValues = NewCounters();
	}
	#endregion

	#region Write (the game document's strings)
	/// <summary>
	/// "version;id,status;id,status;id,status" (dob2).
	/// </summary>
	public string DaliyObjectiveObjectToCSVJSON()
	{
		StringBuilder aBuilder = new StringBuilder();
		aBuilder.Append(DaliyObjectiveVersion.ToString(CultureInfo.InvariantCulture));
		foreach (KeyValuePair<int, CAchievementAndObjectiveManager.eObjectiveStatus> aEntry in m_DailyObjectiveDataToBeSaved)
		{
			aBuilder.Append(';').Append(aEntry.Key).Append(',').Append((int)aEntry.Value);
		}
		return aBuilder.ToString();
	}

	/// <summary>
	/// "type,value;..." of the lifetime counters, then DAILY_KEY_OFFSET + type for the daily ones
	/// (storage2).
	/// </summary>
	public string LocalStorageObjectToCSVJSON()
	{
		List<string> aEntries = new List<string>();
		foreach (KeyValuePair<CAchievementAndObjectiveManager.eConditionType, int> aEntry in m_ValuesToSaveForLocalChecks)
		{
			aEntries.Add((int)aEntry.Key + "," + aEntry.Value);
		}
		foreach (KeyValuePair<CAchievementAndObjectiveManager.eConditionType, int> aEntry in m_DailyValues)
		{
			aEntries.Add((DAILY_KEY_OFFSET + (int)aEntry.Key) + "," + aEntry.Value);
		}
		return string.Join(";", aEntries.ToArray());
	}

	/// <summary>
	/// "id,status;..." of the achievements (ach2).
	/// </summary>
	public string AchivementObjectToCSVJSON()
	{
		List<string> aEntries = new List<string>();
		foreach (KeyValuePair<int, CAchievementAndObjectiveManager.eObjectiveStatus> aEntry in m_AchievementData)
		{
			aEntries.Add(aEntry.Key + "," + (int)aEntry.Value);
		}
		return string.Join(";", aEntries.ToArray());
	}
	#endregion

	#region Read (the same strings, for the profile saved on the device)
	/// <summary>
	/// Reads back the three strings written above, as the game document's readers do: dob2 needs
	/// a version and three objectives, storage2 and ach2 take every "key,value" entry.
	/// </summary>
	public void ReadFromCSVJSON(string a_strDailyObjectives, string a_strLocalStorage, string a_strAchievements)
	{
		if (!string.IsNullOrEmpty(a_strDailyObjectives))
		{
			string[] aWords = a_strDailyObjectives.Split(';');
			if (aWords.Length >= DAILY_OBJECTIVE_COUNT + 1)
			{
				List<int> aObjectives = new List<int>();
				List<int> aValues = new List<int>();
				for (int i = 1; i <= DAILY_OBJECTIVE_COUNT; i++)
				{
					string[] aPair = aWords[i].Split(',');
					aObjectives.Add(int.Parse(aPair[0], CultureInfo.InvariantCulture));
					aValues.Add(int.Parse(aPair[1], CultureInfo.InvariantCulture));
				}
				DaliyObjectiveVersion = int.Parse(aWords[0], CultureInfo.InvariantCulture);
				SetNewDOBForUser(aObjectives.ToArray(), aValues.ToArray());
			}
		}
		SetlocalStorageData(ReadPairs(a_strLocalStorage));
		SetAchivmentData(ReadPairs(a_strAchievements));
	}

	private static Dictionary<int, int> ReadPairs(string a_strPairs)
	{
		Dictionary<int, int> aPairs = new Dictionary<int, int>();
		if (string.IsNullOrEmpty(a_strPairs))
		{
			return aPairs;
		}
		foreach (string aEntry in a_strPairs.Split(';'))
		{
			string[] aPair = aEntry.Split(',');
			if (aPair.Length == 2)
			{
				aPairs[int.Parse(aPair[0], CultureInfo.InvariantCulture)] = int.Parse(aPair[1], CultureInfo.InvariantCulture);
			}
		}
		return aPairs;
	}
	#endregion

	#region Helpers
	private static Dictionary<CAchievementAndObjectiveManager.eConditionType, int> NewCounters()
	{
		Dictionary<CAchievementAndObjectiveManager.eConditionType, int> aCounters = new Dictionary<CAchievementAndObjectiveManager.eConditionType, int>();
		foreach (CAchievementAndObjectiveManager.eConditionType aType in Enum.GetValues(typeof(CAchievementAndObjectiveManager.eConditionType)))
		{
			aCounters[aType] = 0;
		}
		return aCounters;
	}
	#endregion
}
