using System;

/// <summary>
/// One match of a tour fixture: who plays (team ids), its match id (which picks the overs in
/// WorldTourMatchInfoData), the user's result in a world tour and the winner in a world cup.
/// Read from {"m_iMatchID":"1","m_team1ID":"0","m_team2ID":"3","m_winningTeamID":"-1",
/// "m_WinningWeightTeam1":"5","m_WinningWeightTeam2":"5"}.
/// </summary>
[Serializable]
public class CWorldTourTeam
{
	#region Enums
	/// <summary>
	/// The user's result of the match. The numbers are stored in the "fixtureTeam" save string and
	/// counted back as 1 win, 2 loss, 3 draw. NONE, NOTSTARTED and NotPlayed all name the one state of a
	/// match not played yet (0).
	/// </summary>
	public enum EMatchStatus
	{
		NONE = 0,
		WIN = 1,
		LOSE = 2,
		DRAW = 3,
		NOTSTARTED = NONE,
		NotPlayed = NONE
	}
	#endregion

	#region Members
	public int m_iMatchID;
	public int m_team1ID;
	public int m_team2ID;
	// World cup: -1 not played, 0 a draw, else the winning team's id.
	public int m_winningTeamID = -1;
	// Weights of each side when a world cup match between two AI teams is simulated.
	public int m_WinningWeightTeam1;
	public int m_WinningWeightTeam2;
	public EMatchStatus m_MatchStatus = EMatchStatus.NOTSTARTED;
	#endregion

	#region Constructors
	public CWorldTourTeam()
	{
	}

	public CWorldTourTeam(CWorldTourTeam a_team)
	{
		m_iMatchID = a_team.m_iMatchID;
		m_team1ID = a_team.m_team1ID;
		m_team2ID = a_team.m_team2ID;
		m_winningTeamID = a_team.m_winningTeamID;
		m_WinningWeightTeam1 = a_team.m_WinningWeightTeam1;
		m_WinningWeightTeam2 = a_team.m_WinningWeightTeam2;
		m_MatchStatus = a_team.m_MatchStatus;
	}

	public CWorldTourTeam(JSON a_objJSON)
	{
		m_iMatchID = Int32.Parse((string)a_objJSON["m_iMatchID"]);
		m_team1ID = Int32.Parse((string)a_objJSON["m_team1ID"]);
		m_team2ID = Int32.Parse((string)a_objJSON["m_team2ID"]);
		if (a_objJSON.ContainsKey("m_winningTeamID"))
		{
			m_winningTeamID = Int32.Parse((string)a_objJSON["m_winningTeamID"]);
		}
		if (a_objJSON.ContainsKey("m_WinningWeightTeam1"))
		{
			m_WinningWeightTeam1 = Int32.Parse((string)a_objJSON["m_WinningWeightTeam1"]);
		}
		if (a_objJSON.ContainsKey("m_WinningWeightTeam2"))
		{
			m_WinningWeightTeam2 = Int32.Parse((string)a_objJSON["m_WinningWeightTeam2"]);
		}
	}
	#endregion
}
