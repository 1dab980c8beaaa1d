/// <summary>
/// The World Cup fixtures (WORLD_CUP_FIXTURE_SELECT_STATE) with WORLD_CUP_FIXTURE_SELECT_PAGE. Cancelling
/// the tournament asks first (CGameFSM.OnWorldCupFixtureCancleTournamentClick, popup 1); its OK wipes
/// the player's cup.
/// </summary>
public class CWorldCupFixtureSelectState : CPageState
{
	#region Public Functions

	public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
	{
		base.OnGenericPopupOkClicked(a_PopUpId);
		if (a_PopUpId == CGenericPopupPage.EPopupId.Popup1)
		{
			m_GameFSM.ResetWorldCupUserData();
		}
	}

	#endregion
}
