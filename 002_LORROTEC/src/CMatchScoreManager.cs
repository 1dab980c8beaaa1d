using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The match being played: the two sides (the user's and the opponent's), the score of each
/// innings, when an innings is over and, at the end, the result.
/// </summary>
public class CMatchScoreManager
{
	public const int BALLS_PER_OVER = 6;

	/// <summary>The score of one innings.</summary>
	public class CInningsScore
	{
		public CMatchDataVO m_BattingTeam;
		public int m_iRuns;
		public int m_iWickets;
		public int m_iLegalBalls;
		public int m_iExtras;

		public int CompletedOvers
		{
			get { return m_iLegalBalls / BALLS_PER_OVER; }
		}

		public void Reset(CMatchDataVO a_BattingTeam)
		{
			m_BattingTeam = a_BattingTeam;
			m_iRuns = 0;
			m_iWickets = 0;
			m_iLegalBalls = 0;
			m_iExtras = 0;
		}
	}

	#region Instance
	private static CMatchScoreManager s_Instance;

	public static CMatchScoreManager GetMatchScoreManagerInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new CMatchScoreManager();
		}
		return s_Instance;
	}
	#endregion

	#region Fields & Properties
	public CMatchDataVO m_UserMatchData;
	public CMatchDataVO m_OpponentMatchData;

	private readonly CInningsScore[] m_Innings = { new CInningsScore(), new CInningsScore() };
	private CWorldTourTeam.EMatchStatus m_eMatchResult = CWorldTourTeam.EMatchStatus.NONE;
	private bool m_bResultSet;

	/// <summary>How the match ended for the user; NONE until it has.</summary>
	public CWorldTourTeam.EMatchStatus MatchResult
	{
		get { return m_eMatchResult; }
	}

	/// <summary>Legal balls as overs.balls: 13 gives 2.1.</summary>
	public static string GetOvers(int a_iBalls)
	{
		return a_iBalls / BALLS_PER_OVER + "." + a_iBalls % BALLS_PER_OVER;
	}

	/// <summary>The first and the second innings.</summary>
	public CInningsScore[] Innings
	{
		get { return m_Innings; }
	}

	public CInningsScore CurrentInnings
	{
		get { return m_Innings[CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning ? 1 : 0]; }
	}

	/// <summary>Whether the innings is still in its power play overs.</summary>
	public bool IsPowerPlay
	{
		get { return CurrentInnings.CompletedOvers < CGameSettings.PowerPlayOvers; }
	}

	/// <summary>Whether the last legal ball finished an over.</summary>
	public bool IsOverComplete
	{
		get { return CurrentInnings.m_iLegalBalls > 0 && CurrentInnings.m_iLegalBalls % BALLS_PER_OVER == 0; }
	}

	/// <summary>
	/// What the side batting now must reach to win: one more than the first innings in the second
	/// innings, the set score in Only Batting, none (0) in a first innings.
	/// </summary>
	public int Target
	{
		get
		{
			if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
			{
				return CGameFSM.Instance.OnlyBattingTargetScore;
			}
			if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
			{
				return m_Innings[0].m_iRuns + 1;
			}
			return 0;
		}
	}
	#endregion

	#region Teams
	/// <summary>The two sides of the match from the teams the player chose, and a fresh score.</summary>
	public void InitialiseTeams()
	{
		CGameFSM _gameFSM = CGameFSM.Instance;
		m_UserMatchData = CreateMatchData(_gameFSM.TeamData.GetTeamByID(_gameFSM.UserTeamID));
		m_OpponentMatchData = CreateMatchData(_gameFSM.TeamData.GetTeamByID(_gameFSM.OppositionTeamID));
		ResetMatch();
	}

	private CMatchDataVO CreateMatchData(CIGTeam a_Team)
	{
		CMatchDataVO _matchData = new CMatchDataVO();
		if (a_Team == null)
		{
			DebugUtils.Warning("CMatchScoreManager :: CreateMatchData() no such team");
			return _matchData;
		}
		List<CIGModelPlayer> _allPlayers = CGameFSM.Instance.PlayerData.ListOfPlayers;
		if (a_Team.m_lstOfIDPlayer != null && _allPlayers != null)
		{
			foreach (CTeamPlayer _teamPlayer in a_Team.m_lstOfIDPlayer)
			{
				CIGModelPlayer _player = _allPlayers.FirstOrDefault(aPlayer => aPlayer.m_iID == _teamPlayer.m_iID);
				if (_player != null)
				{
					_matchData.m_TeamData.Add(new CMatchPlayerDataVO(_player));
				}
			}
		}
		_matchData.m_strTeamName = a_Team.m_strTeamName;
		_matchData.m_strDressName = a_Team.m_strAssetExtension;
		return _matchData;
	}
	#endregion

	#region Score
	/// <summary>
	/// The innings now starting is scored from nothing, for the side batting. An innings already
	/// under way (the match scene shown again, as for its score card) keeps its score.
	/// </summary>
	public void StartInnings()
	{
		if (CurrentInnings.m_BattingTeam == null)
		{
			CurrentInnings.Reset(CGameSettings.IsPlayerBatting ? m_UserMatchData : m_OpponentMatchData);
		}
	}

	/// <summary>
	/// Adds a delivery to the innings: the runs (and extras) it gave, whether it counts as one of
	/// the balls of the over, and whether a wicket fell.
	/// </summary>
	public void AddDelivery(int a_iRuns, int a_iExtras, bool a_bLegalBall, bool a_bWicket)
	{
		CInningsScore _innings = CurrentInnings;
		_innings.m_iRuns += a_iRuns + a_iExtras;
		_innings.m_iExtras += a_iExtras;
		if (a_bLegalBall)
		{
			_innings.m_iLegalBalls++;
		}
		if (a_bWicket)
		{
			_innings.m_iWickets++;
		}
		DebugUtils.Log("CMatchScoreManager :: " + _innings.m_iRuns + "/" + _innings.m_iWickets + " after " + GetOvers(_innings.m_iLegalBalls) + " overs");
	}

	/// <summary>
	/// Adds a delivery to the figures of the batsman who faced it (runs run off a wide are extras)
	/// and of its bowler.
	/// </summary>
	public void AddFigures(CIGModelPlayer a_Striker, CIGModelPlayer a_Bowler, int a_iRuns, int a_iExtras, bool a_bLegalBall, bool a_bBowlerWicket)
	{
		CMatchPlayerDataVO _batsman = FindPlayer(a_Striker);
		if (_batsman != null && a_bLegalBall)
		{
			_batsman.m_iRuns += a_iRuns;
			_batsman.m_iBallsFaced++;
		}
		CMatchPlayerDataVO _bowler = FindPlayer(a_Bowler);
		if (_bowler != null)
		{
			_bowler.m_iRunsConceded += a_iRuns + a_iExtras;
			_bowler.m_iBallsBowled += a_bLegalBall ? 1 : 0;
			_bowler.m_iWickets += a_bBowlerWicket ? 1 : 0;
		}
	}

	/// <summary>The player in either side; nobody before any match has set the sides (as in the nets).</summary>
	private CMatchPlayerDataVO FindPlayer(CIGModelPlayer a_Player)
	{
		if (m_UserMatchData == null)
		{
			return null;
		}
		return m_UserMatchData.m_TeamData.Concat(m_OpponentMatchData.m_TeamData).FirstOrDefault(aPlayer => aPlayer.ModelPlayer == a_Player);
	}

	/// <summary>
	/// The innings ends when its balls are bowled, when the batting side has nobody left to come
	/// in (a_iBattingTeamSize less one wickets) or when the target is reached.
	/// </summary>
	public bool IsInningsOver(int a_iBattingTeamSize)
	{
		CInningsScore _innings = CurrentInnings;
		if (_innings.m_iLegalBalls >= CGameSettings.MaxBallToLoopAGame)
		{
			return true;
		}
		if (_innings.m_iWickets >= Mathf.Max(1, a_iBattingTeamSize - 1))
		{
			return true;
		}
		int _target = Target;
		return _target > 0 && _innings.m_iRuns >= _target;
	}

	/// <summary>The runs the user's side has made in this match.</summary>
	public int GetUserRuns()
	{
		return m_Innings.Where(aInnings => aInnings.m_BattingTeam != null && aInnings.m_BattingTeam == m_UserMatchData).Sum(aInnings => aInnings.m_iRuns);
	}

	private int GetOpponentRuns()
	{
		return m_Innings.Where(aInnings => aInnings.m_BattingTeam != null && aInnings.m_BattingTeam == m_OpponentMatchData).Sum(aInnings => aInnings.m_iRuns);
	}

	/// <summary>
	/// Decides the result once the match is over (in Only Batting, reaching the target is a win,
	/// kept for the final's cup ceremony) and hands it to the tour, or to the cup (before the score
	/// card, whose Next plays the ceremony of a cup won). Later calls keep the first result.
	/// </summary>
	public void SetMatchResult()
	{
		if (m_bResultSet)
		{
			return;
		}
		int _userRuns = GetUserRuns();
		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
		{
			m_eMatchResult = _userRuns >= Target ? CWorldTourTeam.EMatchStatus.WIN : CWorldTourTeam.EMatchStatus.LOSE;
			CGameFSM.Instance.m_onlybattingmatchwin = m_eMatchResult == CWorldTourTeam.EMatchStatus.WIN;
		}
		else
		{
			int _opponentRuns = GetOpponentRuns();
			m_eMatchResult = _userRuns > _opponentRuns ? CWorldTourTeam.EMatchStatus.WIN
				: _userRuns < _opponentRuns ? CWorldTourTeam.EMatchStatus.LOSE
				: CWorldTourTeam.EMatchStatus.DRAW;
		}
		m_bResultSet = true;
		DebugUtils.Log("CMatchScoreManager :: SetMatchResult() " + m_eMatchResult);
		CGameFSM.Instance.SetWorldTourMatchData(m_UserMatchData, m_OpponentMatchData, m_eMatchResult);
		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
		{
			RecordWorldCupMatch(CGameFSM.Instance);
		}
	}

	/// <summary>
	/// The winner of the cup match just played (MatchID: the player's team against the opposition) is
	/// the player's team, the opposition, or 0 for a draw; then the other cup matches of the round are
	/// played out, the next stage is drawn, the cup is won or lost, and it is saved.
	/// </summary>
	private void RecordWorldCupMatch(CGameFSM a_GameFSM)
	{
		List<CFixtures> _stages = a_GameFSM.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures;
		for (int _stage = 0; _stage < _stages.Count; _stage++)
		{
			int _match = _stages[_stage].m_lstOfTeam.FindIndex(aMatch => aMatch.m_iMatchID == a_GameFSM.MatchID);
			if (_match >= 0)
			{
				int _winner = m_eMatchResult == CWorldTourTeam.EMatchStatus.WIN ? a_GameFSM.UserTeamID
					: m_eMatchResult == CWorldTourTeam.EMatchStatus.LOSE ? a_GameFSM.OppositionTeamID : 0;
				a_GameFSM.WorldCupSaveCurrentFixtureData(_stage, _match, _winner);
				a_GameFSM.WorldCupSetMatchData();
				return;
			}
		}
	}

	/// <summary>
	/// Who won and by how much: the side that batted last by the wickets it had left, the other by
	/// the runs it had over (in Only Batting, over the target).
	/// </summary>
	public string GetResultText()
	{
		if (m_eMatchResult == CWorldTourTeam.EMatchStatus.DRAW)
		{
			return "Match tied";
		}
		CInningsScore _chase = CurrentInnings;
		CMatchDataVO _winner = m_eMatchResult == CWorldTourTeam.EMatchStatus.WIN ? m_UserMatchData : m_OpponentMatchData;
		if (_chase.m_BattingTeam == _winner)
		{
			return _winner.m_strTeamName + " won by " + (Mathf.Max(1, _winner.m_TeamData.Count - 1) - _chase.m_iWickets) + " wickets";
		}
		return _winner.m_strTeamName + " won by " + (Target - 1 - _chase.m_iRuns) + " runs";
	}

	/// <summary>No innings played and no result yet.</summary>
	public void ResetMatch()
	{
		m_Innings[0].Reset(null);
		m_Innings[1].Reset(null);
		m_eMatchResult = CWorldTourTeam.EMatchStatus.NONE;
		m_bResultSet = false;
	}
	#endregion
}
