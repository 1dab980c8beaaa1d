/// <summary>
/// The results of a world tour or world cup match (WORLD_TOUR_RESULTS_STATE; a second component of
/// this class serves RESULT_STATE, the same results shown again on the way back from the score card).
/// Shows the menu scene's RESULT_PAGE (CWorldTourAndCupResultsPage) with the match result. When the
/// game comes here straight from a played match (SetUpdateProfileAtWorldTour(true)), the match's
/// objectives are counted and the user's tour progress is saved, or the cup's end is told (won or
/// lost); on the way back from another screen it is only shown again. Left for the store or team
/// management (CGameSettings.ComingFromResultPage), the page stays up under them: they come back to it.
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
				// The cup recorded the match when it ended (CMatchScoreManager.SetMatchResult).
				if (m_GameFSM.m_WorldCupWon)
				{
					m_GameFSM.WorldCupWinPopup();
				}
				else if (m_GameFSM.m_WorldCupLost)
				{
					m_GameFSM.WorldCupLostPopup();
				}
			}
			else
			{
				Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
			}
		}

		UIManager.AddPage(CUIPage.EUIPageId.RESULT_PAGE, OnResultsPageCreated);
	}

	public override void OnExit()
	{
		base.OnExit();
		if (!CGameSettings.ComingFromResultPage)
		{
			UIManager.RemovePage(CUIPage.EUIPageId.RESULT_PAGE);
		}
	}

	#endregion

	#region Implimentation

	/// <summary>
	/// The rank table, score card and profile opened from the results switch the game mode; coming
	/// back, the results go on in the mode saved when they were left (the store and team management
	/// restore it themselves).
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
		CGameSettings.ComingToResultPageFromRankTable = false;
		CGameSettings.ComingToResultPageFromScoreCard = false;
		CGameSettings.ComingToResultPageFromProfilePage = false;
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
