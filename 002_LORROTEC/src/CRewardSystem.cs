using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Rolls rewards from the economy's reward tables (EconomyValues.Rewards) and grants the world tour ones.
/// </summary>
public class CRewardSystem : Singleton<CRewardSystem>
{
	#region singleton class boilerplate
	CRewardSystem() {}
	#endregion

	#region Rewards
	/// <summary>
	/// Rolls the reward for the outcome a_rewardType of a match of mode a_matchType against a team of
	/// difficulty a_difficulty. One roll of 0 to 99 walks the table's lines for that outcome, each
	/// covering its chance: 50 and 30 give the first line on 0-49, the second on 50-79 and nothing on
	/// 80-99. No table, or a roll past every line, gives an EMPTY reward.
	/// </summary>
	public CReturnReward GetReward(CIGTeam.ETeamLevelDifficulty a_difficulty, CRewardForMatch.ERewardMatch a_matchType, CProbabilityReward.ERewardType a_rewardType)
	{
		CRewardForMatch aTable = EconomyValues.Instance.Rewards.FirstOrDefault(aRow => aRow.m_MatchType == a_matchType && aRow.m_Difficulty == a_difficulty);
		if (aTable == null)
		{
			DebugUtils.Warning("CRewardSystem: no reward table for " + a_matchType + " " + a_difficulty);
			return new CReturnReward();
		}

		int aRoll = UnityEngine.Random.Range(0, 100);
		int aBand = 0;
		foreach (CProbabilityReward aLine in aTable.m_lstRewards)
		{
			if (aLine.m_RewardType != a_rewardType)
			{
				continue;
			}
			aBand += aLine.m_iProbability;
			if (aRoll < aBand)
			{
				return new CReturnReward(aLine.m_Reward, aLine.m_iValue);
			}
		}
		return new CReturnReward();
	}

	/// <summary>
	/// Grants the reward of a world tour match: only a won match earns one, rolled against the
	/// difficulty of the opposing team. Returns what was granted.
	/// </summary>
	public CReturnReward GetRewardWorldTourMatch(CWorldTourTeam.EMatchStatus a_result)
	{
		if (a_result != CWorldTourTeam.EMatchStatus.WIN)
		{
			return new CReturnReward();
		}
		CReturnReward aReward = GetReward(OpponentDifficulty(), CRewardForMatch.ERewardMatch.WorldTour, CProbabilityReward.ERewardType.WIN);
		Grant(aReward);
		return aReward;
	}

	/// <summary>
	/// Grants the reward of a world tour fixture won for the first time. Returns what was granted.
	/// </summary>
	public CReturnReward GetRewardWorldTourSeries()
	{
		CReturnReward aReward = GetReward(OpponentDifficulty(), CRewardForMatch.ERewardMatch.WorldTour, CProbabilityReward.ERewardType.SERIES);
		Grant(aReward);
		return aReward;
	}

	/// <summary>
	/// The difficulty of the team the user plays now; Level1 when it is not known.
	/// </summary>
	CIGTeam.ETeamLevelDifficulty OpponentDifficulty()
	{
		CIGTeamManagement aTeams = CGameFSM.Instance.TeamData;
		CIGTeam aOpponent = aTeams != null ? aTeams.GetTeamByID(CGameFSM.Instance.OppositionTeamID) : null;
		return aOpponent != null ? aOpponent.TeamLevelDifficulty : CIGTeam.ETeamLevelDifficulty.Level1;
	}

	/// <summary>
	/// Adds the reward's gold or silver to the user's profile and saves the profile.
	/// </summary>
	void Grant(CReturnReward a_reward)
	{
		switch (a_reward.m_type)
		{
			case CReturnReward.RewardType.GOLD:
				CGameFSM.Instance.AddGoldAndDust(a_reward.m_iValue, 0);
				break;
			case CReturnReward.RewardType.SILVER:
				CGameFSM.Instance.AddGoldAndDust(0, a_reward.m_iValue);
				break;
			default:
				return;
		}
		DebugUtils.Log("CRewardSystem: granted " + a_reward, 3, DebugCategory.ALL);
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
	}
	#endregion
}
