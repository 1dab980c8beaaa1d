using UnityEngine;

/// <summary>
/// The state the scene loader moves the machine to while it loads a match from the menu
/// (HOME_TEAM_SELECTION_STATE for a match, NETS_MAIN_MENU_STATE for the nets). It is entered once the
/// match scenes are ready (CLoadingState.AfterLoadingComplete) and hands the game over to play:
/// GAMEPLAY_STATE, or NETS_GAMEPLEY_STATE for the nets.
/// </summary>
public class CMatchSceneState : CGameState
{
	#region Public Functions

	public override void OnEnter()
	{
		base.OnEnter();
		if (m_stateEvent == StateEvents.NETS_MAIN_MENU_STATE)
		{
			m_GameFSM.TransitionTo(StateEvents.NETS_GAMEPLEY_STATE);
		}
		else
		{
			// The match starts: the time spent in its mode is counted from here (CAdsManager moves it
			// on past app pauses).
			string l_strNow = Time.realtimeSinceStartup.ToString();
			switch (m_GameFSM.CurrentGameMode)
			{
				case CGameFSM.EGameMode.WorldTour: CGameSettings.WorldTourStartTimimg = l_strNow; break;
				case CGameFSM.EGameMode.WorldCup: CGameSettings.WorldCupStartTimimg = l_strNow; break;
				case CGameFSM.EGameMode.QuickMatch: CGameSettings.QuickstartTimimg = l_strNow; break;
			}
			DebugUtils.Log("CMatchSceneState : " + m_GameFSM.CurrentGameMode + " match started at " + l_strNow);
			m_GameFSM.TransitionTo(StateEvents.GAMEPLAY_STATE);
		}
	}

	#endregion
}
