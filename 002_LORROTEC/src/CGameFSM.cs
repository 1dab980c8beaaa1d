/*
 * Runs the game's top-level state machine through Unity's lifecycle. Start optionally wipes saved
 * data for debugging, registers four event handlers, sets the tutorial-related static flags and
 * enters the network-loading state. Update routes the Escape/back key to whichever UI page is
 * open, falling back to pausing gameplay or toggling a quit popup. Update, FixedUpdate and
 * LateUpdate then forward per-frame ticks unless PauseGame is set. The remaining methods gate
 * navigation on login and network status: they send the player to the chosen game mode, a login
 * state, or a "not logged in" popup.
 */
using UnityEngine;
public partial class CGameFSM : CFSM
{
    /// <summary>
    /// Unity calls this once before the first Update. The debug wipe comes first, so the
    /// PlayerPrefs read further down already sees the cleared store.
    /// </summary>
    void Start()
    {
        if (CDebugSettings.Instance.forceNewUserLogin)
        {
            // Removes every stored key, including "loginId", so LocalUserLoggedInOrNot returns
            // false afterwards.
            PlayerPrefs.DeleteAll();
            if (CDebugSettings.Instance.clearcahce)
            {
                // CleanCache returns false when the cache could not be deleted; only a successful
                // clean is logged.
                if (Caching.CleanCache()) {
                    DebugUtils.Log("Deleted Asset Bundles");
                }
                
            }
            SerializedSave.DeleteAllFile();
        }

        CGameSettings.setUIAssetPath();//address of UI file data.
        EnableFacebookPlugin = true;
        // Each handler registered here is removed with the same delegate in OnDestroy; a new
        // registration needs a matching DeRegisterEvent there.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.LoginCompleted, LoginCompleted);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.ResetPasswordResponse, ForgotPasswordCallBack);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.FB_LogIn_Completed, OnFacebookLoginCompleted);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.NetworkConnectionGained, OnNetowrkGained);
        // Init runs before the mode is set and before the first TransitionTo below.
        this.Init();
        CurrentGameMode = EGameMode.NetworkLoading;


        // A tutorial status of zero, or of Splash, Batting, Bowling or QuickMatchResult, restarts
        // the tutorial and sets ignorecalls; any other status clears ignorecalls.
        if (CUserProfileRC.Instance.GetFTUEStatus() == 0 || CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Splash ||
           CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Batting ||
           CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Bowling ||
           CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.QuickMatchResult
          ) 
        {
			FTUEManager.SetFTUEStart();
            CGameFSM.ignorecalls = true;
			skipStadiumdownload = true;
        }
        else
        {
            CGameFSM.ignorecalls = false;
            skipStadiumdownload=true;
        }
        // GetInt returns 0 for a missing key, so only a stored value of exactly 1 sets the flag;
        // after the debug wipe above the key is absent.
        if (PlayerPrefs.GetInt("stadium0102") == 1) {
            skipStadiumdownload = true;
        }
        CGameFSM.test1 = true;
        
        // The first state entered is network loading, which matches the NetworkLoading mode set
        // just above.
        TransitionTo(CGameState.StateEvents.NETWORK_LOADING, false);

        this.ProCricketInitialize();
        p_SoundManagerInstance.PlayBackgroundMusic();
        // Pending local notifications are cancelled only when the notification manager instance
        // exists.
        if (CLocalNotificationManager.p_GetInstance != null)
        {
            CLocalNotificationManager.p_GetInstance.CancelAllNotifications();
        }
    }

    /// <summary>
    /// Removes the four handlers added in Start, so the EventManager singleton stops calling into
    /// this object once it is destroyed.
    /// </summary>
    void OnDestroy()
    {
         Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.LoginCompleted, LoginCompleted);
         Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.ResetPasswordResponse, ForgotPasswordCallBack);
         Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.FB_LogIn_Completed, OnFacebookLoginCompleted);
         Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.NetworkConnectionGained, OnNetowrkGained);
        
    }    
    // Update is called once per frame
    void Update()
    {
        // PC-only handling. Escape or the joystick escape key acts only after the tutorial is
        // Complete. In gameplay or nets it pauses; elsewhere it toggles the quit popup.
        if ((CDebugSettings.Instance != null) && (CDebugSettings.Instance.RunningForPCBuild))
        {
            if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(CGameSettings.JoyEscape)))
            {
                if (FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
                {
                    if (CurrentState.m_stateEvent == CGameState.StateEvents.GAMEPLAY_STATE || CurrentState.m_stateEvent == CGameState.StateEvents.NETS_GAMEPLEY_STATE)
                    {
                        // Both alternatives require isBowlerbowlling to be false, so the pause
                        // happens only in BattingControlState or BowlingControlState while no
                        // delivery is in progress.
                        if ((CGameModuleHandler.Instance.InGameModuleHandler.m_InGameFSM.m_currentInGameState.m_stateEvent == CInGameState.StateEvents.BattingControlState && !isBowlerbowlling)
                         || (CGameModuleHandler.Instance.InGameModuleHandler.m_InGameFSM.m_currentInGameState.m_stateEvent == CInGameState.StateEvents.BowlingControlState
                         && !isBowlerbowlling))
                        {
                            OnPauseButtonClicked();
                            Debug.Log("---------OnPauseButtonClicked-------" + isBowlerbowlling);
                        }
                    }
                    else
                    {
                        if (!m_ShowQuitGamePopUp)
                        {
                            // The first press saves the current time scale (for example 1.0) and
                            // freezes time at 0 before opening the quit popup. A second press,
                            // with m_ShowQuitGamePopUp already set, takes the popup's cancel path
                            // instead.
                            PauseGame = true;
                            m_TimeScaleOnQuitToMatchPopupPause = Time.timeScale;
                            Time.timeScale = 0.0f;
                            m_ShowQuitGamePopUp = true;
                            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_GAME_QUIT_POPUP, OnShowQuitGamePopup);
                        }
                        else
                        {
                            OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId.Popup1);
                        }
                    }
                }
            }
        }

        //New code added for back button functionality on click of back button on devices
        if (Input.GetKeyDown(KeyCode.Escape) )
        {
            // Back presses are ignored during a scene switch. The branches below are tested in
            // order and the first match wins, so each press triggers exactly one action. Overlay
            // popups must be checked before the page that hosts them.
            if (!MBSingleton<CSceneLoadingHandler>.Instance.IsSceneSwitching)
            {
                
                // The player-detail popup is checked before the TEAM_MANAGEMENT_PAGE branch
                // further down, so back closes the popup rather than leaving the page.
                if (CurrentState.m_stateEvent == CGameState.StateEvents.TEAMMANAGEMENT_STATE && CTeamManagementNewPage.Instance != null
                    && CTeamManagementNewPage.Instance.m_PlayerDetailPopup != null && CTeamManagementNewPage.Instance.m_PlayerDetailPopup.gameObject.activeInHierarchy)
                {
                    CTeamManagementNewPage.Instance.OnCloseButtonClicked();
                }
                else if (CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE && CStorePage_new.Instance != null && CStorePage_new.Instance.m_PlayerDetailPopup!=null && CStorePage_new.Instance.m_PlayerDetailPopup.gameObject.activeInHierarchy)
                {
                    CStorePage_new.Instance.OnCloseButtonClicked();
                }


                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY))
                {
                    // Each page branch fetches the active page by its enum id and casts it to its
                    // concrete type. The id and the cast type must match, or the cast throws.
                    CSuperStarOfTheDay m_SuperStarOfTheDay = (CSuperStarOfTheDay)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY);
                    m_SuperStarOfTheDay.OnCloseButtonClicked();
               }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.HOW_TO_PLAY))
                {
                    cFtueHowToPlay m_HowTOPlay = (cFtueHowToPlay)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.HOW_TO_PLAY);
                    m_HowTOPlay.onClickButtonSkip_Back();
                }

                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.FTUE_BATTING))
                {
                    cBattingFtue m_CBattingFtue = (cBattingFtue)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BATTING);
                    m_CBattingFtue.onClickButtonSkip_Back();
                }

                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.FTUE_BOWLING))
                {
                    cBowlingFtue m_CBowlingFtue = (cBowlingFtue)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_BOWLING);
                    m_CBowlingFtue.onClickButtonSkip_Back();
                }

                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.FTUE_TEAMMANAGEMENT))
                {
                    cManagementFtue m_CManagementFtue = (cManagementFtue)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.FTUE_TEAMMANAGEMENT);
                    m_CManagementFtue.onClickButtonSkip_Back();
                }

                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.TEAM_MANAGEMENT_PAGE))
                {
                    CTeamManagementNewPage m_TeamManagementPage = (CTeamManagementNewPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.TEAM_MANAGEMENT_PAGE);
                    m_TeamManagementPage.OnManageTeamBack();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE))
                {
                    CWorldTourProgressionMainMapPage m_WorldTourProgressionMainMapPage = (CWorldTourProgressionMainMapPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE);
                    m_WorldTourProgressionMainMapPage.OnBackButtonPressed();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_SELECT_PAGE))
                {
                    CWorldTourProgressionTrophySelectPage m_WorldTourProgressionTrophySelectPage = (CWorldTourProgressionTrophySelectPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_SELECT_PAGE);
                    m_WorldTourProgressionTrophySelectPage.OnBackButtonPressed();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_FIXTURES_PAGE))
                {
                    CWorldTourProgressionTrophyFixturesPage m_WorldTourProgressionTrophyFixturesPage = (CWorldTourProgressionTrophyFixturesPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_FIXTURES_PAGE);
                    m_WorldTourProgressionTrophyFixturesPage.OnBackButtonPressed();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE))
                {
                    CWorldTourProgressionTeamSelectPage m_WorldTourProgressionTeamSelectPage = (CWorldTourProgressionTeamSelectPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE);
                    m_WorldTourProgressionTeamSelectPage.OnBackButtonPressed();

                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.PAUSE_PAGE))
                {
                    CPauseMenuPage m_PauseMenuPage = (CPauseMenuPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PAUSE_PAGE);
                    // While the quit-match popup is visible, back calls OnQuitToMenuButtonClicked;
                    // otherwise back resumes the match.
                    if (m_PauseMenuPage.m_QuitMatchPopUp.activeSelf)
                    {
                        m_PauseMenuPage.OnQuitToMenuButtonClicked();
                    }
                    else
                    {
                        m_PauseMenuPage.OnResumeButtonClicked();
                    }
               }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.QUICK_MATCH_PAGE))
                {
                    CQuickMatchMainMenuPage m_QuickMatchMainMenuPage = (CQuickMatchMainMenuPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.QUICK_MATCH_PAGE);
                    m_QuickMatchMainMenuPage.BackButtonPressed();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.WHATS_YOUR_FAV_TEAM_PAGE))
                {
                    CWhatsYourFavTeamPage m_WhatsYourFavTeamPage = (CWhatsYourFavTeamPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WHATS_YOUR_FAV_TEAM_PAGE);
                    m_WhatsYourFavTeamPage.OnBackButtonClicked();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.OPPONENT_SELECTION_AND_LOCATION_PAGE))
                {
                    COpponetSelectionAndLocationPage m_MultiAndOppPlayerSelectionPage = (COpponetSelectionAndLocationPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.OPPONENT_SELECTION_AND_LOCATION_PAGE);
                    m_MultiAndOppPlayerSelectionPage.OnBackButtonClicked();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.PRACTICE_NETS_SETTINGS_PAGE))
                {
                    CPracticeNetSelectionPage m_PracticeNetSelectionPage = (CPracticeNetSelectionPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PRACTICE_NETS_SETTINGS_PAGE);
                    m_PracticeNetSelectionPage.BackButtonPressed();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.WORLD_CUP_TEAM_SELECT_PAGE))
                {
                    CWorldCupTeamSelectPage m_WorldCupTeamSelectPage = (CWorldCupTeamSelectPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_CUP_TEAM_SELECT_PAGE);
                    m_WorldCupTeamSelectPage.OnBackButtonClicked();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.WORLD_CUP_FIXTURE_SELECT_PAGE))
                {
                    CWorldCupFixtureSelectPage m_WorldCupFixtureSelectPAge = (CWorldCupFixtureSelectPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_CUP_FIXTURE_SELECT_PAGE);
                    m_WorldCupFixtureSelectPAge.OnMainMenuClicked();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.STORE_PAGE))
                {
                    CStorePage_new m_CStorePage = (CStorePage_new)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.STORE_PAGE);
                    // Store popups are closed one per press in this order: buy confirmation,
                    // purchase success, error, player detail. Only when none is open does back
                    // leave the store. For example, with the buy confirmation and error popups
                    // both open, the first press hides the confirmation and the second hides the
                    // error.
                    if (m_CStorePage.IsBuyConfirmationPopupActive()){
                        m_CStorePage.SetBuyConfirmationPopupActive(false);
                    }else if (m_CStorePage.IsPurchaseSuccessPopupActive()) {
                        m_CStorePage.SetPurchaseSuccessPopupActive(false);
                    }else if (m_CStorePage.IsErrorPopupActive()) {
                        m_CStorePage.SetErrorPopupActive(false);
                    }else if (m_CStorePage.IsPlayerDetailPopupActive()) {
                        m_CStorePage.SetPlayerDetailPopupActive(false);
                    }else {
                        m_CStorePage.StoreBackButtonClicked();
                    }
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.DataSync))
                {
                    CDataSyncPopupPage m_DataSyncPopupPage = (CDataSyncPopupPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.DataSync);
                    m_DataSyncPopupPage.OnCloseButtonClicked();
                }
                else if(CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.MAILBOX_PAGE))
                {
                    CMailPage m_mailbox = (CMailPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.MAILBOX_PAGE);
                    m_mailbox.OnCloseButtonClicked();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.LEADER_BOARD_PAGE))
                {
                    CLeaderBoardPage m_LeaderBoardPage = (CLeaderBoardPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.LEADER_BOARD_PAGE);
                    m_LeaderBoardPage.OnBackButtonPressed();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.ACHIEVEMENTS_PAGE))
                {
                    CAchievementsPage m_AchievementsPage = (CAchievementsPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.ACHIEVEMENTS_PAGE);
                    m_AchievementsPage.OnBackButtonClicked();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.SETTINGS_PAGE))
                {
                    CSettingsPage m_SettingsPage = (CSettingsPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.SETTINGS_PAGE);
                    m_SettingsPage.OnBackButtonPressed();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.CREDITS_INFO_PAGE))
                {
                    CCreditsAndInfoPage m_CreditsAndInfoPage = (CCreditsAndInfoPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.CREDITS_INFO_PAGE);
                    m_CreditsAndInfoPage.OnBackButtonPressed();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS))
                {
                CGuestUserLoginDetails m_GuestUserLoginDetails = (CGuestUserLoginDetails)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS);
                m_GuestUserLoginDetails.OnOkCrossClicked();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.PROFILE_LATEST_NEW_WIREFRAME))
                {
                    CProfilePage m_ProfilePage = (CProfilePage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PROFILE_LATEST_NEW_WIREFRAME);
                    // The trophies popup is closed first; back leaves the profile page only when
                    // that popup is hidden.
                    if (m_ProfilePage.m_PlayersTrophiesPopup.activeSelf)
                    {
                        m_ProfilePage.OnCloseViewTrophiesClicked();
                    }
                    else
                    {
                        m_ProfilePage.OnBackButtonPressed();
                    }
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.RESULT_PAGE))
                {
                    CNewWinLose m_CNewWinLose = (CNewWinLose)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.RESULT_PAGE);
                    m_CNewWinLose.ResultClickSkipCallback();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.SCORE_CARD_PAGE))
                {
                    CScorePage m_ScorePage = (CScorePage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.SCORE_CARD_PAGE);
                    // If the in-game FSM's previous state was PauseState, back returns via
                    // OnBackButtonClicked; otherwise it skips the score card.
                    if (CInGameFSM.InGameFSM.m_previousInGameState.m_stateEvent == CInGameState.StateEvents.PauseState)
                    {
                        m_ScorePage.OnBackButtonClicked();
                    } else {
                        m_ScorePage.OnClickSkip();
                    }
                    
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.WDS_ENTRY_STATE))
                {
                    ((CWDSEntryPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WDS_ENTRY_STATE)).OnBackButtonClicked();
                }
                else if (CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.DAILY_OBJECTIVE_PAGE))
                {
                    // The daily objective page delegates its back handling to
                    // DailyObjectiveBackKeyPressed.
                    DailyObjectiveBackKeyPressed();
                }
                else if (CurrentState.m_stateEvent == CGameState.StateEvents.GAMEPLAY_STATE)
                {
                    
                    // No page matched while in gameplay: back pauses only when no delivery is in
                    // progress, and the log line runs either way.
                    if (!isBowlerbowlling)
                    {
                        OnPauseButtonClicked();
                    }
                    Debug.Log("-------BACK BUTTON ---------");
                }
                else
                {
                    // Outside gameplay, back toggles the quit popup the same way as the PC branch.
                    // In STORE_STATE the popup is never opened, and the cancel path runs instead.
                    if (!m_ShowQuitGamePopUp && CurrentState.m_stateEvent != CGameState.StateEvents.STORE_STATE)
                    {
                        PauseGame = true;
                        m_TimeScaleOnQuitToMatchPopupPause = Time.timeScale;
                        Time.timeScale = 0.0f;
                        m_ShowQuitGamePopUp = true;
                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_GAME_QUIT_POPUP, OnShowQuitGamePopup);
                    }
                    else
                    {
                        OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId.Popup1);
                    }
                    // In Store mode, an open in-app popup is also confirmed with OkClicked on the
                    // same press.
                    if (CurrentGameMode == EGameMode.Store && CInAppPopUpScript.Instance != null)
                        CInAppPopUpScript.Instance.OkClicked();
                }
            }
        }

        // Unity keeps calling Update even when Time.timeScale is 0, so this flag is what stops
        // game ticks while paused. The input handling above still runs so the player can unpause.
        if (PauseGame) return;

        // The ticks run in a fixed order: the state machine first, then the module handler, then
        // the game manager. The null checks allow either of the last two to be absent.
        GameUpdate(Time.deltaTime);
        if (ModuleHandler != null)
            ModuleHandler.GameUpdate(Time.deltaTime);
        if (GameManager != null)
            GameManager.GameUpdate(Time.deltaTime);
    }

    /// <summary>
    /// Debug overlay, drawn only when IsGUIActive is set. Labels sit at x=10 and y=10, 30, 50, 70
    /// and 90, 20 pixels apart. The first shows an aspect ratio computed from the screen size when
    /// someOtherResolution is set, and the configured resolution otherwise.
    /// </summary>
    void OnGUI()
    {
        if (CDebugSettings.Instance.IsGUIActive)
        {
            if (CGameSettings.someOtherResolution)
            {
                GUI.Label(new Rect(10, 10, 150, 100), "res: " + CGameSettings.GetAspectRatio(Screen.width, Screen.height));
            }
            else
            {

                GUI.Label(new Rect(10, 10, 150, 100), "res: " + CGameSettings.CurrentResolution);
            }
            GUI.Label(new Rect(10, 30, 150, 100), "MyteamStrength: " + CTeamStrengthManager.teamStrengthManager.getMyteamStrength());
            GUI.Label(new Rect(10, 50, 150, 100), "OppTeamStrength: " + CTeamStrengthManager.teamStrengthManager.getOppTeamStrength());
           
            GUI.Label(new Rect(10, 70, 150, 100), "skipcalls: " + CGameFSM.ignorecalls);
            GUI.Label(new Rect(10, 90, 150, 100), "skipstadium: " + CGameFSM.skipStadiumdownload);
        }
    }

    /// <summary>
    /// Physics-rate tick using fixedDeltaTime, skipped while paused. Only the module handler and
    /// game manager receive it; the state machine itself gets no fixed tick here.
    /// </summary>
    void FixedUpdate()
    {
        if (PauseGame) return;

        if (ModuleHandler != null)
            ModuleHandler.FixGameUpdate(Time.fixedDeltaTime);
        if (GameManager != null)
            GameManager.FixGameUpdate(Time.fixedDeltaTime);
    }

    /// <summary>
    /// Mirrors Update's order for late ticks. CGameTimer is updated last, after every late tick,
    /// and is not updated while PauseGame is set.
    /// </summary>
    void LateUpdate()
    {
        if (PauseGame) return;

        LateGameUpdate(Time.deltaTime);
        if (ModuleHandler != null)
            ModuleHandler.LateGameUpdate(Time.deltaTime);
        if (GameManager != null)
            GameManager.LateGameUpdate(Time.deltaTime);

        MBSingleton<CGameTimer>.Instance.Update();
    }

    /// <summary>
    /// A null state, or a null list, is silently ignored instead of throwing.
    /// </summary>
    public static void AddState(CGameState a_state)
    {
        if (ListOfGameState != null && a_state != null)
            ListOfGameState.Add(a_state);
    }

    /// <summary>
    /// Lazily fetched from CGameManager on first read and cached. Assigning null makes the next
    /// read fetch it again.
    /// </summary>
    public CAssetDownloadManager AssetDownloadManager
    {
        get
        {
            if (m_AssetDownloadManager == null)
                m_AssetDownloadManager = CGameManager.GetInstance<CAssetDownloadManager>();
            return m_AssetDownloadManager;
        }
        set
        {
            m_AssetDownloadManager = value;
        }
    }

    /// <summary>
    /// Same lazy caching as AssetDownloadManager, using the CUIManager singleton.
    /// </summary>
    public CUIManager GameUIManager
    {
        get
        {
            if (m_GameUIManager == null)
                m_GameUIManager = CObjectBehaviourSingleton<CUIManager>.Instance;
            return m_GameUIManager;
        }
        set
        {
            m_GameUIManager = value;
        }
    }

    /// <summary>
    /// Adjusts the loaded page's text for the current platform; null pages are ignored.
    /// </summary>
    public void OnUIPageLoaded(CUIPage a_UIPage)
    {
        if (a_UIPage != null)
        {
            ChangeUITextBasedOnPlatform(a_UIPage.gameObject);
        }
    }

    /// <summary>
    /// Purely local check: true only when PlayerPrefs holds a non-empty "loginId". A missing key
    /// yields the empty default and so false. No server is contacted.
    /// </summary>
    public bool LocalUserLoggedInOrNot()
    {
        bool isuserloginned = false;
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("loginId", string.Empty)))
        {
            isuserloginned = true;
        }
        return isuserloginned;
    }

    public void CheckIfLoggedInOrNot(bool a_ChaeckForLoggin)
    {
        // If the tutorial's result-page Store or Manage highlight step is complete, the game goes
        // straight to the current mode with no login or network check.
        if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultStoreButtonHighlight, CFTUEManager.eFTUEStateStatus.Complete) ||
            FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultManageButtonHighlight, CFTUEManager.eFTUEStateStatus.Complete))
        {
            TakeGameToCurrentGameMode();
            return;
        }


        // Logged in and online: go to the mode. Otherwise WorldCup, WorldTour and Store may still
        // proceed offline when local user data exists. Every other case, for example ManageTeam
        // while offline, goes to LOGIN_STATE.
        if (Singleton<UserManager>.Instance.IsLoggedin && Singleton<NetworkManager>.Instance.IsOnline)
        {
            TakeGameToCurrentGameMode();
        }
        else
        {
            //GameModesCheck
            if (CurrentGameMode == EGameMode.WorldCup || CurrentGameMode == EGameMode.WorldTour || CurrentGameMode == EGameMode.Store)
            {
                //DataCheck
                if (Singleton<StorageManager>.Instance.UserDataExists())
                {
                    TakeGameToCurrentGameMode();
                    return;
                }
            }
            TransitionTo(CGameState.StateEvents.LOGIN_STATE, false);
        }
    }
	
	/// <summary>
	/// Unlike the overload above, this checks login status only, not connectivity, and a failed
	/// check leads to the cross-promotion login state.
	/// </summary>
	public void CheckIfLoggedInOrNot()
	{
		if (Singleton<UserManager>.Instance.IsLoggedin)
		{
            TakeGameToCurrentGameMode();
        }
        else
        {
            TransitionTo(CGameState.StateEvents.CROSS_PROMOTION_LOGIN_STATE, false);
        }
	}
	
	public bool IsOnline()
	{
		return Singleton<NetworkManager>.Instance.IsOnline;
	}
	
	public bool IsNotOnline()
	{
        return !Singleton<NetworkManager>.Instance.IsOnline;
	}
	
	public bool IsOnlineIfNotShowMessage()
	{
        // Both conditions are required: being online but logged off still fails. On failure the
        // connectivity/logged-off popup is shown with a null argument and false is returned.
        bool IsOnline = Singleton<NetworkManager>.Instance.IsOnline && Singleton<UserManager>.Instance.IsLoggedin;
		if(!IsOnline)
		{
			SetPopupForLossOfInternetConnectivityOrLoggedOff(null);
		}
		return IsOnline;
	}

    public void MainMenuCallBack()
    {

        // While the tutorial's multiple-mode highlight step is executing, this click only advances
        // the tutorial (removal event, then show event). It returns before any sound or
        // navigation.
        if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MultipleModeHighlight, CFTUEManager.eFTUEStateStatus.Executing))
        {
            FTUEManager.EventRaiseForRemoval();
            FTUEManager.EventRaiseForShow();
            return;
        }
        
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
        p_SoundManagerInstance.PlayBackgroundMusic();
        // Routes by CurrentGameMode. CareerMode does nothing, and an unknown mode is only logged.
        switch (CurrentGameMode)
        {
            case EGameMode.CareerMode:
                break;
            case EGameMode.Multiplayer:
                TransitionTo(CGameState.StateEvents.MULTI_PLAYER_MAIN_MENU_STATE);
                break;
            case EGameMode.QuickMatch:
                TransitionTo(CGameState.StateEvents.QUICKMATCH_MAIN_MENU_STATE);
                break;
            case EGameMode.CardDeckManagement:
                // The card-deck sub-state is stored before entering STORE_STATE, so it is already
                // set when the store state is entered.
                m_stateEventCardDeckManagement = CGameState.StateEvents.CardDeckManagementMenu;
                TransitionTo(CGameState.StateEvents.STORE_STATE);
                break;
            case EGameMode.Test:
                TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
                break;
            case EGameMode.DailyObjective:
                TransitionTo(CGameState.StateEvents.DAILY_OBJECTIVE_STATE);
                break;
            case EGameMode.WorldTour:
                // The world tour data is selected and updated before the login-gated check, so the
                // mode is entered with current tour data.
                CurrentTourData = WorldTourData;
                //WorldTour Data Update
                UpdateWorldTourData();
                CheckIfLoggedInOrNot(true);
                break;
            case EGameMode.Store:
            // Store and ManageTeam share the same login-gated path.
            case EGameMode.ManageTeam:
                CheckIfLoggedInOrNot(true);
                break;
            case EGameMode.WorldCup:
                // Selects the world cup data before the login-gated check.
                CurrentTourData = WorldCupData;
                CheckIfLoggedInOrNot(true);
                break;
            default:
                DebugUtils.Log("******* OPPS Invalid mode " + CurrentGameMode.ToString());
                break;
        }
    }

    public void OpenProfilePageClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);

        // Leaving the world tour results screen records three values in CGameSettings: that the
        // player came from the result page, that the profile is being opened from it, and the
        // current mode. These are set whether or not the user is logged in.
        if(CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE)
        {
            CGameSettings.ComingFromResultPage = true;
            CGameSettings.ComingToResultPageFromProfilePage = true;
            CGameSettings.GameModeBeforeGoingToProfilePageFromResultPage = CurrentGameMode;
        }

        if (Singleton<UserManager>.Instance.IsLoggedin) // user is logged in
        {
            // The transition and its sound are skipped when already in PROFILE_STATE.
            if (CurrentState.m_stateEvent != CGameState.StateEvents.PROFILE_STATE)
            {
                TransitionTo(CGameState.StateEvents.PROFILE_STATE);
                PlayScreenTransitionSound();
            }
        }
        else// user not logged in 
        {
            // Not logged in: a generic popup is shown instead of navigating.
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowUserNotLoggedInPopup);
        }
    }

    /// <summary>
    /// Unlike the profile and leaderboard, achievements open without a login check. The click sound
    /// plays, then the transition sound, then the state change.
    /// </summary>
    public void OnAchievementsClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.ACHIEVEMENTS_STATE);
    }

    public void OnLeaderBoardClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);

        // Check whether User is Logged in
        if (Singleton<UserManager>.Instance.IsLoggedin) // user is logged in
        {
            PlayScreenTransitionSound();
            TransitionTo(CGameState.StateEvents.LEADERBOARD_STATE);
        }
        else // User is not logged in
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowUserNotLoggedInPopup);
        }
    }
}
