/// <summary>
/// A state of the ball: dead in the bowler's hand, bowled (along the bowling trajectory), struck
/// (along the predicted path of the shot), held by a fielder, thrown, in the keeper's gloves, or
/// dead after breaking the stumps. CBallModuleHandler moves the ball; the state says how.
/// </summary>
public class CBallState : CGameplayState<CBallState.StateEvents>
{
	#region StateEvents
	public enum StateEvents
	{
		Idle = 0,
		BowlingProjectile,
		ThirdProjectile,
		FielderInHandState,
		Throw,
		WicketKeeperInHandState,
		BallStumpsBowledState,
		BallStumpsDirectHitState
	}
	#endregion

	private readonly CBallModuleHandler m_BallModuleHandler;

	public CBallState(CBallModuleHandler a_BallModuleHandler)
	{
		m_BallModuleHandler = a_BallModuleHandler;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		switch (m_stateEvent)
		{
			case StateEvents.Idle:
				m_BallModuleHandler.OnBallDead();
				break;
			case StateEvents.BowlingProjectile:
				m_BallModuleHandler.BeginBowledFlight();
				break;
		}
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		switch (m_stateEvent)
		{
			case StateEvents.BowlingProjectile:
				m_BallModuleHandler.UpdateBowledFlight();
				break;
			case StateEvents.ThirdProjectile:
				m_BallModuleHandler.UpdateShotFlight();
				break;
			case StateEvents.Throw:
				m_BallModuleHandler.UpdateThrow(m_fTimeInState);
				break;
			case StateEvents.WicketKeeperInHandState:
				m_BallModuleHandler.UpdateInKeeperHands();
				break;
		}
	}

	public override void LateGameUpdate(float a_fDeltaTime)
	{
		base.LateGameUpdate(a_fDeltaTime);
		if (m_stateEvent == StateEvents.FielderInHandState || m_stateEvent == StateEvents.WicketKeeperInHandState)
		{
			m_BallModuleHandler.FollowHolder();
		}
	}
}
