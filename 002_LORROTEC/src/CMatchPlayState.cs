/// <summary>
/// A match being played (GAMEPLAY_STATE; NETS_GAMEPLEY_STATE for the nets). Entering it starts the
/// innings in the in-game machine at its entry (the batting entry); a caller that wants another
/// in-game state, such as the score card, sets it after the move. A button of a menu screen that goes
/// straight into play (quick play, super over, bowl-out, the multiplayer matches; CGameFSM.GoStraightIntoMatch)
/// comes with no match set up: the sides CGameFSM keeps (UserTeamID, OppositionTeamID) are set up and the match intro comes
/// first (the stadium view and the weather report, or the versus screen for a multiplayer match), which
/// leads to the toss. Leaving it, the user is no longer in the game.
/// </summary>
public class CMatchPlayState : CGameState
{
	#region Public Functions

	public override void OnEnter()
	{
		base.OnEnter();
		// The score card opened from the tour or cup results (CGameFSM.WorldTourResultsShowScoreCard)
		// comes without an innings.
		if (CGameSettings.ComingFromResultPageToScoreCard)
		{
			return;
		}
		if (CGameFSM.PreviousState is CPageState)
		{
			m_GameFSM.MatchScoreManager.InitialiseTeams();
			m_GameFSM.InGameChangeStateTo(m_GameFSM.CurrentGameMode == CGameFSM.EGameMode.Multiplayer
				? CInGameState.StateEvents.VersusScreenState : CInGameState.StateEvents.StadiumViewState);
			return;
		}
		m_GameFSM.InGameChangeStateTo(CInGameState.StateEvents.BattingEntryState);
	}

	public override void OnExit()
	{
		base.OnExit();
		// Leaving the match intro for the toss, the intro's screen goes.
		CInGameState.StateEvents _inGameState = CInGameFSM.InGameFSM.GetCurrentState().m_stateEvent;
		if (_inGameState == CInGameState.StateEvents.WeatherReportState || _inGameState == CInGameState.StateEvents.VersusScreenState)
		{
			m_GameFSM.InGameChangeStateTo(CInGameState.StateEvents.None);
		}
		m_GameFSM.ResetIsUserInGameBool();
		DebugUtils.Log("CMatchPlayState : leaving play; start times: world tour " + CGameSettings.WorldTourStartTimimg
			+ ", world cup " + CGameSettings.WorldCupStartTimimg + ", quick match " + CGameSettings.QuickstartTimimg);
	}

	#endregion
}
