/// <summary>
/// A state of the keeper, run by CWicketKeeperFSM. The keeper's states differ in the animation they
/// start and in what the keeper watches for, so this one class serves them all, keyed by its
/// event; CWicketKeeperModuleHandler does the work of taking the ball and chasing it.
/// </summary>
public class CWicketKeeperState
{
	#region EStateEvents
	public enum EStateEvents
	{
		None = 0,
		WicketKeeperIdleState,
		WicketKeeperAlertState,
		WicketKeeperRunningState,
		WicketKeeperRelaxIdleState,
		WicketKeeperCelebrationState
	}
	#endregion

	#region Fields & Properties
	private EStateEvents m_eStateEvent;
	protected CWicketKeeperFSM m_WicketKeeperFSM;

	public EStateEvents StateEvent
	{
		get { return m_eStateEvent; }
		set { m_eStateEvent = value; }
	}
	#endregion

	#region State
	public void Init(CWicketKeeperFSM a_WicketKeeperFSM, EStateEvents a_eStateEvent)
	{
		m_WicketKeeperFSM = a_WicketKeeperFSM;
		a_WicketKeeperFSM.AddTransition(this, a_eStateEvent);
	}

	public virtual void OnEnter()
	{
		CWicketKeeperModuleHandler _module = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance;
		CWicketKeeper _keeper = _module.WicketKeeper;
		switch (m_eStateEvent)
		{
			case EStateEvents.WicketKeeperIdleState:
				_keeper.StopRunning();
				_keeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_idle);
				break;
			case EStateEvents.WicketKeeperAlertState:
				// The default position (set by bowler type) decides the stance, so it comes first.
				_keeper.SetDefaultPosition();
				_keeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_stand_alert);
				_module.OnAlert();
				break;
			case EStateEvents.WicketKeeperRunningState:
				_keeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_run);
				break;
			case EStateEvents.WicketKeeperRelaxIdleState:
				_keeper.StopRunning();
				_keeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_relax_idle);
				break;
			case EStateEvents.WicketKeeperCelebrationState:
				_keeper.StopRunning();
				_keeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_celebration);
				break;
		}
	}

	public virtual void OnExit()
	{
	}

	public virtual void GameUpdate(float a_fDeltaTime)
	{
		CWicketKeeperModuleHandler _module = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance;
		if (m_eStateEvent == EStateEvents.WicketKeeperAlertState)
		{
			_module.UpdateTakingTheBall(a_fDeltaTime);
		}
		else if (m_eStateEvent == EStateEvents.WicketKeeperRunningState)
		{
			_module.UpdateChasingTheBall();
		}
	}

	public virtual void FixGameUpdate(float a_fDeltaTime)
	{
	}

	public virtual void LateGameUpdate(float a_fDeltaTime)
	{
	}
	#endregion
}
