/// <summary>
/// A match being played (GAMEPLAY_STATE; NETS_GAMEPLEY_STATE for the nets). Entering it starts the
/// innings in the in-game machine at its entry (the batting entry); a caller that wants another
/// in-game state, such as the score card, sets it after the move. Leaving it, the user is no longer in
/// the game.
/// </summary>
public class CMatchPlayState : CGameState
{
	#region Public Functions

	public override void OnEnter()
	{
		base.OnEnter();
		// The score card opened from the tour or cup results (CGameFSM.WorldTourResultsShowScoreCard)
		// comes without an innings.
		if (!CGameSettings.ComingFromResultPageToScoreCard)
		{
			m_GameFSM.InGameChangeStateTo(CInGameState.StateEvents.BattingEntryState);
		}
	}

	public override void OnExit()
	{
		base.OnExit();
		m_GameFSM.ResetIsUserInGameBool();
		DebugUtils.Log("CMatchPlayState : leaving play; start times: world tour " + CGameSettings.WorldTourStartTimimg
			+ ", world cup " + CGameSettings.WorldCupStartTimimg + ", quick match " + CGameSettings.QuickstartTimimg);
	}

	#endregion
}
