using System.Collections.Generic;

/// <summary>
/// State machine of one gameplay actor (ball, bowler, camera, batsmen, stumps, fielders), run the
/// way CWicketKeeperFSM runs the keeper: each state is registered under its event with
/// AddTransition, TransitionTo runs OnExit of the current state and then OnEnter of the new one,
/// and the updates go to the current state. The owning module handler drives the updates.
/// </summary>
public class CGameplayFSM<TEvent, TState> where TState : CGameplayState<TEvent>
{
	#region Fields & Properties
	private readonly string m_strName;
	private readonly Dictionary<TEvent, TState> m_DictStates = new Dictionary<TEvent, TState>();

	private TState m_currentState;
	public TState CurrentState
	{
		get { return m_currentState; }
	}

	#endregion

	public CGameplayFSM(string a_strName)
	{
		m_strName = a_strName;
	}

	#region Transitions
	public void AddTransition(TState a_state, TEvent a_stateEvent)
	{
		LORROTEC.CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + m_strName + "'");
		a_state.Init(a_stateEvent);
		// Each event maps to one state; a second state for the same event throws.
		m_DictStates.Add(a_stateEvent, a_state);
	}

	public void TransitionTo(TEvent a_stateEvent)
	{
		TState _state;
		// An event with no matching state is only logged, and the current state stays as it is.
		if (m_DictStates.TryGetValue(a_stateEvent, out _state))
		{
			TransitionTo(_state);
		}
		else
		{
			DebugUtils.Log("No such state found: '" + a_stateEvent + "' in FSM: '" + m_strName + "'");
		}
	}

	private void TransitionTo(TState a_state)
	{
		// Moving to the state that is already current does nothing, as in CWicketKeeperFSM.
		if (m_currentState != null && m_currentState == a_state)
		{
			return;
		}
		if (m_currentState != null)
		{
			m_currentState.OnExit();
		}
		m_currentState = a_state;
		m_currentState.OnEnter();
	}
	#endregion

	#region Updates
	public void GameUpdate(float a_fDeltaTime)
	{
		if (m_currentState != null)
		{
			m_currentState.GameUpdate(a_fDeltaTime);
		}
	}

	public void LateGameUpdate(float a_fDeltaTime)
	{
		if (m_currentState != null)
		{
			m_currentState.LateGameUpdate(a_fDeltaTime);
		}
	}
	#endregion
}
