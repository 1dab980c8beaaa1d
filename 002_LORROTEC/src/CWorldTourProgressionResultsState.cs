using System.Collections.Generic;

/// <summary>
/// The results of a world tour or world cup match (WORLD_TOUR_RESULTS_STATE; a second component of
/// this class serves RESULT_STATE, the same results shown again on the way back from the score card).
/// Shows WORLD_TOUR_CUP_RESULTS_PAGE with the match result. When the game comes here straight from a
/// played match (SetUpdateProfileAtWorldTour(true)), the match's objectives are counted and the
/// user's tour or cup progress is saved; on the way back from another screen it is only shown again.
/// </summary>
public class CWorldTourProgressionResultsState : CGameState
{
	#region datamember's

	private bool m_bUpdateProfileAtWorldTour = false;

	#endregion

	#region Public Functions

	public void SetUpdateProfileAtWorldTour(bool a_bUpdateProfile)
	{
		m_bUpdateProfileAtWorldTour = a_bUpdateProfile;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		RestoreGameModeOnReturn();

		if (m_bUpdateProfileAtWorldTour)
		{
			// Once per played match: a later return to the results must not count it again.
			m_bUpdateProfileAtWorldTour = false;
			m_GameFSM.SetObjectiveAfterMatch();

			if (m_GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
			{
				// The player's match goes into the cup, then the other cup matches of the round are
				// played out and the cup is saved.
				RecordWorldCupMatch();
				m_GameFSM.WorldCupSetMatchData();
			}
			else
			{
				Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
			}
		}

		UIManager.AddPage(CUIPage.EUIPageId.WORLD_TOUR_CUP_RESULTS_PAGE, OnResultsPageCreated);
	}

	public override void OnExit()
	{
		base.OnExit();
		UIManager.RemovePage(CUIPage.EUIPageId.WORLD_TOUR_CUP_RESULTS_PAGE);
	}

	#endregion

	#region Implimentation

	/// <summary>
	/// The winner of the cup match just played (MatchID: the player's team against the opposition) is
	/// the player's team, the opposition, or 0 for a draw.
	/// </summary>
	private void RecordWorldCupMatch()
	{
		List<CFixtures> l_Stages = m_GameFSM.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures;
		for (int l_Stage = 0; l_Stage < l_Stages.Count; l_Stage++)
		{
			int l_Match = l_Stages[l_Stage].m_lstOfTeam.FindIndex(aMatch => aMatch.m_iMatchID == m_GameFSM.MatchID);
			if (l_Match >= 0)
			{
				CWorldTourTeam.EMatchStatus l_Result = m_GameFSM.MatchScoreManager.MatchResult;
				int l_Winner = l_Result == CWorldTourTeam.EMatchStatus.WIN ? m_GameFSM.UserTeamID
					: l_Result == CWorldTourTeam.EMatchStatus.LOSE ? m_GameFSM.OppositionTeamID : 0;
				m_GameFSM.WorldCupSaveCurrentFixtureData(l_Stage, l_Match, l_Winner);
				return;
			}
		}
	}

	/// <summary>
	/// The rank table, score card, profile, store and team management opened from the results switch
	/// the game mode; coming back, the results go on in the mode saved when they were left.
	/// </summary>
	private void RestoreGameModeOnReturn()
	{
		if (CGameSettings.ComingToResultPageFromRankTable)
		{
			m_GameFSM.CurrentGameMode = CGameSettings.GameModeBeforeGoingToRankTableFromResultPage;
		}
		else if (CGameSettings.ComingToResultPageFromScoreCard)
		{
			m_GameFSM.CurrentGameMode = CGameSettings.GameModeBeforeGoingToScoreCardFromResultPage;
		}
		else if (CGameSettings.ComingToResultPageFromProfilePage)
		{
			m_GameFSM.CurrentGameMode = CGameSettings.GameModeBeforeGoingToProfilePageFromResultPage;
		}
		else if (CGameSettings.ComingToResultPageFromStoreOrManageTeam)
		{
			m_GameFSM.CurrentGameMode = CGameSettings.GameModeBeforeGoingToStoreOrManageTeamFromResultPage;
		}
		CGameSettings.ComingToResultPageFromRankTable = false;
		CGameSettings.ComingToResultPageFromScoreCard = false;
		CGameSettings.ComingToResultPageFromProfilePage = false;
		CGameSettings.ComingToResultPageFromStoreOrManageTeam = false;
	}

	private void OnResultsPageCreated(CUIPage a_Page)
	{
		CWorldTourAndCupResultsPage l_ResultsPage = a_Page as CWorldTourAndCupResultsPage;
		if (l_ResultsPage != null)
		{
			l_ResultsPage.SetUpWorldTourResults(m_GameFSM.MatchScoreManager.MatchResult, m_GameFSM.MatchScoreManager.MatchResult.ToString());
		}

		// The filler page that covers the way back to the results (from the profile, the score
		// card, the rank table) comes down once the results are on screen.
		UIManager.RemovePage(CUIPage.EUIPageId.BG_Filler);
	}

	#endregion
}
