/// <summary>
/// A state of the stumps at the striker's end: standing, or broken by a direct hit (or the keeper
/// with the ball in his gloves), which is when a batsman short of his ground there is run out.
/// </summary>
public class CStumpsStrikerState : CGameplayState<CStumpsStrikerState.StateEvents>
{
	#region StateEvents
	public enum StateEvents
	{
		StrikerStumpsIdleState = 0,
		StrikerDirectHitState
	}
	#endregion

	private readonly CStumpsModuleHandler m_StumpsModuleHandler;

	public CStumpsStrikerState(CStumpsModuleHandler a_StumpsModuleHandler)
	{
		m_StumpsModuleHandler = a_StumpsModuleHandler;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		switch (m_stateEvent)
		{
			case StateEvents.StrikerStumpsIdleState:
				if (m_StumpsModuleHandler.StrikerStumps != null)
				{
					m_StumpsModuleHandler.StrikerStumps.ResetStumps();
				}
				break;
			case StateEvents.StrikerDirectHitState:
				CGameFSM.Instance.OnDirectHitState(true);
				break;
		}
	}
}
