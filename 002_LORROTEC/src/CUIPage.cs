/*
 * Base class for UI pages keyed by a page id. In Awake each page records its position, runs
 * Initialize and registers itself with the UI manager; when it is destroyed it drops its own
 * entries. HidePage parks the page at a new offset and switches off its widgets, and ShowPage
 * undoes this. InstantiatePage runs the Instantiations hook at most once per page.
 * DownloadingComplete reports a finished load to an optional callback and then to the game state
 * machine.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class CUIPage : CObjectBehaviour 
{
	/// <summary>
	/// Members after NONE_PAGE number up from 0 in declaration order, so inserting one renumbers
	/// every later member, and ids stored as numbers, such as serialized m_PageId values, would
	/// then name different pages.
	/// </summary>
	public enum EUIPageId
	{
		NONE_PAGE = 0,
		SPLASH_PAGE,
		MAIN_MENU_PAGE,
		TossSelectionPage,
		ELEVEN_PLAYER_PAGE,
		ELEVEN_PLAYER_TWO_PAGE,
		TEAM_MANAGEMENT_PAGE,
		TOURNAMENT_FIXTURE_PAGE,
		STORE_PAGE,
		TEAM_SELECTION_PAGE,
		TOURNAMENT_SELELECTION_PAGE,
		GameLoading,
		MARKER,
		STADIUM_ENTRY_BATTING_TEAM_PAGE,
		BATTING_LOFT_CONTROL_PAGE_SCENE,
		BATTING_POSITION_CONTROL_PAGE_SCENE,
		TWEAKABLE_ATTRIBUTES,
		BATTING_CONTROL_PAGE,
		BATTING_TIMING_CONTROL_PAGE_SCENE,
		STADIUM_ENTRY_BOWLING_TEAM_PAGE,
		BOWLING_GESTURE_SELECTION_CONTROL_PAGE,
		BOWLING_MARKER_SELECTION_CONTROL_PAGE,
		BOWLING_SIDE_SELECTION_CONTROL_PAGE,

		TEAM_LINEUP_PAGE,
		RESULT_PAGE,
		SCORE_CARD_PAGE,
		STADIUM_VIEW_PAGE,
		WEATHER_REPORT_PAGE,
		SCORETRACKERANIMATEDSCORE_PAGE,
		SCORETRACKERSHOWSCORE_PAGE,
		PLAYERCARD_SCENE,
		DAILY_OBJECTIVE_PAGE,
		MULTIPLAYER_MAIN_MENU_PAGE,
		QUICKMATCH_MAIN_MENU_PAGE,
		BOWLING_CONTROL_PAGE,
		PAUSE_SCREEN,
		PAUSE_PAGE,
		RUNNING_CONTROL_PAGE,
		BOWLING_NO_BALL_CONTROL,
		QUICK_MATCH_PAGE,
		INGAME_SCORE_HUD_PAGE,
		IGZoomInOutBounceObject,
		OutNotOutObject,
		NoWideObject,
		AchievementObject,
		ACHIEVEMENT_NONE,
		ACHIEVEMENT_LBW,
		ACHIEVEMENT_TAKE_A_WICKET,

		BOWLING_ORDER_SELECTION_PAGE,
		BATTING_ORDER_SELECTION_PAGE,

		OPPONENT_SELECTION_AND_LOCATION_PAGE,
		PRACTICE_NETS_SETTINGS_PAGE,
		YOU_LOST_YOU_WIN_INGAME_PAGE,
		INGAME_EVENT_POPUPS,
		WORLD_TOUR_PROGRESSION_PAGE,
		SETTINGS_PAGE,
		PROFILE_PAGE,
		PROFILE_LATEST_NEW_WIREFRAME,
		LEADER_BOARD_PAGE,
		LOGIN_PAGE,
		CREATE_ACCOUNT_PAGE,
		BATSMAN_ENTRY,
		BATSMAN_EXIT,
		NAME_YOUR_TEAM_PAGE,
		WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE,
		WORLD_TOUR_PROGRESSION_TROPHY_SELECT_PAGE,
		WORLD_TOUR_PROGRESSION_TROPHY_FIXTURES_PAGE,
		WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE,
		WORLD_TOUR_PROGRESSION_RESULTS_PAGE,
		GENERIC_POPUP,
		ACHIEVEMENTS_PAGE,
		MAILBOX_PAGE,
		PAUSE_BUTTON,
		OBJECTIVE_POPUP_PAGE,
		FTUE_OVERLAYS,
		WHATS_YOUR_FAV_TEAM_PAGE,
		FTUE_STARTER_PACK_TAP,
		FTUE_STARTER_PACK_OPEN,
		CREDITS_INFO_PAGE,
		SKIP,
		NETWORK_CALLBACK_WAIT,
		OVER_COMPLETE_INDICATOR,
		BG_Filler,
		WORLD_CUP_TEAM_SELECT_PAGE,
		WORLD_CUP_FIXTURE_SELECT_PAGE,
		WORLD_CUP_RANK_TABLE_PAGE,
		WORLD_TOUR_CUP_RESULTS_PAGE,
		ASSET_BUNDLE_DOWNLOAD_POPUP,
		GENERIC_GAME_QUIT_POPUP,
		GENERIC_NETWORK_ERROR_POPUP,
		GENERIC_STORE_FREE_SILVER,
		GAME_VERSION_CHECK_POPUP,
		SCREEN_RESOLUTION_CHECK_POPUP,
		GUEST_USER_LOGIN_DETAILS,
		SCENE_LOADING,
		TROPHY_UNLOCK_POPUP,
		DataSync,
		WORLD_CUP_TRY_AND_BUY_PAGE,
		CROSS_PROMOTION_LOGIN_PAGE,
		CROSS_PROMOTION_PAGE,
		INLINE_TIMING_FEEDBACK_PAGE,
		RATE_MY_APP_POPUP,
		ONLY_BATTING_REWARD_POPUP,
		PROMOTION_POPUP_PAGE,
		STATSCARD_PLAYER_1,
		STATSCARD_PLAYER_2,
		FTUE_TAP_TO_CONTINUE,
		FTUE_BOWLER_SPEED,
		FTUE_BOWLER_ACCURACY,
		FTUE_BOWLER_SPIN,
		FTUE_BATSMAN_POWER,
		FTUE_BATSMAN_SKILL,
		FTUE_BATSMAN_ELEVATION,
		FTUE_BATSMAN_TIMING,
		FTUE_BUY_AMATURE_PACK,
		PURCHASE_COMMON_FLOW_PAGE,
		VERSUS_SCREEN,
		TEAM_STRENGTH_ON_ENTRY,

		REMOVE_ADS,
		SUPERSTAR_OF_THE_DAY,
		DAILY_BONUS_GRID,
		SALES_POPUP,
		WDS_ENTRY_STATE,
		WDS_TEAM_SELECT_NEW,
		WORLD_DOMINATION_SERIES_TEAM_SELECT,
		WDS_RESULT_SCREEN_NEW,
		FTUE_BOWLING,
		FTUE_BATTING,
		HOW_TO_PLAY,
		FTUE_TEAMMANAGEMENT,
		ONLY_BATTING_TOURNAMENT_MAP_PAGE
	}

    /// <summary>
    /// Reads the singleton on each access instead of caching it, so DownloadingComplete checks it
    /// for null before use.
    /// </summary>
    public CGameFSM GameFSM
    {
        get { return CGameFSM.Instance; }
    }

	/// <summary>
	/// Key under which Awake registers this page; only one page per id can be registered at a time.
	/// </summary>
	[HideInInspector]
	public EUIPageId m_PageId;

    public delegate void OnDownloadCompleteCallBack(CUIPage page);

    /// <summary>
    /// Optional listener that DownloadingComplete calls with this page before it notifies the state
    /// machine.
    /// </summary>
    public OnDownloadCompleteCallBack callBack; 

	/// <summary>
	/// Filled from the transform in Awake; ShowPage moves the page back here after HidePage has
	/// parked it.
	/// </summary>
	public Vector3 DefaultLocalPosition;
	
	private bool m_OnceInstantiated = false;

	#region methods
	protected override void OnStart ()
	{
		base.OnStart ();

	}
	
	protected override void OnStop ()
	{
		
		base.OnStop ();
	}

	public virtual void Initialize()
	{

	}
	
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
	}

	protected override void OnFixGameUpdate (float a_fDeltaTime)
	{
		base.OnFixGameUpdate (a_fDeltaTime);
	}
	
	#region IG ops
	public virtual void AddPage(EUIPageId a_pageId)
	{
		
	}
	
	public virtual void RemovePage(EUIPageId a_pageId)
	{
		
	}
	#endregion
	
	/// <summary>
	/// Calls from the scene script when the Object is loading is complete
	/// </summary>
	public virtual void DownloadingComplete()
	{
        // The callback runs first, then the state machine; each step is skipped when its target is
        // null.
        if (callBack != null)
        {
            callBack(this);
        }

        if (GameFSM != null)
        {
            GameFSM.OnUIPageLoaded(this);
        }
	}
	
	#endregion

    //integration with ui manager
    private void Awake()
    {
		// Captured before Initialize runs, so it holds the position the page had when it woke.
		DefaultLocalPosition = gameObject.transform.localPosition;
        Initialize();

		// Without a manager instance the page is initialised but never registered.
		if(CUIManager.Instance != null)
		{
			// The first page to wake with an id keeps it; any later page with that id is only
			// logged.
			if(!CUIManager.Instance.AvailableUIPageDictionary.ContainsKey(m_PageId))
			{
            	CUIManager.Instance.AvailableUIPageDictionary.Add(m_PageId, this);
			}
			else
			{
				DebugUtils.Log("page already added in AvailableUIPageDictionary = " + m_PageId);
			}
		}
    }

    private void OnDestroy()
    {
		CUIPage l_RegisteredPage;
		// Goes ahead only when the id is unregistered or registered to this page; if another page
		// owns the id, all three dictionaries keep their entries.
		if(CUIManager.Instance != null && (!CUIManager.Instance.AvailableUIPageDictionary.TryGetValue(m_PageId, out l_RegisteredPage) || l_RegisteredPage == this))
		{
			// Removing a missing key is a no-op, so this holds for pages that were never active or
			// fallbacks. A second page of an id, skipped in Awake, leaves the registered page's entries.
			CUIManager.Instance.AvailableUIPageDictionary.Remove(m_PageId);
			CUIManager.Instance.ActiveUIPageDictionary.Remove(m_PageId);
			CUIManager.Instance.FallBackPageDictionary.Remove(m_PageId);
		}
    }
    
    #region Show and Hide Logic
	
	/// <summary>
	/// HidePage and ShowPage toggle these widgets and panels, skipping null entries.
	/// </summary>
	public List<UIRect> m_ListOfUIRect;
	public List<UIPanel> m_ListOfUIPanel;
	

	public void HidePage()
    {
		// HideDepth lives on the manager and drops by 5000 on every hide, so each hidden page
		// lands at its own offset: from 0, two hides give -5000 and then -10000 on all three axes.
		CUIManager.Instance.HideDepth -= 5000;
		gameObject.transform.localPosition = new Vector3(CUIManager.Instance.HideDepth, CUIManager.Instance.HideDepth, CUIManager.Instance.HideDepth);//very important, we should hide all the pages away when the pagefind is over
		foreach (UIRect r in m_ListOfUIRect)
		{
			if (r != null)
			{
				r.ShouldUpdate = false;
				r.enabled = false;
			}
		}
		
		foreach (UIPanel p in m_ListOfUIPanel)
		{
			if (p != null)
			{
				p.ShouldUpdate = false;
				// Panels are refreshed once after updating is switched off; ShowPage switches
				// updating back on but does not refresh them.
				p.Refresh();
			}
		}
    }

    public void ShowPage()
    {
		gameObject.transform.localPosition = DefaultLocalPosition;
		
		foreach (UIRect r in m_ListOfUIRect)
		{
			if (r != null)
			{
				r.ShouldUpdate = true;
				r.enabled = true;
			}
		}
		
		foreach (UIPanel p in m_ListOfUIPanel)
		{
			if (p != null)
			{
				p.ShouldUpdate = true;
			}
		}
    }
    #endregion
    

    //integration with ui manager ends here

    #region integration with ui load manager

	internal void InstantiatePage() 
	{
		// A page is built once, the first time it is added.
		if(m_OnceInstantiated == false)
		{
			Instantiations();
			// Set only after Instantiations returns, so if it throws the flag stays false and a
			// later call tries again.
			m_OnceInstantiated = true;
		}
	}

	/// <summary>
	/// Callers that invoke this hook directly, such as CUITester, bypass the once-only guard in
	/// InstantiatePage.
	/// </summary>
	public virtual void Instantiations()
	{
	}

    #endregion
}
