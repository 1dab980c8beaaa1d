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

		if (m_bUpdateProfileAtWorldTour)
		{
			// Once per played match: a later return to the results must not count it again.
			m_bUpdateProfileAtWorldTour = false;
			m_GameFSM.SetObjectiveAfterMatch();

			if (m_GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
			{
				// The other cup matches of the round are played out and the cup is saved.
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
