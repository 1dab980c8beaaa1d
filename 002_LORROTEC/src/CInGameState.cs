/// <summary>
/// A state of the match in progress. Most in-game states differ only in the page they show and in
/// the work they start on entry, so this one class serves them, holding its page per event; the
/// wait before the next ball (CBeforeResetForNextBall) has its own class.
/// </summary>
public class CInGameState
{
	#region StateEvents
	public enum StateEvents
	{
		None = 0,
		StadiumViewState,
		WeatherReportState,
		VersusScreenState,
		BattingEntryState,
		BatsmanEntry,
		BatsmanExit,
		BattingSelectionState,
		BowlingSelectionState,
		BattingControlState,
		BowlingControlState,
		BowlingNoBallControlState,
		BeforeResetForNextBall,
		PauseState,
		ScoreState,
		ResultState,
		CupceremonyState
	}
	#endregion

	#region Fields & Properties
	public StateEvents m_stateEvent;

	protected CInGameFSM m_InGameFSM;
	protected float m_fTimeInState;
	private CUIPage.EUIPageId m_PageId = CUIPage.EUIPageId.NONE_PAGE;

	public StateEvents TransitionEvent
	{
		get { return m_stateEvent; }
	}

	/// <summary>Whether the state offers the skip button.</summary>
	protected bool HasSkipPage
	{
		get
		{
			return m_stateEvent == StateEvents.BattingEntryState
				|| m_stateEvent == StateEvents.BatsmanEntry
				|| m_stateEvent == StateEvents.BatsmanExit
				|| m_stateEvent == StateEvents.BeforeResetForNextBall
				|| m_stateEvent == StateEvents.CupceremonyState;
		}
	}
	#endregion

	#region State
	public virtual void Init(CInGameFSM a_InGameFSM, StateEvents a_stateEvent)
	{
		m_InGameFSM = a_InGameFSM;
		m_PageId = GetPageForEvent(a_stateEvent);
		a_InGameFSM.AddTransition(this, a_stateEvent);
	}

	public virtual void OnEnter()
	{
		m_fTimeInState = 0f;
		// The result is decided before its page shows it. Team management left from the tour or cup
		// results comes back here (CGameFSM.TeamManagementBackButtonClickCallBack): the results go on in
		// the mode they were left in.
		if (m_stateEvent == StateEvents.ResultState)
		{
			CMatchScoreManager.GetMatchScoreManagerInstance().SetMatchResult();
			if (CGameSettings.ComingToResultPageFromStoreOrManageTeam)
			{
				CGameFSM.Instance.CurrentGameMode = CGameSettings.GameModeBeforeGoingToStoreOrManageTeamFromResultPage;
				CGameSettings.ComingToResultPageFromStoreOrManageTeam = false;
			}
		}
		if (m_PageId != CUIPage.EUIPageId.NONE_PAGE)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(m_PageId, OnPageLoaded);
		}
		if (HasSkipPage)
		{
			CGameFSM.Instance.AddSkippage();
		}

		switch (m_stateEvent)
		{
			case StateEvents.BattingEntryState:
				// The innings starts here: avatars, fielding side, openers, then their entry. Without
				// the match scene (and its modules) loaded there is no innings to start.
				if (CGameModuleHandler.Instance != null)
				{
					CGameModuleHandler.Instance.PrepareInnings();
					CGameFSM.Instance.OnBatsmanGameEntry();
				}
				break;
			case StateEvents.BatsmanEntry:
				CGameFSM.Instance.OnBatsmanEntry();
				break;
			case StateEvents.BatsmanExit:
				CGameFSM.Instance.OnBatsmanExit();
				break;
			case StateEvents.BattingControlState:
				// Coming back from the pause during a delivery leaves the delivery as it is.
				if (!CGameModuleHandler.Instance.BowlingModuleHandler.IsDeliveryInProgress)
				{
					CGameModuleHandler.Instance.BatsmanModuleHandler.ReadyForDelivery();
					// The computer bowls to the player.
					CGameModuleHandler.Instance.BowlingModuleHandler.PrepareAIDelivery();
				}
				break;
			case StateEvents.BowlingControlState:
				if (!CGameModuleHandler.Instance.BowlingModuleHandler.IsDeliveryInProgress)
				{
					CGameModuleHandler.Instance.BatsmanModuleHandler.ReadyForDelivery();
				}
				// The player places the marker where the ball should pitch.
				CGameFSM.Instance.LoadBowlingMarker();
				CGameFSM.Instance.SetEnableBallMarker(true);
				break;
		}
	}

	public virtual void OnExit()
	{
		if (m_PageId != CUIPage.EUIPageId.NONE_PAGE)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(m_PageId);
		}
		if (HasSkipPage)
		{
			CGameFSM.Instance.RemoveSkipPage();
		}
	}

	public virtual void GameUpdate(float a_fDeltaTime)
	{
		m_fTimeInState += a_fDeltaTime;
	}

	public virtual void FixGameUpdate(float a_fDeltaTime)
	{
	}

	public virtual void LateGameUpdate(float a_fDeltaTime)
	{
	}
	#endregion

	#region Pages
	private static CUIPage.EUIPageId GetPageForEvent(StateEvents a_stateEvent)
	{
		switch (a_stateEvent)
		{
			case StateEvents.StadiumViewState: return CUIPage.EUIPageId.STADIUM_VIEW_PAGE;
			case StateEvents.WeatherReportState: return CUIPage.EUIPageId.WEATHER_REPORT_PAGE;
			case StateEvents.VersusScreenState: return CUIPage.EUIPageId.VERSUS_SCREEN;
			case StateEvents.BattingEntryState: return CUIPage.EUIPageId.TEAM_STRENGTH_ON_ENTRY;
			case StateEvents.BatsmanEntry: return CUIPage.EUIPageId.BATSMAN_ENTRY;
			case StateEvents.BatsmanExit: return CUIPage.EUIPageId.BATSMAN_EXIT;
			case StateEvents.BattingSelectionState: return CUIPage.EUIPageId.BATTING_ORDER_SELECTION_PAGE;
			case StateEvents.BowlingSelectionState: return CUIPage.EUIPageId.BOWLING_ORDER_SELECTION_PAGE;
			case StateEvents.BattingControlState: return CUIPage.EUIPageId.BATTING_CONTROL_PAGE;
			case StateEvents.BowlingControlState: return CUIPage.EUIPageId.BOWLING_CONTROL_PAGE;
			case StateEvents.BowlingNoBallControlState: return CUIPage.EUIPageId.BOWLING_NO_BALL_CONTROL;
			case StateEvents.PauseState: return CUIPage.EUIPageId.PAUSE_PAGE;
			case StateEvents.ScoreState: return CUIPage.EUIPageId.SCORE_CARD_PAGE;
			case StateEvents.ResultState: return CUIPage.EUIPageId.RESULT_PAGE;
			default: return CUIPage.EUIPageId.NONE_PAGE;
		}
	}

	/// <summary>
	/// The batsman entry card closes through the same skip the skip button gives.
	/// </summary>
	private void OnPageLoaded(CUIPage a_Page)
	{
		CBatsmanEntryPage _entryPage = a_Page as CBatsmanEntryPage;
		if (_entryPage != null)
		{
			_entryPage.SetCallBack(CGameFSM.Instance.OnSkipButtonClick);
		}
	}
	#endregion
}
