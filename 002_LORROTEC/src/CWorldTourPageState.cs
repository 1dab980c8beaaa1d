/// <summary>
/// A world tour screen whose popups' OK goes to the tour (one class serves the three, by event):
/// on the map (WORLD_TOUR_MAIN_MAP_STATE), where a finished trophy's popup (CGameFSM.WorldTourResultsNext,
/// popup 2) is answered, a new season's to OnNewSeasonUnlockGenericPopupResponseClicked and the others
/// to OnFixtureCompleteGenericPopupResponseClicked; on the trophy's fixtures
/// (WORLD_TOUR_TROPHY_FIXTURE_STATE), playing it although another trophy is part played
/// (OnMatchPlayLooseProgressConfirmationOkClicked); on the team selection (WORLD_TOUR_TEAM_SELECT_STATE),
/// cancelling the trophy (OnCancelTourLooseProgressConfirmationOkClicked). Those two ask with popup 3.
/// </summary>
public class CWorldTourPageState : CPageState
{
	#region Public Functions

	public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
	{
		base.OnGenericPopupOkClicked(a_PopUpId);
		if (m_stateEvent == StateEvents.WORLD_TOUR_MAIN_MAP_STATE && a_PopUpId == CGenericPopupPage.EPopupId.Popup2)
		{
			// A won trophy that unlocks a season (m_lstOfSeasonUnlock) showed the new season's popup.
			CFixtures l_Fixture = m_GameFSM.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture;
			if (l_Fixture.m_bCompleted && l_Fixture.m_lstOfSeasonUnlock.Count > 0)
			{
				m_GameFSM.OnNewSeasonUnlockGenericPopupResponseClicked();
			}
			else
			{
				m_GameFSM.OnFixtureCompleteGenericPopupResponseClicked();
			}
		}
		else if (m_stateEvent == StateEvents.WORLD_TOUR_TROPHY_FIXTURE_STATE && a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
		{
			m_GameFSM.OnMatchPlayLooseProgressConfirmationOkClicked();
		}
		else if (m_stateEvent == StateEvents.WORLD_TOUR_TEAM_SELECT_STATE && a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
		{
			m_GameFSM.OnCancelTourLooseProgressConfirmationOkClicked();
		}
	}

	#endregion
}
