/// <summary>
/// A state of the bowler: waiting beside the umpire, running in (the ball is released at the end of
/// the run-up) and following through. CBowlingModuleHandler does the work.
/// </summary>
public class CBowlingState : CGameplayState<CBowlingState.EStateEvents>
{
	#region EStateEvents
	public enum EStateEvents
	{
		BowlingIdleState = 0,
		BowlingRunupState,
		BowlingFollowThroughState
	}
	#endregion

	private readonly CBowlingModuleHandler m_BowlingModuleHandler;

	public CBowlingState(CBowlingModuleHandler a_BowlingModuleHandler)
	{
		m_BowlingModuleHandler = a_BowlingModuleHandler;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		switch (m_stateEvent)
		{
			case EStateEvents.BowlingIdleState:
				m_BowlingModuleHandler.OnBowlerIdle();
				break;
			case EStateEvents.BowlingRunupState:
				m_BowlingModuleHandler.StartRunup();
				break;
			case EStateEvents.BowlingFollowThroughState:
				m_BowlingModuleHandler.StartFollowThrough();
				break;
		}
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		if (m_stateEvent == EStateEvents.BowlingRunupState && m_fTimeInState >= CBowlingModuleHandler.RUNUP_TIME)
		{
			// The ball leaves the hand at the end of the run-up.
			m_BowlingModuleHandler.ReleaseBall();
			m_BowlingModuleHandler.ChangeStateTo(EStateEvents.BowlingFollowThroughState);
		}
		else if (m_stateEvent == EStateEvents.BowlingFollowThroughState && m_fTimeInState >= CBowlingModuleHandler.FOLLOW_THROUGH_TIME)
		{
			m_BowlingModuleHandler.EndFollowThrough();
		}
	}
}
