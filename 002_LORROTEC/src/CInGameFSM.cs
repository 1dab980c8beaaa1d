using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State machine of a match in progress (its intro: stadium view, weather report, versus screen; innings entry, batsman entry and exit,
/// batting and bowling controls, the wait before each ball, pause, score card, result, cup
/// ceremony). It is built like CWicketKeeperFSM. There is one for the whole game, made on first use
/// and kept across scenes, so it can be asked for its state at any time; outside a match it rests
/// in the None state.
/// </summary>
public class CInGameFSM : CFSM
{
	#region Instance
	private static CInGameFSM s_InGameFSM;

	public static CInGameFSM InGameFSM
	{
		get
		{
			if (s_InGameFSM == null)
			{
				s_InGameFSM = FindObjectOfType<CInGameFSM>();
				if (s_InGameFSM == null)
				{
					GameObject _holder = new GameObject("CInGameFSM");
					DontDestroyOnLoad(_holder);
					s_InGameFSM = _holder.AddComponent<CInGameFSM>();
				}
			}
			return s_InGameFSM;
		}
	}
	#endregion

	#region Fields & Properties
	private Dictionary<CInGameState.StateEvents, CInGameState> m_DictInGameStates;

	public CInGameState m_currentInGameState;
	public CInGameState m_previousInGameState;
	#endregion

	#region Unit Implimentation
	private void Awake()
	{
		s_InGameFSM = this;
		Init();
	}

	/// <summary>
	/// Builds a state for every in-game event and rests in None. The wait before the next ball has
	/// a class of its own; the other states differ only in the page they show and their entry
	/// work, which CInGameState holds per event.
	/// </summary>
	public override void Init()
	{
		base.Init();
		m_currentInGameState = null;
		m_previousInGameState = null;
		m_DictInGameStates = new Dictionary<CInGameState.StateEvents, CInGameState>();

		foreach (CInGameState.StateEvents _event in Enum.GetValues(typeof(CInGameState.StateEvents)))
		{
			CInGameState _state = _event == CInGameState.StateEvents.BeforeResetForNextBall ? new CBeforeResetForNextBall() : new CInGameState();
			_state.Init(this, _event);
		}
		TransitionTo(CInGameState.StateEvents.None);
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		if (m_currentInGameState != null)
		{
			m_currentInGameState.GameUpdate(a_fDeltaTime);
		}
	}

	public override void FixGameUpdate(float a_fDeltaTime)
	{
		base.FixGameUpdate(a_fDeltaTime);
		if (m_currentInGameState != null)
		{
			m_currentInGameState.FixGameUpdate(a_fDeltaTime);
		}
	}

	public override void LateGameUpdate(float a_fDeltaTime)
	{
		base.LateGameUpdate(a_fDeltaTime);
		if (m_currentInGameState != null)
		{
			m_currentInGameState.LateGameUpdate(a_fDeltaTime);
		}
	}
	#endregion

	#region States
	public CInGameState GetCurrentState()
	{
		return m_currentInGameState;
	}

	public CInGameState GetState(CInGameState.StateEvents a_stateEvent)
	{
		CInGameState _state;
		m_DictInGameStates.TryGetValue(a_stateEvent, out _state);
		return _state;
	}

	public void AddTransition(CInGameState a_state, CInGameState.StateEvents a_stateEvent)
	{
		LORROTEC.CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");
		a_state.m_stateEvent = a_stateEvent;
		m_DictInGameStates.Add(a_stateEvent, a_state);
	}

	public void TransitionTo(CInGameState.StateEvents a_stateEvent)
	{
		CInGameState _state;
		if (m_DictInGameStates.TryGetValue(a_stateEvent, out _state))
		{
			TransitionTo(_state);
		}
		else
		{
			DebugUtils.Log("No such state found: '" + a_stateEvent + "' in FSM: '" + this + "'");
		}
	}

	private void TransitionTo(CInGameState a_state)
	{
		// Moving to the current state does nothing, so its OnEnter work is not repeated.
		if (m_currentInGameState != null && m_currentInGameState == a_state)
		{
			return;
		}
		if (m_currentInGameState != null)
		{
			m_previousInGameState = m_currentInGameState;
			m_currentInGameState.OnExit();
		}
		m_currentInGameState = a_state;
		DebugUtils.Log("CInGameFSM :: TransitionTo() " + a_state.m_stateEvent);
		m_currentInGameState.OnEnter();
	}
	#endregion
}
