/*
 * Holds one reward table keyed by match mode and team difficulty, built either empty or from a
 * parsed JSON object whose reward entries each become a CProbabilityReward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The reward table of one match mode against teams of one difficulty. Read from
/// {"m_MatchType":"WorldTour","m_Difficulty":"Level1","m_lstRewards":[CProbabilityReward,..]}.
/// </summary>
[Serializable]
public class CRewardForMatch
{
	#region Enums
	public enum ERewardMatch
	{
		WorldTour,
		WorldCup
	}
	#endregion

	#region Members
	public ERewardMatch m_MatchType;
	public CIGTeam.ETeamLevelDifficulty m_Difficulty;
	public List<CProbabilityReward> m_lstRewards = new List<CProbabilityReward>();
	#endregion

	#region Constructors
	public CRewardForMatch()
	{
	}

	public CRewardForMatch(JSON a_objJSON)
	{
		// Both enums are read from their names through CUtilities.ConvertStringToEnum, and the
		// rewards are added in array order; OfType skips any array element that is not a JSON
		// object.
		m_MatchType = CUtilities.ConvertStringToEnum<ERewardMatch>((string)a_objJSON["m_MatchType"]);
		m_Difficulty = CUtilities.ConvertStringToEnum<CIGTeam.ETeamLevelDifficulty>((string)a_objJSON["m_Difficulty"]);
		((IEnumerable)a_objJSON["m_lstRewards"]).OfType<JSON>().ToList().ForEach(
			aReward => m_lstRewards.Add(new CProbabilityReward(aReward)));
	}
	#endregion
}
