using System;

/// <summary>
/// A player of a team in the current match: the player as the match uses him (looks, skills) and
/// his figures.
/// </summary>
[Serializable]
public class CMatchPlayerDataVO
{
	#region Members
	CIGModelPlayer m_ModelPlayer;

	/// <summary>His figures in this match: runs and balls faced as a batsman; balls, runs and wickets as a bowler.</summary>
	public int m_iRuns;
	public int m_iBallsFaced;
	public int m_iBallsBowled;
	public int m_iRunsConceded;
	public int m_iWickets;
	#endregion

	public CMatchPlayerDataVO(CIGModelPlayer a_ModelPlayer)
	{
		m_ModelPlayer = a_ModelPlayer;
	}

	public CIGModelPlayer ModelPlayer
	{
		get { return m_ModelPlayer; }
	}
}
