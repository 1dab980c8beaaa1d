using UnityEngine;

/// <summary>
/// Base of the states of the game's top-level machine (CGameFSM). Each state is a component in the
/// base scene that registers itself with CGameFSM.AddState in Awake; CGameFSM.Init (run from
/// CGameFSM.Start) maps it under its event, m_stateEvent, which is set on the component. The machine
/// calls OnEnter when it moves to the state and OnExit when it leaves it, and hands the state the
/// frame updates and the generic popup and server answers while it is current.
/// </summary>
public class CGameState : MonoBehaviour
{
	#region enums

	/// <summary>
	/// The events of the game's machine; each names the state the machine moves to.
	/// CardDeckManagementMenu names no state: it only tells the store which menu it was opened for
	/// (CGameFSM.m_stateEventCardDeckManagement).
	/// </summary>
	public enum StateEvents
	{
		// Start and account
		NETWORK_LOADING,
		LOADING_STATE,
		LOGIN_STATE,
		CROSS_PROMOTION_LOGIN_STATE,
		CREATE_ACCOUNT_STATE,
		FTUE_STARTER_PACK,

		// Main menu and its screens
		MAINMENU_STATE,
		SETTINGS_STATE,
		CREDITS_AND_INFO_STATE,
		PROFILE_STATE,
		ACHIEVEMENTS_STATE,
		LEADERBOARD_STATE,
		DAILY_OBJECTIVE_STATE,
		STORE_STATE,
		CardDeckManagementMenu,
		TEAMMANAGEMENT_STATE,
		MULTI_PLAYER_MAIN_MENU_STATE,

		// Quick match, nets and only batting
		QUICKMATCH_MAIN_MENU_STATE,
		FAV_TEAM_SELECTION_STATE,
		TEAMSELECTION_STATE,
		PRACTICE_NETS_SETTINGS_PAGE_STATE,
		ONLY_BATTING_TOURNAMENT_MAP_STATE,
		FIXTURE_STATE,

		// World tour
		WORLD_TOUR_MAIN_MAP_STATE,
		WORLD_TOUR_TROPHY_SELECT_STATE,
		WORLD_TOUR_TROPHY_FIXTURE_STATE,
		WORLD_TOUR_TEAM_SELECT_STATE,
		WORLD_TOUR_RESULTS_STATE,

		// World cup and events
		WORLD_CUP_TRY_AND_BUY_STATE,
		WORLD_CUP_TEAM_SELECT_STATE,
		WORLD_CUP_FIXTURE_SELECT_STATE,
		WORLD_CUP_RANK_TABLE_STATE,
		EVENTS_WDS_FIXTURES_STATE,

		// Match
		TOSS_STATE,
		FIRST_INNING_ENTRY_STATE,
		SECOND_INNING_ENTRY_STATE,
		HOME_TEAM_SELECTION_STATE,
		NETS_MAIN_MENU_STATE,
		GAMEPLAY_STATE,
		NETS_GAMEPLEY_STATE,
		RESULT_STATE
	}

	#endregion

	#region datamember's

	/// <summary>
	/// The event this state answers to (set on the component).
	/// </summary>
	public StateEvents m_stateEvent;

	/// <summary>
	/// The machine this state was initialised by.
	/// </summary>
	protected CGameFSM m_GameFSM;

	#endregion

	#region properties

	public StateEvents TransitionEvent
	{
		get { return m_stateEvent; }
	}

	protected CUIManager UIManager
	{
		get { return CObjectBehaviourSingleton<CUIManager>.Instance; }
	}

	#endregion

	#region Unity Function's

	/// <summary>
	/// Registers the state with the machine. Awake runs before any Start, so the state is in the
	/// machine's list when CGameFSM.Start calls Init.
	/// </summary>
	protected virtual void Awake()
	{
		CGameFSM.AddState(this);
	}

	#endregion

	#region Public Functions

	/// <summary>
	/// Called by CGameFSM.Init when it builds its table of states.
	/// </summary>
	public virtual void Init(CGameFSM a_GameFSM)
	{
		m_GameFSM = a_GameFSM;
	}

	public virtual void OnEnter()
	{
		DebugUtils.Log("CGameState : entering " + m_stateEvent, 1, DebugCategory.ALL);
	}

	public virtual void OnExit()
	{
		DebugUtils.Log("CGameState : leaving " + m_stateEvent, 1, DebugCategory.ALL);
	}

	public virtual void GameUpdate(float a_fDeltaTime)
	{
	}

	public virtual void LateGameUpdate(float a_fDeltaTime)
	{
	}

	/// <summary>
	/// The generic popup's OK (or Retry) was pressed while this state is current.
	/// </summary>
	public virtual void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
	{
	}

	/// <summary>
	/// The generic popup's Cancel was pressed while this state is current.
	/// </summary>
	public virtual void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
	{
	}

	/// <summary>
	/// The server answered a profile save made while this state is current.
	/// </summary>
	public virtual void ShephertzDataCallBackRecived()
	{
	}

	#endregion
}
