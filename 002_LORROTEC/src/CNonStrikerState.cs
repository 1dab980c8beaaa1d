/// <summary>
/// A state of the non-striker: walking in or out, standing at his crease, backing up as the bowler
/// runs in, ready to run after the shot, running, turning back, returning to his crease, and
/// reacting when he or his partner is out. CBatsmanModuleHandler does the work; the state says
/// when.
/// </summary>
public class CNonStrikerState : CGameplayState<CNonStrikerState.StateEvents>
{
	#region StateEvents
	public enum StateEvents
	{
		None = 0,
		Entry,
		Exit,
		Idle,
		RunAlert,
		ReadyToRun,
		Run,
		CompleteRun,
		CancelRun,
		ReturnToCrease,
		OtherGotRunOut,
		Runout
	}
	#endregion

	private readonly CBatsmanModuleHandler m_BatsmanModuleHandler;

	public CNonStrikerState(CBatsmanModuleHandler a_BatsmanModuleHandler)
	{
		m_BatsmanModuleHandler = a_BatsmanModuleHandler;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		CBatsman _nonStriker = m_BatsmanModuleHandler.NonStriker;
		switch (m_stateEvent)
		{
			case StateEvents.None:
				CGameFSM.Instance.OnNonStrikerNoneStateInitialization();
				break;
			case StateEvents.Entry:
				CGameFSM.Instance.OnNonStrikerEntry();
				break;
			case StateEvents.Exit:
				m_BatsmanModuleHandler.BeginWalkOut(_nonStriker);
				break;
			case StateEvents.Idle:
				CGameFSM.Instance.OnNonStrikerIdleStateInitialization();
				break;
			case StateEvents.RunAlert:
				CGameFSM.Instance.OnNonStrikerRunAlertStateInitialization();
				break;
			case StateEvents.ReadyToRun:
				CGameFSM.Instance.OnNonStrikerRunReadyToRunStateInitialization();
				break;
			case StateEvents.Run:
				m_BatsmanModuleHandler.StartBatsmanRun(false);
				break;
			case StateEvents.CompleteRun:
				_nonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.non_striker_idle);
				break;
			case StateEvents.CancelRun:
				m_BatsmanModuleHandler.StartCancelRun(false);
				break;
			case StateEvents.ReturnToCrease:
				CGameFSM.Instance.OnNonStrikerRunReturnToCreaseStateInitialization();
				break;
			case StateEvents.OtherGotRunOut:
				_nonStriker.StopRun();
				_nonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.non_striker_idle);
				break;
			case StateEvents.Runout:
				_nonStriker.StopRun();
				_nonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_out);
				break;
		}
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		CBatsman _nonStriker = m_BatsmanModuleHandler.NonStriker;
		switch (m_stateEvent)
		{
			case StateEvents.Entry:
				if (_nonStriker.UpdateRun(a_fDeltaTime))
				{
					CGameFSM.Instance.OnBatsmanReadyEvent();
				}
				break;
			case StateEvents.Exit:
				if (_nonStriker.UpdateRun(a_fDeltaTime))
				{
					m_BatsmanModuleHandler.OnBatsmanExitCompleted();
				}
				break;
			case StateEvents.Run:
				m_BatsmanModuleHandler.UpdateBatsmanRun(false, a_fDeltaTime);
				break;
			case StateEvents.CompleteRun:
				m_BatsmanModuleHandler.CheckQueuedRun();
				break;
			case StateEvents.CancelRun:
				m_BatsmanModuleHandler.UpdateCancelRun(false, a_fDeltaTime);
				break;
			case StateEvents.ReadyToRun:
				// Backed up for a run that is not taken: back into his ground.
				if (m_fTimeInState >= CBatsmanModuleHandler.READY_TO_RUN_TIME && !CGameSettings.m_bBatsmanRunningStarted)
				{
					m_BatsmanModuleHandler.m_NonStrikerFSM.TransitionTo(StateEvents.ReturnToCrease);
				}
				break;
			case StateEvents.ReturnToCrease:
				if (_nonStriker.UpdateRun(a_fDeltaTime))
				{
					m_BatsmanModuleHandler.m_NonStrikerFSM.TransitionTo(StateEvents.Idle);
				}
				break;
		}
	}
}
