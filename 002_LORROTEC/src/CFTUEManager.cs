using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The first-time user experience (FTUE): the tutorial a new player goes through, as a list of
/// steps. Each step is a state within a status (section): the splash hints while the game loads,
/// the batting hints of the first quick match, the quick match result, the main menu highlights,
/// the world tour result page and store highlights, then Complete.
/// A step is Executing while its hint is shown. EventRaiseForRemoval completes the current step
/// (its hint goes away); EventRaiseForShow moves on to the next step once the current one is
/// complete and shows it. Entering a new section stores that section as the player's FTUE status
/// in CUserProfileRC (the section the game resumes at), so the tutorial goes on where it was left.
/// The splash hints advance by themselves every SPLASH_HINT_SECONDS while the game loads.
/// Listeners (the FTUE overlays) follow the steps through OnFTUEShow / OnFTUERemoval.
/// </summary>
public class CFTUEManager : LORROTEC.CIGGameManager
{
	#region Enums
	/// <summary>
	/// FTUE section. Start is 0, the status of a new profile (CGameFSM.Start compares the stored
	/// status with 0); the manager starts at the profile's saved status.
	/// </summary>
	public enum eFTUEStatus
	{
		None = -1,
		Start = 0,
		Splash,
		Batting,
		Bowling,
		QuickMatchResult,
		MainMenuWorldCupMatch,
		ResultPageDetails,
		Complete
	}

	/// <summary>
	/// FTUE steps, in the order they are played (see m_lstSteps).
	/// </summary>
	public enum eFTUEState
	{
		None,
		Splash1,
		Splash2,
		Splash3,
		SplashEnd,
		BattingBatsmanEntry,
		BattingBallBouncePosition,
		BattingGround,
		BattingLoft,
		BattingGeneralShot,
		BattingFirstRun,
		BattingSecondRun,
		BattingFirstRunSecondTime,
		BattingCancelRun,
		QuickMatchResultEnd,
		MultipleModeHighlight,
		MainMenuWorldTourEnd,
		ResultStoreButtonHighlight,
		StoreCardPackBuy,
		StoreCardPackBack,
		ResultManageButtonHighlight,
		Complete
	}

	public enum eFTUEStateStatus
	{
		Executing,
		Complete
	}
	#endregion

	#region Constants
	/// <summary>Time each splash hint stays (AllDataRetrive waits 15, 10 or 5 s for the rest).</summary>
	public const float SPLASH_HINT_SECONDS = 5.0f;
	#endregion

	#region datamember's
	/// <summary>The steps of the tutorial in order: (section, step).</summary>
	private static readonly List<KeyValuePair<eFTUEStatus, eFTUEState>> m_lstSteps = new List<KeyValuePair<eFTUEStatus, eFTUEState>>
	{
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Splash, eFTUEState.Splash1),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Splash, eFTUEState.Splash2),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Splash, eFTUEState.Splash3),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Splash, eFTUEState.SplashEnd),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Batting, eFTUEState.BattingBatsmanEntry),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Batting, eFTUEState.BattingBallBouncePosition),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Batting, eFTUEState.BattingGround),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Batting, eFTUEState.BattingLoft),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Batting, eFTUEState.BattingGeneralShot),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Batting, eFTUEState.BattingFirstRun),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Batting, eFTUEState.BattingSecondRun),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Batting, eFTUEState.BattingFirstRunSecondTime),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Batting, eFTUEState.BattingCancelRun),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.QuickMatchResult, eFTUEState.QuickMatchResultEnd),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.MainMenuWorldCupMatch, eFTUEState.MultipleModeHighlight),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.MainMenuWorldCupMatch, eFTUEState.MainMenuWorldTourEnd),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.ResultPageDetails, eFTUEState.ResultStoreButtonHighlight),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.ResultPageDetails, eFTUEState.StoreCardPackBuy),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.ResultPageDetails, eFTUEState.StoreCardPackBack),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.ResultPageDetails, eFTUEState.ResultManageButtonHighlight),
		new KeyValuePair<eFTUEStatus, eFTUEState>(eFTUEStatus.Complete, eFTUEState.Complete),
	};

	private eFTUEStatus m_eStatus = eFTUEStatus.None;
	private eFTUEState m_eState = eFTUEState.None;
	private eFTUEStateStatus m_eStateStatus = eFTUEStateStatus.Complete;

	private float m_fSplashHintTime = 0.0f;
	#endregion

	#region Events
	/// <summary>Raised when a step's hint is to be shown (section, step).</summary>
	public event Action<eFTUEStatus, eFTUEState> OnFTUEShow;
	/// <summary>Raised when a step is done and its hint is to be removed (section, step).</summary>
	public event Action<eFTUEStatus, eFTUEState> OnFTUERemoval;
	#endregion

	#region Public Functions
	public eFTUEStatus GetStatus()
	{
		return m_eStatus;
	}

	public eFTUEState GetState()
	{
		return m_eState;
	}

	public void SetStatus(eFTUEStatus a_eStatus)
	{
		DebugUtils.Log("FTUE status " + m_eStatus + " -> " + a_eStatus, (int)DebugLev.DEBUG, DebugCategory.ALL);
		m_eStatus = a_eStatus;
	}

	public void SetState(eFTUEState a_eState)
	{
		m_eState = a_eState;
		m_fSplashHintTime = 0.0f;
	}

	public void SetStateStatus(eFTUEStateStatus a_eStateStatus)
	{
		m_eStateStatus = a_eStateStatus;
	}

	/// <summary>
	/// True when the FTUE is at this section and step, with the step in this status.
	/// </summary>
	public bool TestConditions(eFTUEStatus a_eStatus, eFTUEState a_eState, eFTUEStateStatus a_eStateStatus)
	{
		return m_eStatus == a_eStatus && m_eState == a_eState && m_eStateStatus == a_eStateStatus;
	}

	/// <summary>
	/// Starts the tutorial from its beginning: the first splash hint is shown while the game loads.
	/// </summary>
	public void SetFTUEStart()
	{
		DebugUtils.Log("FTUE started", (int)DebugLev.DEBUG, DebugCategory.ALL);
		m_eStatus = eFTUEStatus.Splash;
		m_eState = eFTUEState.Splash1;
		m_eStateStatus = eFTUEStateStatus.Executing;
		m_fSplashHintTime = 0.0f;
		RaiseShow();
	}

	/// <summary>
	/// The current step is done: it is marked complete and its hint is removed.
	/// </summary>
	public void EventRaiseForRemoval()
	{
		if (m_eStateStatus == eFTUEStateStatus.Complete)
		{
			return;
		}
		m_eStateStatus = eFTUEStateStatus.Complete;
		DebugUtils.Log("FTUE step done: " + m_eStatus + " / " + m_eState, (int)DebugLev.DEBUG, DebugCategory.ALL);
		if (OnFTUERemoval != null)
		{
			OnFTUERemoval(m_eStatus, m_eState);
		}
	}

	/// <summary>
	/// Shows the next hint: when the current step is complete the FTUE moves on to the next step
	/// (entering a new section stores it in the profile), which is then executing. A step still
	/// executing is shown again. Nothing follows Complete.
	/// </summary>
	public void EventRaiseForShow()
	{
		if (m_eStateStatus == eFTUEStateStatus.Complete)
		{
			int aNextIndex = GetNextStepIndex();
			if (aNextIndex < 0)
			{
				// Before any section (None) or after the last step there is nothing to show.
				return;
			}

			KeyValuePair<eFTUEStatus, eFTUEState> aNext = m_lstSteps[aNextIndex];
			bool aNewSection = aNext.Key != m_eStatus;
			m_eStatus = aNext.Key;
			m_eState = aNext.Value;
			m_fSplashHintTime = 0.0f;

			if (m_eStatus == eFTUEStatus.Complete)
			{
				m_eStateStatus = eFTUEStateStatus.Complete;
				CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.Complete, true);
				DebugUtils.Log("FTUE complete", (int)DebugLev.DEBUG, DebugCategory.ALL);
				return;
			}

			m_eStateStatus = eFTUEStateStatus.Executing;
			if (aNewSection)
			{
				CUserProfileRC.Instance.SetFTUEStatus(m_eStatus, true);
			}
		}
		RaiseShow();
	}
	#endregion

	#region Implimentation
	protected override void Awake()
	{
		base.Awake();
		m_eStatus = CUserProfileRC.Instance.GetFTUEStatus();
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);

		// The splash hints (1 to 3) follow each other on a timer; SplashEnd waits for the game.
		if (m_eStatus == eFTUEStatus.Splash && m_eStateStatus == eFTUEStateStatus.Executing && m_eState != eFTUEState.SplashEnd)
		{
			m_fSplashHintTime += a_fDeltaTime;
			if (m_fSplashHintTime >= SPLASH_HINT_SECONDS)
			{
				EventRaiseForRemoval();
				EventRaiseForShow();
			}
		}
	}

	private void RaiseShow()
	{
		DebugUtils.Log("FTUE step shown: " + m_eStatus + " / " + m_eState, (int)DebugLev.DEBUG, DebugCategory.ALL);
		if (OnFTUEShow != null)
		{
			OnFTUEShow(m_eStatus, m_eState);
		}
	}

	/// <summary>
	/// Index of the step after the current one. Steps are unique across sections, so the current
	/// step is found by its state alone (the section may have been set on its own, as the main
	/// menu does from the profile); with no current step the section's first step comes next.
	/// -1 when nothing follows.
	/// </summary>
	private int GetNextStepIndex()
	{
		for (int i = 0; i < m_lstSteps.Count; i++)
		{
			if (m_lstSteps[i].Value == m_eState)
			{
				return (i + 1 < m_lstSteps.Count) ? i + 1 : -1;
			}
		}
		for (int i = 0; i < m_lstSteps.Count; i++)
		{
			if (m_lstSteps[i].Key == m_eStatus)
			{
				return i;
			}
		}
		return -1;
	}
	#endregion
}
