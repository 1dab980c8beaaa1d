using System;
using System.Collections.Generic;

/// <summary>
/// One side of the current match: its name, its players in batting order, the dress (kit) it wears
/// and the bowler it has chosen for the next over.
/// </summary>
[Serializable]
public class CMatchDataVO
{
	#region Members
	public List<CMatchPlayerDataVO> m_TeamData = new List<CMatchPlayerDataVO>();
	public string m_strTeamName = string.Empty;
	public string m_strDressName = string.Empty;
	public int m_CurrentBowlerId = -1;
	#endregion
}
