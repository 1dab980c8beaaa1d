using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The part of CGameFSM that the other partial files stand on: the machine's instance, its state table,
/// its fields and the start.
/// </summary>
public partial class CGameFSM : CFSM
{
	#region Instance

	private static CGameFSM s_Instance;

	public static CGameFSM Instance
	{
		get { return s_Instance; }
		set { s_Instance = value; }
	}

	/// <summary>
	/// The machine is the instance from Awake on, so the objects that wake up beside it (CUIRoot) and
	/// the states (CGameState.Awake) find it before any Start runs.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		m_AnimationHashIDs = new CHashId();
		// The game's time is counted from its start (CAdsManager moves it on past app pauses).
		CGameSettings.startTimimg = Time.realtimeSinceStartup.ToString();
	}

	#endregion

	#region datamember's

	#region State machine

	// The states register themselves (CGameState.Awake) before CGameFSM.Start builds the table, so the
	// list exists from the start.
	private static List<CGameState> m_lstOfGameStates = new List<CGameState>();

	private Dictionary<CGameState.StateEvents, CGameState> m_DictGameStates;

	private CGameState m_currentState;

	private static CGameState m_previousState;

	// A state moved to while the scene loader loads its scenes (TransitionTo(event, true)); it is
	// entered when the loader reports the load complete.
	private CGameState m_StateWaitingForLoad;

	// Set by OnStart, cleared by OnStop: the current state gets the frame updates only in between.
	private bool m_bIsRunning;

	private static CGameManager s_GameManager;

	#endregion

	#region Start and login

	public static bool ignorecalls;
	public static bool skipStadiumdownload;
	public static bool test1;

	private EGameMode m_currentGameMode = EGameMode.None;
	private EGameMode m_previousGameMode = EGameMode.None;

	private bool m_bIsComingFromNetworkLoading;
	private bool isComingFromLogin;
	private bool isComingFromLoginForWorldCup;
	private bool m_CheckFtueOnce;
	private bool m_IsGuest;
	private bool m_DataDownloaded;

	private int m_ErrorCodeLogin;
	private int m_RegisterUserErrorCode;

	public JSON savedJsonResponseFromLoad;
	public JSON savedJsonResponseFromProfile;
	public string LocalLastSavedTimeUserData;
	public string ServerUpdatedOnTimeUserData;
	public string ServerUpdatedOnTimeGameData;

	private StorageManager.DataCompareResult m_CompareResult;

	/// <summary>
	/// Player icons for PC builds (set in the scene); handed to the asset bundle manager.
	/// </summary>
	public List<Texture2D> m_PlayerIconsPC;

	#endregion

	#region UI, sound and pause

	private UIRoot m_UIRoot;
	private UICamera m_UICamera;
	private CUIManager m_GameUIManager;
	private CAssetDownloadManager m_AssetDownloadManager;
	private CGameSoundManager m_SoundManagerInstance;
	private CGameSoundManager m_SoundManager;
	private CFTUEManager m_FTUEManagerInstance;
	private CHashId m_AnimationHashIDs;

	private bool m_ShowQuitGamePopUp;
	private float m_TimeScaleOnQuitToMatchPopupPause = 1.0f;
	private bool m_bPauseGame;

	private ErrorPopupType m_errorPopupType = ErrorPopupType.None;

	private bool m_EnableFacebookPlugin;

	/// <summary>
	/// Whether the game shows ads (set in the scene).
	/// </summary>
	[SerializeField]
	private bool m_ShowAds = true;

	private bool m_bSkipButton;

	private SoundType lastplayed;
	private GameObject achievementPageObject;
	private GameObject m_markerObject;
	private GameObject m_markerObject_BasedOnAccuracy;

	private List<LORROTEC.Tuple<bool, CObjectiveNode>> m_LstOfCompletedObjectiveToShow;

	#endregion

	#region Tours, teams and players

	private CWorldTourData m_CurrentTourData;
	private CWorldTourData m_WorldTourData;
	private CWorldTourData m_WorldCupData;
	private CToursData m_tourDataFromAssetBundle;
	private CIGTeamManagement m_TeamData;
	private CIGPlayerManagement m_PlayerData;
	private int m_SelectedWorldTourCountryID;
	private bool m_IsNewSeasonUnlocked;

	public int WorldCup_PlayerTeamID = -1;
	public int m_UserNoOfMatchecsPlayed;
	public int m_NoOfWorldCupWon;
	public bool m_WorldCupWon;
	public bool m_WorldCupLost;
	public bool m_isComingFromResetWorldCupData;

	public CRewardSystem m_RewardValues;

	#endregion

	#region Purchases and progress

	public bool m_IsWorldCupPurchased;
	public int m_IsOnlyBattingPurchased;
	public int m_IsRemoveAdPurchased;
	public int m_OnlyBattingLevel;
	public int m_QuickMatch_Over_2;
	public int m_QuickMatch_Over_5;
	public int m_QuickMatch_Over_20;
	public string m_PlayerCountryLevel = string.Empty;

	// -1 means no favourite team is chosen yet.
	public int UserHomeFavTeamsId = -1;
	public int UserOnlyBatsFavTeamsId = -1;

	#endregion

	#region Promotion, store and objectives

	public CPromotionalPopupValues m_promotionalValues;
	public PromoCampaign m_PromoValue;
	public CStoreUIValues m_StoreUIValue;

	// The campaign end time, read with the server's time format (as CGameTimer reads it).
	private const string format_date_time = "dd/MM/yy,HH:mm:ss";
	private DateTime endTime;

	/// <summary>
	/// The store's deck management menu the store was last opened for.
	/// </summary>
	public CGameState.StateEvents m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;

	// True until the latest daily objectives have been fetched (StorageManager clears it then).
	public bool m_FetchUpdatedDailyObjectives = true;

	private int wdsTotalPoints;

	#endregion

	#region Match

	public CIGTeam UserTeam;
	public int UserTeamID;
	public int OppositionTeamID;
	public int MatchID;
	public int OnlyBattingTargetScore;
	public int OnlyBattingOpponentTeamLevel;
	public bool m_onlybattingmatchwin;
	// The mode of a button straight into a match that waits for the favourite team's pick (None: no button waits).
	private EGameMode m_StraightInMatchMode = EGameMode.None;
	// The wait after the striker is bowled (ShowStrikerOut); quitting the match stops it.
	private Coroutine m_ShowStrikerOut;
	public bool isBowlerbowlling;
	public List<CInventoryItem> m_CurrentSquadList;

	public CPlayerModel.EPlayerHandness m_NetsBatsmanHanded;
	public CIGModelPlayer.EPlayerTier m_NetsBatsmanTier;
	public CPlayerModel.EPlayerHandness m_NetsBowlerHanded;
	public CIGModelPlayer.EPlayerTier m_NetsBowlerTier;
	public CIGModelPlayer.EBowlerType m_NetsBowlerType;

	private bool IsAsLoadOnce;
	private bool teamhalfcentury;
	private bool teamcentury;
	private bool teamdoublecentury;
	private bool teamtripelcentury;

	#endregion

	#endregion

	#region properties

	#region State machine

	private static List<CGameState> ListOfGameState
	{
		get { return m_lstOfGameStates; }
	}

	public CGameState CurrentState
	{
		get { return m_currentState; }
	}

	/// <summary>
	/// The state the machine left last (shared, like the list of states).
	/// </summary>
	public static CGameState PreviousState
	{
		get { return m_previousState; }
	}

	public static CGameManager GameManager
	{
		get { return s_GameManager; }
		set { s_GameManager = value; }
	}

	/// <summary>
	/// The handler of the match modules (null while no match module handler is loaded).
	/// </summary>
	public static CGameModuleHandler ModuleHandler
	{
		get { return CGameModuleHandler.Instance; }
	}

	#endregion

	#region Start and login

	/// <summary>
	/// Setting a different mode keeps the one it replaces in PreviousGameMode, so a screen opened from
	/// another mode can restore it.
	/// </summary>
	public EGameMode CurrentGameMode
	{
		get { return m_currentGameMode; }
		set
		{
			if (m_currentGameMode != value)
			{
				m_previousGameMode = m_currentGameMode;
				m_currentGameMode = value;
			}
		}
	}

	public EGameMode PreviousGameMode
	{
		get { return m_previousGameMode; }
	}

	/// <summary>
	/// True from the start's network loading until the first main menu is left.
	/// </summary>
	public bool IsComingFromNetworkLoading
	{
		get { return m_bIsComingFromNetworkLoading; }
		set { m_bIsComingFromNetworkLoading = value; }
	}

	/// <summary>
	/// The user whose data the local files hold: the login id saved at the last login (empty for a
	/// user who never logged in).
	/// </summary>
	public string LastLoggedInUser
	{
		get { return PlayerPrefs.GetString("loginId", string.Empty); }
	}

	public StorageManager.DataCompareResult CompareResult
	{
		get { return m_CompareResult; }
		set { m_CompareResult = value; }
	}

	#endregion

	#region UI and pause

	public UIRoot UIRoot
	{
		get { return m_UIRoot; }
		set { m_UIRoot = value; }
	}

	public UICamera UICamera
	{
		get { return m_UICamera; }
		set { m_UICamera = value; }
	}

	public CHashId AnimationHashIDs
	{
		get { return m_AnimationHashIDs; }
	}

	/// <summary>
	/// While set, the machine, the modules and the managers get no frame updates.
	/// </summary>
	public bool PauseGame
	{
		get { return m_bPauseGame; }
		set { m_bPauseGame = value; }
	}

	#endregion

	#region Tours, teams and players

	/// <summary>
	/// The tour being played: the world tour or the world cup.
	/// </summary>
	public CWorldTourData CurrentTourData
	{
		get { return m_CurrentTourData; }
		set { m_CurrentTourData = value; }
	}

	public CWorldTourData WorldTourData
	{
		get { return m_WorldTourData; }
		set { m_WorldTourData = value; }
	}

	public CWorldTourData WorldCupData
	{
		get { return m_WorldCupData; }
		set { m_WorldCupData = value; }
	}

	public CIGTeamManagement TeamData
	{
		get { return m_TeamData; }
		set { m_TeamData = value; }
	}

	public CIGPlayerManagement PlayerData
	{
		get { return m_PlayerData; }
	}

	#endregion

	#endregion

	#region State machine

	/// <summary>
	/// Builds the table of states from the states registered so far, with no current or previous
	/// state. A state destroyed since it registered (a scene unloaded) is dropped from the list.
	/// </summary>
	public override void Init()
	{
		base.Init();
		m_currentState = null;
		m_previousState = null;
		m_StateWaitingForLoad = null;

		m_DictGameStates = new Dictionary<CGameState.StateEvents, CGameState>();
		SetupStates();
	}

	private void SetupStates()
	{
		ListOfGameState.RemoveAll(state => state == null);
		foreach (CGameState l_state in ListOfGameState)
		{
			InitialiseState(l_state);
		}
		DebugUtils.Log("CGameFSM : " + m_DictGameStates.Count + " states set up", 1, DebugCategory.ALL);
	}

	private void InitialiseState(CGameState a_state)
	{
		// Each event leads to one state; a second state for the same event replaces the first.
		if (m_DictGameStates.ContainsKey(a_state.m_stateEvent))
		{
			DebugUtils.Warning("CGameFSM : two states for " + a_state.m_stateEvent + ", using " + a_state.name);
		}
		m_DictGameStates[a_state.m_stateEvent] = a_state;
		a_state.Init(this);
	}

	/// <summary>
	/// Moves the machine to the state of the event. With a_bEnterAfterLoading (the scene loader
	/// switching to the match) the state becomes current at once but is entered only when the loader
	/// reports the scenes loaded (EnterStateAfterLoading). An event with no state is only logged.
	/// </summary>
	public void TransitionTo(CGameState.StateEvents a_event, bool a_bEnterAfterLoading = false)
	{
		CGameState l_state;
		if (m_DictGameStates != null && m_DictGameStates.TryGetValue(a_event, out l_state))
		{
			TransitionTo(l_state, a_bEnterAfterLoading);
		}
		else
		{
			DebugUtils.Log("No such state found: '" + a_event + "' in FSM: '" + name + "'");
		}
	}

	/// <summary>
	/// The previous state is kept before the current one's OnExit, and the new state is current before
	/// its OnEnter. Moving to the current state does nothing (but enters it if it waits for a load and
	/// the caller does not).
	/// </summary>
	private void TransitionTo(CGameState a_state, bool a_bEnterAfterLoading = false)
	{
		LORROTEC.CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);
		if (m_currentState != null && m_currentState == a_state)
		{
			if (!a_bEnterAfterLoading)
			{
				EnterStateAfterLoading();
			}
			return;
		}

		if (m_currentState != null)
		{
			m_previousState = m_currentState;
			// A state still waiting for its load was never entered, so it is not exited.
			if (m_StateWaitingForLoad != m_currentState)
			{
				m_currentState.OnExit();
			}
		}

		m_StateWaitingForLoad = null;
		m_currentState = a_state;
		DebugUtils.Log("CGameFSM : " + (m_previousState != null ? m_previousState.m_stateEvent.ToString() : "-") + " -> " + a_state.m_stateEvent, 1, DebugCategory.ALL);

		if (a_bEnterAfterLoading)
		{
			m_StateWaitingForLoad = a_state;
		}
		else
		{
			m_currentState.OnEnter();
		}
	}

	/// <summary>
	/// Enters the current state if it was moved to while its scenes were loading (called by
	/// CLoadingState.AfterLoadingComplete).
	/// </summary>
	internal void EnterStateAfterLoading()
	{
		if (m_StateWaitingForLoad != null && m_StateWaitingForLoad == m_currentState)
		{
			m_StateWaitingForLoad = null;
			m_currentState.OnEnter();
		}
	}

	/// <summary>
	/// The state registered for the event, as T; null if there is none or it is no T.
	/// </summary>
	public T GetStateByTransitionEvent<T>(CGameState.StateEvents a_event) where T : CGameState
	{
		CGameState l_state;
		if (m_DictGameStates != null && m_DictGameStates.TryGetValue(a_event, out l_state))
		{
			return l_state as T;
		}
		DebugUtils.Log("No such state found: '" + a_event + "' in FSM: '" + name + "'");
		return null;
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		if (m_bIsRunning && m_currentState != null && m_currentState != m_StateWaitingForLoad)
		{
			m_currentState.GameUpdate(a_fDeltaTime);
		}
	}

	public override void LateGameUpdate(float a_fDeltaTime)
	{
		base.LateGameUpdate(a_fDeltaTime);
		if (m_bIsRunning && m_currentState != null && m_currentState != m_StateWaitingForLoad)
		{
			m_currentState.LateGameUpdate(a_fDeltaTime);
		}
	}

	#endregion

	#region Start and stop

	/// <summary>
	/// Starts the machine (CGameFSMController.Start): from now on the current state gets the frame
	/// updates.
	/// </summary>
	public void OnStart()
	{
		m_bIsRunning = true;
		if (GameManager != null)
		{
			GameManager.DoStart();
		}
		DebugUtils.Log("CGameFSM : started", 1, DebugCategory.ALL);
	}

	/// <summary>
	/// Stops the machine (CGameFSMController.OnDestroy): the current state is left, and the machine no
	/// longer listens to the events it registered for the start.
	/// </summary>
	public void OnStop()
	{
		m_bIsRunning = false;
		if (GameManager != null)
		{
			GameManager.DoStop();
		}
		if (m_currentState != null && m_currentState != m_StateWaitingForLoad)
		{
			m_currentState.OnExit();
		}
		m_StateWaitingForLoad = null;

		Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.ALL_USER_DATA_RETRIVED, OnAllUserDataRetrived);
		Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.NetworkConnectionGained, OnNetowrkGained);
		DebugUtils.Log("CGameFSM : stopped", 1, DebugCategory.ALL);
	}

	/// <summary>
	/// The start after the move to network loading: reads the stored favourite teams, settles the
	/// first-time flow and the old local save, and starts the master data chain (StartDownloadingFiles: version data first;
	/// each master loads the next through LoadMaster_PostLoad, up to the asset bundles, the login and
	/// the user's data). The chain ends in ALL_USER_DATA_RETRIVED, which runs AllDataRetrive; the
	/// handler is registered first, because offline the chain can finish within this call.
	/// </summary>
	private void ProCricketInitialize()
	{
		UserHomeFavTeamsId = PlayerPrefs.GetInt("UserHomeFavTeamsId", -1);
		UserOnlyBatsFavTeamsId = PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId", -1);
		m_RewardValues = Singleton<CRewardSystem>.Instance;

		Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.ALL_USER_DATA_RETRIVED, OnAllUserDataRetrived);

		CheckForFTUE();
		CompareAndFixTheLocalFiles();

		// The master tables start blank (CMasterTables.OnInstanceCreated) before the masters load into them.
		CMasterTables aMasterTables = Singleton<CMasterTables>.Instance;
		StartDownloadingFiles();
	}

	private void OnAllUserDataRetrived(object[] a_arrObj)
	{
		StartCoroutine(AllDataRetrive());
	}

	#endregion
}
