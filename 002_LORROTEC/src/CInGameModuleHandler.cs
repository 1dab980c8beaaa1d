/// <summary>
/// Module of the in-match flow. It owns the in-game state machine (CInGameFSM), drives its updates
/// and takes the requests that change the in-game state.
/// </summary>
public class CInGameModuleHandler : CBaseModuleHandler
{
	#region Fields & Properties
	/// <summary>The in-game state machine; the one of the whole game (CInGameFSM.InGameFSM).</summary>
	[System.NonSerialized]
	public CInGameFSM m_InGameFSM;
	#endregion

	#region Unit Implimentation
	public override void Initialize()
	{
		base.Initialize();
		ModuleHandlerType = EModuleHandler.InGameModule;
		m_InGameFSM = CInGameFSM.InGameFSM;
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		m_InGameFSM.GameUpdate(a_fDeltaTime);
	}

	protected override void OnFixGameUpdate(float a_fDeltaTime)
	{
		base.OnFixGameUpdate(a_fDeltaTime);
		m_InGameFSM.FixGameUpdate(a_fDeltaTime);
	}

	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		m_InGameFSM.LateGameUpdate(a_fDeltaTime);
	}
	#endregion

	#region In game states
	public void ChangeStateTo(CInGameState.StateEvents a_StateEvent)
	{
		m_InGameFSM.TransitionTo(a_StateEvent);
	}

	/// <summary>
	/// Moves the flow to the wait before the next ball, unless it is already there (a delivery can
	/// end by more than one route, and only the first counts).
	/// </summary>
	public void SetGameReadyForReset(bool a_bResetNow)
	{
		CInGameState _current = m_InGameFSM.GetCurrentState();
		if (_current != null && _current.m_stateEvent == CInGameState.StateEvents.BeforeResetForNextBall)
		{
			return;
		}
		CBeforeResetForNextBall _resetState = m_InGameFSM.GetState(CInGameState.StateEvents.BeforeResetForNextBall) as CBeforeResetForNextBall;
		_resetState.SetResetNow(a_bResetNow);
		ChangeStateTo(CInGameState.StateEvents.BeforeResetForNextBall);
	}

	public void CleanUp()
	{
		ChangeStateTo(CInGameState.StateEvents.None);
	}
	#endregion
}
