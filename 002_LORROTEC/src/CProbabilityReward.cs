using System;

/// <summary>
/// One line of a reward table: for the outcome m_RewardType, a chance in percent of winning m_iValue of
/// the currency m_Reward. Read from {"m_RewardType":"WIN","m_iProbability":"50","m_Reward":"SILVER","m_iValue":"100"}.
/// </summary>
[Serializable]
public class CProbabilityReward
{
	#region Enums
	/// <summary>
	/// The outcome that earns the reward: a won match, or a won series (fixture or cup).
	/// </summary>
	public enum ERewardType
	{
		WIN,
		SERIES
	}
	#endregion

	#region Members
	public ERewardType m_RewardType;
	public int m_iProbability;
	public CReturnReward.RewardType m_Reward = CReturnReward.RewardType.EMPTY;
	public int m_iValue;
	#endregion

	#region Constructors
	public CProbabilityReward()
	{
	}

	public CProbabilityReward(JSON a_objJSON)
	{
		m_RewardType = CUtilities.ConvertStringToEnum<ERewardType>((string)a_objJSON["m_RewardType"]);
		m_iProbability = Int32.Parse((string)a_objJSON["m_iProbability"]);
		m_Reward = CUtilities.ConvertStringToEnum<CReturnReward.RewardType>((string)a_objJSON["m_Reward"]);
		m_iValue = Int32.Parse((string)a_objJSON["m_iValue"]);
	}
	#endregion
}
