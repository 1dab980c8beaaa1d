using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The rank table: the World Cup's group of the player's team (opened from the cup's fixtures) or the
/// world tour trophy being played (opened from its results), a row a team, ranked by points: its
/// matches played, won, and its points (2 a win, 1 a draw). Back returns where it was opened from.
/// </summary>
public class CWorldCupRankTablePage : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_RankTableLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_CUP_RANK_TABLE_PAGE;
	}

	/// <summary>
	/// The teams are the player's and those his matches of the group or trophy are against; a player whose cup
	/// was reset (team -1) has none.
	/// </summary>
	protected override void OnStart()
	{
		base.OnStart();
		bool t_Cup = GameFSM.CurrentTourData == GameFSM.WorldCupData;
		int t_UserTeamID = t_Cup ? GameFSM.WorldCup_PlayerTeamID : GameFSM.UserTeamID;
		List<CWorldTourTeam> t_Matches = (t_Cup ? GameFSM.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0]
			: GameFSM.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture).m_lstOfTeam;
		IEnumerable<int> t_Teams = t_Matches.Where(aMatch => aMatch.m_team1ID == t_UserTeamID || aMatch.m_team2ID == t_UserTeamID)
			.Select(aMatch => aMatch.m_team1ID == t_UserTeamID ? aMatch.m_team2ID : aMatch.m_team1ID).Prepend(t_UserTeamID).Distinct().Where(aTeam => aTeam != -1);
		m_RankTableLabel.text = string.Join("\n", t_Teams.Select(aTeam => GetRow(aTeam, t_Matches, t_Cup)).OrderByDescending(aRow => aRow.Value).Select(aRow => aRow.Key));
	}

	#endregion

	#region METHODS

	/// <summary>
	/// A team's row ("name played won points") with its points. A cup match holds its winner (0 a draw,
	/// -1 not played); a tour match its result for the player's team, the first of the two.
	/// </summary>
	private KeyValuePair<string, int> GetRow(int a_TeamID, List<CWorldTourTeam> a_Matches, bool a_Cup)
	{
		int t_Played = 0, t_Won = 0, t_Points = 0;
		foreach (CWorldTourTeam t_Match in a_Matches.Where(aMatch => aMatch.m_team1ID == a_TeamID || aMatch.m_team2ID == a_TeamID))
		{
			int t_Winner = a_Cup ? t_Match.m_winningTeamID
				: t_Match.m_MatchStatus == CWorldTourTeam.EMatchStatus.WIN ? t_Match.m_team1ID
				: t_Match.m_MatchStatus == CWorldTourTeam.EMatchStatus.LOSE ? t_Match.m_team2ID
				: t_Match.m_MatchStatus == CWorldTourTeam.EMatchStatus.DRAW ? 0 : -1;
			t_Played += t_Winner == -1 ? 0 : 1;
			t_Won += t_Winner == a_TeamID ? 1 : 0;
			t_Points += t_Winner == a_TeamID ? 2 : t_Winner == 0 ? 1 : 0;
		}
		return new KeyValuePair<string, int>(GameFSM.TeamData.GetTeamByID(a_TeamID).m_strTeamName + " " + t_Played + " " + t_Won + " " + t_Points, t_Points);
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnBackButtonClicked()
	{
		GameFSM.OnWorldCupRankTableBackClicked();
	}

	#endregion
}
