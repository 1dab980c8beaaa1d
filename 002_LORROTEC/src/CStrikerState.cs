/// <summary>
/// A state of the striker: walking in or out, taking guard, playing the shot, running, turning back
/// and getting out. What each state does to the batsman is done by CBatsmanModuleHandler; the
/// state says when.
/// </summary>
public class CStrikerState : CGameplayState<CStrikerState.StateEvents>
{
	#region StateEvents
	public enum StateEvents
	{
		None = 0,
		Entry,
		Exit,
		Idle,
		Shot,
		Run,
		CompleteRun,
		CancelRun,
		Runout
	}
	#endregion

	/// <summary>
	/// Every action and the Striker itself are read through this handler, so the batsman is fetched
	/// again on each enter and each update.
	/// </summary>
	private readonly CBatsmanModuleHandler m_BatsmanModuleHandler;

	public CStrikerState(CBatsmanModuleHandler a_BatsmanModuleHandler)
	{
		m_BatsmanModuleHandler = a_BatsmanModuleHandler;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		CBatsman _striker = m_BatsmanModuleHandler.Striker;
		// The inherited m_stateEvent picks the entry action; None hands its setup to CGameFSM
		// instead of to the batsman.
		switch (m_stateEvent)
		{
			case StateEvents.None:
				CGameFSM.Instance.OnStrikerNoneStateInitialization();
				break;
			case StateEvents.Entry:
				m_BatsmanModuleHandler.BeginWalkIn(_striker);
				break;
			case StateEvents.Exit:
				m_BatsmanModuleHandler.BeginWalkOut(_striker);
				break;
			case StateEvents.Idle:
				// The striker is placed at the crease before the stance starts, so the stance
				// plays from that spot.
				m_BatsmanModuleHandler.PlaceAtCrease(_striker);
				_striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_stance);
				break;
			case StateEvents.Shot:
				_striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_shot);
				break;
			case StateEvents.Run:
				// The same true flag goes to StartBatsmanRun here and to UpdateBatsmanRun in
				// GameUpdate, as it does to StartCancelRun and UpdateCancelRun, so each run is
				// started and advanced with the same value.
				m_BatsmanModuleHandler.StartBatsmanRun(true);
				break;
			case StateEvents.CompleteRun:
				_striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_idle);
				break;
			case StateEvents.CancelRun:
				m_BatsmanModuleHandler.StartCancelRun(true);
				break;
			case StateEvents.Runout:
				// The run is stopped before the out animation starts.
				_striker.StopRun();
				_striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_out);
				break;
		}
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		CBatsman _striker = m_BatsmanModuleHandler.Striker;
		// Only walking in or out, running, cancelling and the completed run need per-frame work;
		// None, Idle, Shot and Runout have no case here.
		switch (m_stateEvent)
		{
			case StateEvents.Entry:
				// OnBatsmanReadyEvent is called on every update in which UpdateRun returns true,
				// and OnBatsmanExitCompleted is called the same way for the walk out.
				if (_striker.UpdateRun(a_fDeltaTime))
				{
					CGameFSM.Instance.OnBatsmanReadyEvent();
				}
				break;
			case StateEvents.Exit:
				if (_striker.UpdateRun(a_fDeltaTime))
				{
					m_BatsmanModuleHandler.OnBatsmanExitCompleted();
				}
				break;
			case StateEvents.Run:
				m_BatsmanModuleHandler.UpdateBatsmanRun(true, a_fDeltaTime);
				break;
			case StateEvents.CompleteRun:
				m_BatsmanModuleHandler.CheckQueuedRun();
				break;
			case StateEvents.CancelRun:
				m_BatsmanModuleHandler.UpdateCancelRun(true, a_fDeltaTime);
				break;
		}
	}
}
