/// <summary>
/// A state of the fielding side: idle, alert as the ball is bowled, slowing down when the ball is
/// dead, the ways of going after a struck ball that the fielding AI chooses (fielding it, sliding,
/// catching it straight, running or jumping to catch it), chasing it to the boundary, and the cup
/// ceremony. CFieldingModuleHandler moves the fielders.
/// </summary>
public class CFieldingState : CGameplayState<CFieldingState.StateEvents>
{
	#region StateEvents
	public enum StateEvents
	{
		FielderIdleState = 0,
		FielderAlertState,
		FielderSlowDownState,
		FielderNormalFieldingState,
		FielderRunningState,
		FielderSkidRunState,
		FielderCatchingState,
		FielderRunCatchState,
		FielderJumpCatchState,
		FielderFourSixState,
		FielderCupCeremonyState
	}
	#endregion

	/// <summary>How long the cup ceremony plays before the match closes by itself, in seconds.</summary>
	public const float CUP_CEREMONY_TIME = 8f;

	private readonly CFieldingModuleHandler m_FieldingModuleHandler;

	public CFieldingState(CFieldingModuleHandler a_FieldingModuleHandler)
	{
		m_FieldingModuleHandler = a_FieldingModuleHandler;
	}

	/// <summary>Whether this state sends a fielder after the ball.</summary>
	public bool IsChasingState
	{
		get
		{
			return m_stateEvent == StateEvents.FielderNormalFieldingState
				|| m_stateEvent == StateEvents.FielderRunningState
				|| m_stateEvent == StateEvents.FielderSkidRunState
				|| m_stateEvent == StateEvents.FielderCatchingState
				|| m_stateEvent == StateEvents.FielderRunCatchState
				|| m_stateEvent == StateEvents.FielderJumpCatchState;
		}
	}

	/// <summary>Whether the fielder goes for a catch rather than to gather the ball.</summary>
	public bool IsCatchingState
	{
		get
		{
			return m_stateEvent == StateEvents.FielderCatchingState
				|| m_stateEvent == StateEvents.FielderRunCatchState
				|| m_stateEvent == StateEvents.FielderJumpCatchState;
		}
	}

	public override void OnEnter()
	{
		base.OnEnter();
		switch (m_stateEvent)
		{
			case StateEvents.FielderIdleState:
				m_FieldingModuleHandler.PlayAllFielders(CAnimationEnums.FielderAnimation.fielder_idle, true);
				break;
			case StateEvents.FielderAlertState:
				m_FieldingModuleHandler.PlayAllFielders(CAnimationEnums.FielderAnimation.fielder_alert, false);
				break;
			case StateEvents.FielderSlowDownState:
				m_FieldingModuleHandler.PlayAllFielders(CAnimationEnums.FielderAnimation.fielder_slow_down, true);
				break;
			case StateEvents.FielderFourSixState:
				m_FieldingModuleHandler.BeginBoundaryChase();
				break;
			case StateEvents.FielderCupCeremonyState:
				m_FieldingModuleHandler.PlayAllFielders(CAnimationEnums.FielderAnimation.fielder_cup_celebration, true);
				break;
			default:
				m_FieldingModuleHandler.BeginFielding(this);
				break;
		}
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		if (IsChasingState)
		{
			m_FieldingModuleHandler.UpdateFielding(this, m_fTimeInState);
		}
		else if (m_stateEvent == StateEvents.FielderFourSixState)
		{
			m_FieldingModuleHandler.UpdateBoundaryChase(m_fTimeInState);
		}
		else if (m_stateEvent == StateEvents.FielderCupCeremonyState && m_fTimeInState >= CUP_CEREMONY_TIME)
		{
			CGameFSM.Instance.FielderCupCeremonyCompleted();
		}
	}
}
