using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One objective (a daily objective or an achievement) of the objectives master document: its id,
/// title, description, reward, and the conditions that complete it, each a counter
/// (CAchievementAndObjectiveManager.eConditionType) and the value it has to reach. Read from a JSON
/// object whose keys are the field names:
/// {"m_ObjectiveId":"1","m_ObjectiveName":"...","m_StringToShow":"...","m_RewardHardCurrency":"10",
///  "m_LstOfConditionToTest":[{"m_ConditionType":"MatchesCompleted","m_ValueToTest":"3"}]}
/// </summary>
[Serializable]
public class CObjectiveNode
{
	#region Condition
	[Serializable]
	public class CObjectiveCondition
	{
		public CAchievementAndObjectiveManager.eConditionType m_ConditionType;
		public int m_ValueToTest;
	}
	#endregion

	#region Fields
	public int m_ObjectiveId;
	public string m_ObjectiveName = string.Empty;
	public string m_StringToShow = string.Empty;
	public int m_RewardHardCurrency;
	public List<CObjectiveCondition> m_LstOfConditionToTest = new List<CObjectiveCondition>();
	#endregion

	#region Constructors
	public CObjectiveNode()
	{
	}

	public CObjectiveNode(JSON a_Data)
	{
		m_ObjectiveId = ReadInt(a_Data, "m_ObjectiveId");
		m_ObjectiveName = ReadString(a_Data, "m_ObjectiveName");
		m_StringToShow = ReadString(a_Data, "m_StringToShow");
		m_RewardHardCurrency = ReadInt(a_Data, "m_RewardHardCurrency");

		if (a_Data.ContainsKey("m_LstOfConditionToTest") && a_Data["m_LstOfConditionToTest"] != null)
		{
			foreach (JSON aConditionData in a_Data["m_LstOfConditionToTest"])
			{
				CAchievementAndObjectiveManager.eConditionType aType;
				string aTypeName = ReadString(aConditionData, "m_ConditionType");
				if (!Enum.TryParse(aTypeName, out aType) || !Enum.IsDefined(typeof(CAchievementAndObjectiveManager.eConditionType), aType))
				{
					DebugUtils.Warning("Objective " + m_ObjectiveId + ": unknown condition type '" + aTypeName + "' skipped");
					continue;
				}
				CObjectiveCondition aCondition = new CObjectiveCondition();
				aCondition.m_ConditionType = aType;
				aCondition.m_ValueToTest = ReadInt(aConditionData, "m_ValueToTest");
				m_LstOfConditionToTest.Add(aCondition);
			}
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// True when every condition has reached its value in a_Values (an objective without
	/// conditions is never met).
	/// </summary>
	public bool AreConditionsMet(Dictionary<CAchievementAndObjectiveManager.eConditionType, int> a_Values)
	{
		if (m_LstOfConditionToTest.Count == 0)
		{
			return false;
		}
		foreach (CObjectiveCondition aCondition in m_LstOfConditionToTest)
		{
			int aValue;
			if (!a_Values.TryGetValue(aCondition.m_ConditionType, out aValue) || aValue < aCondition.m_ValueToTest)
			{
				return false;
			}
		}
		return true;
	}
	#endregion

	#region Helpers
	private static string ReadString(JSON a_Data, string a_strKey)
	{
		if (a_Data == null || !a_Data.ContainsKey(a_strKey))
		{
			return string.Empty;
		}
		return (string)a_Data[a_strKey] ?? string.Empty;
	}

	private static int ReadInt(JSON a_Data, string a_strKey)
	{
		int aValue;
		int.TryParse(ReadString(a_Data, a_strKey).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out aValue);
		return aValue;
	}
	#endregion
}
