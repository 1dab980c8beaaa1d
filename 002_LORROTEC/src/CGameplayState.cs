/// <summary>
/// Base of the states that CGameplayFSM runs. m_stateEvent is the event the state is registered
/// under; TransitionEvent reads it. m_fTimeInState counts the game time since OnEnter, which the
/// timed states (run-up, runs, delays) use.
/// </summary>
public class CGameplayState<TEvent>
{
	public TEvent m_stateEvent;

	protected float m_fTimeInState;

	public TEvent TransitionEvent
	{
		get { return m_stateEvent; }
	}

	public virtual void Init(TEvent a_stateEvent)
	{
		m_stateEvent = a_stateEvent;
	}

	public virtual void OnEnter()
	{
		m_fTimeInState = 0f;
	}

	public virtual void OnExit()
	{
	}

	public virtual void GameUpdate(float a_fDeltaTime)
	{
		m_fTimeInState += a_fDeltaTime;
	}

	public virtual void LateGameUpdate(float a_fDeltaTime)
	{
	}
}
