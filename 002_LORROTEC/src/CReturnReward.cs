using System;

/// <summary>
/// A reward that was rolled: what it is and how much. EMPTY means the roll gave nothing.
/// </summary>
[Serializable]
public class CReturnReward
{
	#region Enums
	public enum RewardType
	{
		EMPTY,
		GOLD,
		SILVER
	}
	#endregion

	#region Members
	public RewardType m_type = RewardType.EMPTY;
	public int m_iValue;
	#endregion

	#region Constructors
	public CReturnReward()
	{
	}

	public CReturnReward(RewardType a_type, int a_iValue)
	{
		m_type = a_type;
		m_iValue = a_iValue;
	}
	#endregion

	public override string ToString()
	{
		return m_type + " " + m_iValue;
	}
}
