using UnityEngine;
using System.Collections.Generic;

public partial class CGameFSM : CFSM
{    
    public void OnMailBoxClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        if (Singleton<UserManager>.Instance.IsLoggedin)
        {
            PlayScreenTransitionSound();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.MAILBOX_PAGE);
        }
        else
        {
            //ENG-75009 - just show pop up if user is not logged in
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,ShowUserNotLoggedInPopup);
        }
    }

    private void ShowUserNotLoggedInPopup(CUIPage aPage)
    {
        CGenericPopupPage popupPage = aPage as CGenericPopupPage;
        
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            // Online, the user can only acknowledge the popup. Offline, Retry and Cancel replace
            // OK.
            popupPage.ShowPopUp("Please Login to continue", CGenericPopupPage.eMessageType.Error, 
                "Not Logged In!", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
          
            popupPage.m_OkButton.SetActive(true);
            popupPage.m_RetryButton.SetActive(false);
            popupPage.m_CancleButton.SetActive(false);
        }
        else
        {
            DebugUtils.Log("Internet Connectivity Lost Popup called", 3, DebugCategory.ALL);
            //ENG-76665- render the complete message
            popupPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, 
                "Internet Connectivity Lost", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
            popupPage.m_OkButton.SetActive(false);
            popupPage.m_RetryButton.SetActive(true);
            popupPage.m_CancleButton.SetActive(true);
        }

        HideHintText();
    }

    //Team MGMT.
    public void TeamSelectionCallBack()
    {
        TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
    }

    public void TeamSelectionBackCallBack()
    {
        // This returns to whichever state was active before, not to a fixed screen.
        TransitionTo(PreviousState.m_stateEvent);
    }

    public void TeamManagementPlayTournamentClickCallBack()
    {
    }

    //Team MGMT.
    public void TeamManagementBackButtonClickCallBack()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        PlayScreenTransitionSound();
        //ENG-65938: Team management cross call page not showing properly.
        /*If user comes to manage team from result page then again it will go to the result page
         * Store page is not removed from UI manager so we just need to show the result page again. No need of invoking state getting complexity.
         * Other scenarios track is not configured so going to main menu page.
        */        
         
        //Call to show Fillerpage - so that 1 frame of other page is not showing 
        // for eg. in case result page this happens
        if (CGameSettings.ComingFromResultPage)
        {
            // The flag is set before ResultState is entered, and ComingFromResultPage is cleared
            // afterwards so the next back press goes to the main menu.
            CGameSettings.ComingToResultPageFromStoreOrManageTeam = true;
            //Call to show Fillerpage - so that 1 frame of other page is not showing 
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BG_Filler);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.TEAM_MANAGEMENT_PAGE);
            InGameChangeStateTo(CInGameState.StateEvents.ResultState);
            CGameSettings.ComingFromResultPage = false;
        }
        else
        {
            ChangeStateToMainMenu();
        }

    }

    //Common games.
    public void ChangeStateToMainMenu()
    {
        TransitionTo(CGameState.StateEvents.MAINMENU_STATE);
    }

    //Fixture
    public void TournamentSelectionCallback()
    {
        TransitionTo(CGameState.StateEvents.FIXTURE_STATE);
    }

    public void TournamentSelectionBackButtonClickCallBack()
    {
        SoundManager.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
    }

    public void TournamentFixtureOnClickPlayCallback()
    {
        TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
    }
    //Toss

    public void TossClickCallback()
    {}

    public void TossPlayerSelectedBattingCallback()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);

        // In OnlyBatting the toss page is also told the user bats, besides the shared setting
        // below.
        if (CurrentGameMode == EGameMode.OnlyBatting)
        {
            CTossPage.instance.m_isUserBatting = true;
        }

        PlayScreenTransitionSound();
        
        CGameSettings.IsPlayerBatting = true;
        CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.FirstInning;

        //07/28/2012 Release on Google Play ENG-59308 - Fielding AI not working fine if bowling happens first then batting.
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_OpponentMatchData);
        ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_UserMatchData);

        TransitionTo(CGameState.StateEvents.FIRST_INNING_ENTRY_STATE);

        // Only the batting toss path sets the camera flag, and it does so after the transition to
        // the first innings has started.
        SetIsInGameCameraSwitched();
    }

    public void SetIsInGameCameraSwitched()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            // With no stored value the default 1 applies, so the camera switch is on until another
            // value is saved. When bowling, it is always on.
            if (PlayerPrefs.GetInt("PlayerHasSwitchedInGameCamera", 1) == 1)
                CCameraSetting.m_SwitchInGameCamera = true;
            else
                CCameraSetting.m_SwitchInGameCamera = false;
        }
        else
        {
            CCameraSetting.m_SwitchInGameCamera = true;
        }      
    }



    public void TossPlayerSelectedBowlingCallback()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        
        PlayScreenTransitionSound();
        
        CGameSettings.IsPlayerBatting = false;
        CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.FirstInning;
        //07/28/2012 Release on Google Play ENG-59308 - Fielding AI not working fine if bowling happens first then batting.
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_UserMatchData);
        ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_OpponentMatchData);
        TransitionTo(CGameState.StateEvents.FIRST_INNING_ENTRY_STATE);
    }

    //--Multiplayer

    public void MultiplayerBackKeyPressed()
    {
        ChangeStateToMainMenu();
    }

    public void MultiplayerDailyObjectiveButtonPressed()
    {
        TransitionTo(CGameState.StateEvents.DAILY_OBJECTIVE_STATE);
    }
    
    public void MultiplayerQuickMatchButtonPressed()
    {
        GoStraightIntoMatch();
    }

    public void MultiplayerFriendButtonPressed()
    {
        GoStraightIntoMatch();
    }
    //WeatherReport

    /// <summary>
    /// Weathers the report next button clicked.
    /// ScoreCard was being shown in Full Screen Mode because it was being Triggered 
    /// on Exiting the WeatherReport State.
    /// In order to fix this, the transition from this state is now being set from here.
    /// </summary>
    public void WeatherReportNextButtonClicked()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        //Trigger the Transition from WeatherReport State
        TransitionTo(CGameState.StateEvents.TOSS_STATE);
    }

    internal void WeatherReportBackButtonClicked()
    { 
    }

    internal void GetWeatherReport()
    {
    }

    //MAtch Intro
    public void StadiumViewClickSkipCallback()
    {
        CInGameFSM.InGameFSM.TransitionTo(CInGameState.StateEvents.WeatherReportState);
    }

    //Score
    public void ShowCelebrationCutscene()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            // The same index i is used for the fielder list and m_TeamData, so m_TeamData needs at
            // least as many entries as there are fielders.
            for (int i = 0; i < ModuleHandler.FieldingModuleHandler.ListOfFielder.Count; i++)
            {
                // When the user batted, the fielders on the pitch belong to the other side. They
                // are re-skinned with the user's team models and dress for the ceremony.
                CFielder Fielder = ModuleHandler.FieldingModuleHandler.ListOfFielder[i];
                CMatchDataVO lMatchDataVOReference = CMatchScoreManager.GetMatchScoreManagerInstance().m_UserMatchData;
                CIGModelPlayer TeamPlayerDataVO = lMatchDataVOReference.m_TeamData[i].ModelPlayer;

                Fielder.IGPlayer.SetBodyEnums(TeamPlayerDataVO.PlayerModelDetail);
                Fielder.MakeFielderPlayer(lMatchDataVOReference.m_strDressName, Fielder.IGPlayer.m_eBowlingTier, false);
            }
        }

        Instance.PlayCommentary(CGameSoundManager.CommentaryType.tournamentwin);
        ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.CupceremonyState);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.SCORE_CARD_PAGE);
        ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCupCeremonyState);
        // The camera is re-parented before it is switched to the cup ceremony state.
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ReParent();
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraCupCeremonyState);
    }

    public void FielderCupCeremonyCompleted()
    {
        // This is the same teardown order the non-ceremony endings use: skip page, fielders back
        // to alert, avatars destroyed, then AfterMatchOver.
        RemoveSkipPage();
        ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderAlertState);
        ModuleHandler.DestroyAllAvatar();
        AfterMatchOver();
    }

    private void AfterMatchOver()
    {
        /*
         * Changing the Screen/Device OS dimmer setting back to default.
         */
        SetScreenDimmerOFF();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        PlayScreenTransitionSound();
        // OnlyBatting has a single innings, so it never takes the changeover path and always ends
        // the match here.
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning && CurrentGameMode != EGameMode.OnlyBatting)
        {
            CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.SecondInning;
            // The sides swap, then each team is re-sorted for its new role. The batting side is
            // sorted by batting data and the fielding side by bowling data, the same pairing the
            // toss callbacks use.
            CGameSettings.IsPlayerBatting = !CGameSettings.IsPlayerBatting;

            //07/28/2012 Release on Google Play ENG-59308 - Fielding AI not working fine if bowling happens first then batting.
            if (CGameSettings.IsPlayerBatting)
            {
                CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_OpponentMatchData);
                ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_UserMatchData);
            }
            else
            {
                CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_UserMatchData);
                ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_OpponentMatchData);
            }

            // The innings-complete interstitial is requested here only once while IsAsLoadOnce
            // stays true. It is shown on every changeover.
            if (!IsAsLoadOnce)
            {
                IsAsLoadOnce = true;
                Debug.Log("Unity : AfterMatchOver : YOUR_ADMOFI_INNINGS_COMPLETE_ID");
                CAdsManager.m_Instance.LoadInningsCompleteInterstatial();
            }
            
            CAdsManager.m_Instance.ShowInningsCompleteInterstatial();
          
            //Clearing State
            ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.None);
			
            TransitionTo(CGameState.StateEvents.SECOND_INNING_ENTRY_STATE);

            // The next interstitial is requested only after the transition has been started.
            CAdsManager.m_Instance.LoadInningsCompleteInterstatial();

        }
        else if (CurrentGameMode == EGameMode.WorldTour)
        {
            DebugUtils.Log("<color=green>********</color>" + CurrentGameMode + " : " + CGameSettings.ECurrentInning, 0, DebugCategory.ALL);
            // The World Tour and World Cup endings only clear state and unload to the menu. Unlike
            // the last branch, they do not call OnQuitToMenuButtonClicked or reset Time.timeScale.
            InGameChangeStateTo(CInGameState.StateEvents.None);
            ModuleHandler.CleanUpAfterMatch();
            MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);
        }
        else if (CurrentGameMode == EGameMode.WorldCup)
        {
            DebugUtils.Log("<color=green>********</color>" + CurrentGameMode + " : " + CGameSettings.ECurrentInning, 0, DebugCategory.ALL);
            InGameChangeStateTo(CInGameState.StateEvents.None);
            ModuleHandler.CleanUpAfterMatch();
            MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);
        }
        else
        {
            OnQuitToMenuButtonClicked();
            // Time.timeScale is global, so it is put back to normal speed before the menu scene
            // loads. Otherwise any scale left by the match would carry over.
            Time.timeScale = 1f;
            ModuleHandler.CleanUpAfterMatch();
            MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);
        }
    }

    /// <summary>
    /// Restarts the match.
    /// </summary>
    public void ReStartMatch(int a_stage, int a_matchid)
    {

        // The match-start event is raised before teardown. The new level is GameScene_00 instead
        // of EmptyScene, so the match loads again rather than going to the menu.
        MBSingleton<CEventsManager>.Instance.MatchStarted(true, a_stage, a_matchid);
        ModuleHandler.DestroyAllAvatar();
        InGameChangeStateTo(CInGameState.StateEvents.None);
        ModuleHandler.CleanUpAfterMatch();
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.GameScene_00);
    }

    public void ScoreClickSkipCallback()
    {
        // The first-innings check comes first, so neither the debug cutscene flag nor a win skips
        // the innings changeover. The debug flag is tested before the World Cup branch, so while
        // it is on no cup reward is granted.
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning && CurrentGameMode != EGameMode.OnlyBatting)
        {
            AfterMatchOver();
        }
        else if (CDebugSettings.Instance.m_bShowWorldCupCutscene)
        {
            ShowCelebrationCutscene();
        }
        else if (CurrentGameMode == EGameMode.WorldCup && m_WorldCupWon)
        {
            // The win counter, the profile save, the 300 gold and a random card all happen in this
            // branch. UpdateCommonCollection afterwards stores the profile after the gold and card
            // are added.
            m_NoOfWorldCupWon = m_NoOfWorldCupWon + 1;

            //Saving and updating db before going to fireRC
            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
            Singleton<CUserInventory>.Instance.UserProfile.AddGold(300);

            //Unlocking unlocked card
            List<CPlayerData> unlockedplayerlist = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.TeamTier, -1, 4, -1, -1);
            // Random.Range with int arguments excludes the upper bound, so r is a valid index
            // whenever the list has entries. With an empty list, r is 0 and the lookup on the next
            // line throws.
            int r = Random.Range(0, unlockedplayerlist.Count);
            Singleton<CUserInventory>.Instance.BuyItem(unlockedplayerlist[r].m_Id);
            Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
            ShowCelebrationCutscene();
        }
        else if (CurrentGameMode == EGameMode.OnlyBatting)
        {
            if (UserOnlyBatsFavTeamsId == 10 && OnlyBattingOpponentTeamLevel == 12 && m_onlybattingmatchwin)
            {
                // Only these two win conditions show the cup ceremony. The favourite's PlayerPrefs key
                // is reset to 0, while its in-memory field keeps its value; the level goes back to 0.
                ShowCelebrationCutscene();
                PlayerPrefs.SetInt("UserOnlyBatsFavTeamsId", 0);
				//ENG-65925: ODI modes never unlocking animations for remaining teams
                SaveOnlyBattingLevel(0);
            }
			//ENG-55611: Can't get Pakistan Unlocked even after achieving revised target which was 330
            else if (OnlyBattingOpponentTeamLevel == 13 && m_onlybattingmatchwin)
            {
                ShowCelebrationCutscene();
                PlayerPrefs.SetInt("UserOnlyBatsFavTeamsId", 0);
                SaveOnlyBattingLevel(0);
            }
            else
            {
                // Without a ceremony the match ends directly, and the win flag is cleared so the
                // next match starts without it. A stage won past the player's level opens the next.
                if (m_onlybattingmatchwin && OnlyBattingOpponentTeamLevel > PlayerPrefs.GetInt("OnlyBattingLevel"))
                {
                    SaveOnlyBattingLevel(OnlyBattingOpponentTeamLevel);
                }
                RemoveSkipPage();
                ModuleHandler.DestroyAllAvatar();
                AfterMatchOver();
                m_onlybattingmatchwin = false;
            }
        }
        else
        {
            RemoveSkipPage();
            ModuleHandler.DestroyAllAvatar();
            AfterMatchOver();
        }
    }
    
    /// <summary>
    /// Keeps the player's Batting Star level (the stages won: stage a_Level + 1 is the furthest open) on
    /// the phone and in his game document, which the profile's save sends to the server.
    /// </summary>
    private void SaveOnlyBattingLevel(int a_Level)
    {
        DebugUtils.Log("CGameFSM : OnlyBattingLevel " + a_Level, (int)DebugLev.DEBUG, DebugCategory.ALL);
        m_OnlyBattingLevel = a_Level;
        PlayerPrefs.SetInt("OnlyBattingLevel", a_Level);
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserOnlyBattingLevel, false);
        CUserProfileRC.Instance.SaveAllData(true);
    }

    public void OnScoreCardShow()
    { }

    public void OnScoreBackClick()
    {
        p_SoundManagerInstance.StopBackgroundMusic();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        if (CGameSettings.ComingFromResultPageToScoreCard)
        {
            // The previous in-game state is restored before the top-level transition, on both
            // paths.
            InGameChangeStateTo(CInGameFSM.InGameFSM.m_previousInGameState.m_stateEvent);
            CGameSettings.ComingToResultPageFromScoreCard = true;
            //Call to show Filler page . See call for its removal as well
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BG_Filler);
            CWorldTourProgressionResultsState resultState = this.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE);
            // World tour profile updating is turned off before RESULT_STATE is re-entered from the
            // score card.
            resultState.SetUpdateProfileAtWorldTour(false);
            TransitionTo(CGameState.StateEvents.RESULT_STATE);
            // The flag is cleared only after the transition, so it is still set while RESULT_STATE
            // is entered.
            CGameSettings.ComingFromResultPageToScoreCard = false;
        }
        else
        {
            InGameChangeStateTo(CInGameFSM.InGameFSM.m_previousInGameState.m_stateEvent);
        }
    }

    public void BackButtonClicked()
    {
        ChangeStateToMainMenu();
    }

    public void TeamManagementPlayButtonClicked()
    {
        TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
    }
    
    public void SetObjectiveAfterMatch()
    {
        // For all modes when we come to Result page this method is called.
        if (CurrentGameMode != EGameMode.Nets && CurrentGameMode != EGameMode.QuickMatch)
        {
            //This is also tracking the target Performance and Phase Challenge
            CAchievementAndObjectiveManager.Instance.CompletedMatchWithDataSync();
            CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.MatchEnd);
        }
        
        CAchievementAndObjectiveManager.Instance.ResetValuesAfterMatchEnd();

        //ENG-63696: [TestEvt-14992112]: RC: Notification Badges are not updated when multiple matches are played and factors got changed in between.
        CUserProfileRC.Instance.SaveAllData(true);
    }

    public void QuitToGame()
    {
        OnQuitToMenuButtonClicked();
        PauseGame = false;
        Time.timeScale = 1f;
        if (m_ShowStrikerOut != null)
        {
            StopCoroutine(m_ShowStrikerOut);
        }
        ModuleHandler.DestroyAllAvatar();
        ModuleHandler.CleanUpAfterMatch();
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);
    }
    //Result
    public void ResultClickSkipCallback()
    {
        ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.ScoreState);
    }

    public void OnSettingsClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.SETTINGS_STATE);
    }

    public void OnSyncClicked()
    {
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
            PlayScreenTransitionSound();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.DataSync);
        }
        else
        {
            NetworkErrorPopup("Network Error");
        }
    }

    public void OnInfoClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.CREDITS_AND_INFO_STATE);
    }

    public CGameSoundManager p_SoundManagerInstance
    {
        get
        {
            // The sound manager is fetched on first use and cached. Unity's null check is also
            // true for a destroyed object, so a destroyed manager is fetched again.
            if (m_SoundManagerInstance != null)
                return m_SoundManagerInstance;
            else
                return m_SoundManagerInstance = CGameSoundManager.GetSoundManagerInstance();
        }
    }

    //QuickMatch


    public void QuickMatcheBackButtonPressed()
    {
        PlayScreenTransitionSound();
        ChangeStateToMainMenu();
    }

    public void QuickMatchODIButonPressed()
    {
        PlayScreenTransitionSound();
        if (!CDebugSettings.Instance.RunningForPCBuild)
        {
            // -1 means no favourite team is stored, so the user is sent to pick one first. PC
            // builds skip this check.
            if (UserHomeFavTeamsId != -1)
            {
                TransitionTo(CGameState.StateEvents.TEAMSELECTION_STATE);
            }
            else
            {
                TransitionTo(CGameState.StateEvents.FAV_TEAM_SELECTION_STATE);
            }
        }
        else
        {
            TransitionTo(CGameState.StateEvents.TEAMSELECTION_STATE);
        }

    }

    public void OnlyBattingButonPressed()
    {
        PlayScreenTransitionSound();

        if (!CDebugSettings.Instance.RunningForPCBuild)
        {
            if (UserOnlyBatsFavTeamsId != -1)
            {
				//ENG-62250A:ODI_Task: Completing all the modes and their corresponding unlock teams of Only Batting mode.
                TransitionTo(CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE);
            }
            else
            {
                TransitionTo(CGameState.StateEvents.FAV_TEAM_SELECTION_STATE);
            }
        }
        else
        {
            TransitionTo(CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE);
        }
    }

    public void OnlyBattingPlayClicked(int OpponentLevel, int TargetScore, int a_UserTeamID, int a_OppentTeamID, int a_OversCout)
    {
        int tStadiumID = 1;
        OnlyBattingTargetScore = TargetScore;
        OnlyBattingOpponentTeamLevel = OpponentLevel;
        // The team ids are assigned before InitialiseTeams is called.
        UserTeamID = a_UserTeamID;
        OppositionTeamID = a_OppentTeamID;
        // Only-batting matches always use stadium 1 and two power-play overs, whatever the
        // opponent.
        CGameSettings.CurrentStadiumID = tStadiumID;

        MatchScoreManager.InitialiseTeams();
        if (CDebugSettings.Instance.m_bOneBallOver)
            CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
        else
            CGameSettings.MaxBallToLoopAGame = CMatchScoreManager.BALLS_PER_OVER * a_OversCout;
        CGameSettings.PowerPlayOvers = 2;
    }

    public void QuickMatchMainMenuPageBowlOutButtonPressed()
    {
        PlayScreenTransitionSound();
        GoStraightIntoMatch();
    }

    public void QuickMatchQuickPlayButtonClicked()
    {
        GoStraightIntoMatch();
    }

    public void QuickMatchSuperOverButtonPressed()
    {
        PlayScreenTransitionSound();
        GoStraightIntoMatch();
    }

    /// <summary>
    /// A menu button straight into a match (quick play, super over, bowl-out, the multiplayer matches).
    /// With no favourite team stored, the player picks it first, as for the ODI (in quick match mode,
    /// so that HomeTeamSelected keeps it as the home favourite), and goes on to this match after the
    /// pick. With no match set up in the run, the player's side is his favourite team and the
    /// opposition another team, picked as SetGameToStartOfFTUE picks it.
    /// </summary>
    private void GoStraightIntoMatch()
    {
        if (UserHomeFavTeamsId == -1)
        {
            m_StraightInMatchMode = CurrentGameMode;
            CurrentGameMode = EGameMode.QuickMatch;
            TransitionTo(CGameState.StateEvents.FAV_TEAM_SELECTION_STATE);
            return;
        }
        if (UserTeamID == 0)
        {
            UserTeamID = UserHomeFavTeamsId;
            OppositionTeamID = TeamData.m_lstOfTeams.FindAll(team => !(team.m_iID == UserTeamID))[Random.Range(0, TeamData.m_lstOfTeams.Count - 2)].m_iID;
        }
        TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
    }

    public void QuickMatchDailyObjectiveKeyPressed()
    {
        TransitionTo(CGameState.StateEvents.DAILY_OBJECTIVE_STATE);
    }

    public void HomeTeamSelected(int a_TeamID)
    {
        if (CurrentGameMode == EGameMode.QuickMatch)
        {
            // QuickMatch stores the home favourite and unlocks that country. Every other mode
            // stores it as the only-batting favourite.
            UserHomeFavTeamsId = a_TeamID;

            // Team ids are 1-based here, so team 3 sets mCountryLock[2]. An id of 0 or one above
            // the array length throws IndexOutOfRangeException.
            COpponetSelectionAndLocationPage.Instance.mCountryLock[a_TeamID - 1] = 1;
            COpponetSelectionAndLocationPage.Instance.UpdateDataForUnlock();

            PlayerPrefs.SetInt("UserHomeFavTeamsId", a_TeamID);
            if (m_StraightInMatchMode != EGameMode.None)
            {
                // The favourite was asked for by a button straight into a match: on to that match.
                CurrentGameMode = m_StraightInMatchMode;
                m_StraightInMatchMode = EGameMode.None;
                GoStraightIntoMatch();
                return;
            }
            TransitionTo(CGameState.StateEvents.TEAMSELECTION_STATE);
        }
        else
        {
            UserOnlyBatsFavTeamsId = a_TeamID;
            PlayerPrefs.SetInt("UserOnlyBatsFavTeamsId", a_TeamID);
            TransitionTo(CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE);
        }

    }

    public void OnlyBatsTeamSelected(int a_TeamID)
    {
        UserOnlyBatsFavTeamsId = a_TeamID;
        PlayerPrefs.SetInt("UserOnlyBatsFavTeamsId", a_TeamID);
        TransitionTo(CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE);
    }

    public void OnHomeTeamSelectBackClick()
    {
        m_StraightInMatchMode = EGameMode.None;
        TransitionTo(CGameState.StateEvents.QUICKMATCH_MAIN_MENU_STATE);
    }

    public void SkipKeyPressed()
    {
        TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
    }

    public void DailyObjectiveBackKeyPressed()
    {
        ChangeStateToMainMenu();
    }
    public void BackKeyPressed()
    {}

    public void SubstituteButtonClicked()
    {
    }
    public void TrainingButtonClicked()
    {}
    public void PlayButtonClicked()
    {}

    public void StoreOnBuyCardClickedCallback()
    {}

    public void StoreOnTrainCardClickedCallback()
    {}

    public void StoreOnBackButtonClickedCallback()
    {
        //Call to show Fillerpage - so that 1 frame of other page is not showing 
        // for eg. in case result page this happens
        Debug.Log("--------CGameSettings.ComingFromResultPage--------" + CGameSettings.ComingFromResultPage);
        SoundManager.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);      
        if (CGameSettings.ComingFromResultPage)
        {
            CGameSettings.ComingToResultPageFromStoreOrManageTeam = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.STORE_PAGE);
            CUIPage resultPage;
            // If the result page is no longer active, the method returns after the store page is
            // removed. Both flags stay true and the game mode is not restored.
            if (!CObjectBehaviourSingleton<CUIManager>.Instance.ActiveUIPageDictionary.TryGetValue(CUIPage.EUIPageId.RESULT_PAGE, out resultPage))
            {
                return;
            }
            resultPage.ShowPage();
            CGameSettings.ComingFromResultPage = false;
            CGameSettings.ComingToResultPageFromStoreOrManageTeam = false;
            // CurrentGameMode is set back to PreviousGameMode only when returning to the result
            // page.
            CurrentGameMode = PreviousGameMode;
        }
        else
        {
            ChangeStateToMainMenu();
        }
    }

    public void OnInAppPurchaseSaveToOurServerFailedPopupOkClicked()
    {
        string sendTo = "support@cricketgame.example";
        string subject = "In-App Failure";
        string body = string.Format("Hello Support Team,\n\nMy User Name : {0}\nMy Transaction Id : {1}\nProduct Id : {2}", 
            Singleton<UserManager>.Instance.UserName,
            Singleton<CInAppManager>.Instance.CurrentTransactionId,
            Singleton<CInAppManager>.Instance.CurrentProductId);

        // EscapeDataString percent-encodes spaces and line breaks, so "In-App Failure" becomes
        // "In-App%20Failure" and the body's "\n" becomes "%0A", keeping the mailto URI valid.
        subject = System.Uri.EscapeDataString(subject);
        body = System.Uri.EscapeDataString(body);

        // The address is appended unescaped. Only the subject and body are encoded.
        Application.OpenURL("mailto:" + sendTo + "?subject=" + subject + "&body=" + body);
    }

    /// <summary>
    /// Nons the striker idle state_initialization.
    /// </summary>
    internal void OnNonStrikerIdleStateInitialization()
    {
        ModuleHandler.OnNonStrikerIdleStateInitialization();
    }

    /// <summary>
    /// Nons the striker None state_initialization.
    /// </summary>
    internal void OnNonStrikerNoneStateInitialization()
    {
        ModuleHandler.OnNonStrikerNoneStateInitialization();
    }

    /// <summary>
    /// Nons the striker run alert state_initialization.
    /// </summary>
    internal void OnNonStrikerRunAlertStateInitialization()
    {
        ModuleHandler.OnNonStrikerRunAlertStateInitialization();
    }

    /// <summary>
    /// Nons the striker run ready to run state_initialization.
    /// </summary>
    internal void OnNonStrikerRunReadyToRunStateInitialization()
    {
        ModuleHandler.OnNonStrikerRunReadyToRunStateInitialization();
    }

    /// <summary>
    /// Nons the striker run return to crease state_initialization.
    /// </summary>
    internal void OnNonStrikerRunReturnToCreaseStateInitialization()
    {
        ModuleHandler.OnNonStrikerRunReturnToCreaseStateInitialization();
    }

    /// <summary>
    /// Nons the striker entry.
    /// </summary>
    internal void OnNonStrikerEntry()
    {
        ModuleHandler.OnNonStrikerEntry();
    }

    /// <summary>
    /// Striker the game entry.
    /// </summary>
	internal void OnBatsmanGameEntry()
    {
        ModuleHandler.OnBatsmanGameEntry();
    }

    /// <summary>
    /// Striker the entry.
    /// </summary>
    internal void OnBatsmanEntry()
    {
        ModuleHandler.OnBatsmanEntry();
		// The entry callback runs before the state change, and the exit wrapper keeps the same
		// order.
		ModuleHandler.ChangeStateForBatsmanEntry();
    }

    /// <summary>
    /// Strikers the exit.
    /// </summary>
    internal void OnBatsmanExit()
    {
        ModuleHandler.OnBatsmanExit();
		ModuleHandler.ChangeStateForBatsmanExit();
    }

    /// <summary>
    /// Strikers the state of the none.
    /// </summary>
    internal void OnStrikerNoneStateInitialization()
    {
        ModuleHandler.OnStrikerNoneStateInitialization();
    }

    internal CBatsman GetStriker()
    {
        return ModuleHandler.GetStriker();
    }

    internal CBatsman GetNonStriker()
    {
        return ModuleHandler.GetNonStriker();
    }

    internal void GetBallValuesInSimulationForFieldingAI(CProjectileDataWithDirectionElevation a_shot)
    {
        // Nets mode runs no fielding AI, so the shot data is not passed on.
        if (CurrentGameMode != EGameMode.Nets)
        {
            ModuleHandler.GetBallValuesInSimulationForFieldingAI(a_shot);
        }
    }

    /// <summary>
    /// Called when Wicket Keeper Miss The Ball.
    /// Game finds out the time at when Ball Bats and bounds for First /Second Bounce
    /// and based on the distance of the Nonstriker gets the AIPlayerFielder
    /// </summary>
    internal void GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall()
    {
        // The AI calculation time is recorded even in Nets mode, before the mode check.
        CFieldingSetting.m_AICalculationTime = Time.timeSinceLevelLoad;
        if (CurrentGameMode != EGameMode.Nets)
        {
            ModuleHandler.GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall();
        }
        else
        {
            // In the nets no fielder goes after the ball the keeper missed: its delivery is over.
            ModuleHandler.SetGameReadyForReset(false);
        }
    }
    private void SetBallSpeedDisplay()
    {
        CInGameScoreHudPage populatePage = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (populatePage != null)
        {
            populatePage.EnableTweenForBowlerSpeedPanel();
        }
    }

    internal void OnWicketKeeperMissTheBall()
    {
        // The first bounce is marked as already happened, so fielding does not wait for one after
        // the keeper misses.
        CGameSettings.IsFirstBounce = true;//If keeper misses first bounced then don't look for 1st bounce.

        // A null hit data is passed for a keeper miss, since there was no bat contact.
        CameraBallBatHit(null);
        
        GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall();

        if (CGameSettings.m_bShotAnimationPlayed)
        {   //ENG-45472:Ui Activation/Deactivation should be taken care off at one place, lets avoid code spread.
            // The running controls load only once the shot animation has played.
            Instance.LoadRunningControlPage();
        }
    }

    internal void BallHit()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            // Running time is worked out only when the user is batting, and before the ball module
            // handles the hit.
            ModuleHandler.BatsmanModuleHandler.CalculateRunningBetweenWicketsTime();
        }

        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallHit();
    }

    /// <summary>
    /// Sets the bat ball.
    /// </summary>
    /// <param name="a_shot">Shot.</param>
    internal void SetBallBatHitData(CProjectileDataWithDirectionElevation a_shot)
    {
        ModuleHandler.SetBallBatHitdata(a_shot);
    }

    internal CProjectileDataWithDirectionElevation GetBallBatHitData()
    {
        return ModuleHandler.GetBallBatHitdata();
    }

    // Defines change state between in game enum ( Toss, Intro, First Inning, Second Inning, Result )
    /// <summary>
    /// Ins the game change state to.
    /// </summary>
    /// <param name="a_StateEvent">A_ state event.</param>
    internal void InGameChangeStateTo(CInGameState.StateEvents a_StateEvent)
    {
        ModuleHandler.InGameChangeStateTo(a_StateEvent);
    }

    internal float GetStrikerStrength()
    {
        // This returns 0 when no module handler exists. The other wrappers call it without
        // checking.
        if (ModuleHandler != null)
            return ModuleHandler.GetStrikerStrength();
        else
            return 0.0f;
    }

    internal float GetStrikerElevationAngle()
    {
        return ModuleHandler.GetStrikerElevationAngle();
    }

    internal void GamePlayStartHandler()
    {
        PlayScreenTransitionSound();
        ModuleHandler.GamePlayStartHandler();
        //Cards
        if (!MBSingleton<FTUECardManager>.Instance.m_FTUE_Batsman_Skill_Shown)
        {
            MBSingleton<FTUECardManager>.Instance.FTUEBatsmanSkill();
        }
    }

    /// <summary>
    /// Sets the screen sleep timeout: never sleep when overriding, otherwise the system setting.
    /// </summary>
    /// <param name="a_OverrideSystemSettings">Whether to keep the screen awake.</param>
    public void SetScreenDimmerOFF(bool a_OverrideSystemSettings = false)
    {
        // NeverSleep keeps the screen on during play. SystemSetting hands the timeout back to the
        // device.
        if (a_OverrideSystemSettings)
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        else
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// On Shot Tapped for Batting. It is a Wrapper Class
    /// </summary>
    /// <param name="a_vDirectionalSwipe">A_v directional swipe.</param>
    internal void OnShotTappedForBatting(Vector3 a_vDirectionalSwipe = default(Vector3))
    {
        if (ModuleHandler != null)
            ModuleHandler.OnShotTappedForBatting(a_vDirectionalSwipe);
    }

    /// <summary>
    /// Changes the fielding positions.
    /// </summary>
    internal void ChangeFieldingPositions()
    {
        ModuleHandler.ChangeFieldingPositions();
    }

    /// <summary>
    /// Strikers the change state to. For Changing the StateMachine of Striker
    /// </summary>
    /// <param name="stateEvents">State events.</param>
    internal void StrikerChangeStateTo(CStrikerState.StateEvents stateEvents)
    {
        ModuleHandler.StrikerChangeStateTo(stateEvents);
    }

    /// <summary>
    /// Fielders the change state to. For Changing State machine of All FieldersClass
    /// </summary>
    /// <param name="stateEvents">State events.</param>
    internal void FieldingChangeStateTo(CFieldingState.StateEvents stateEvents)
    {
        ModuleHandler.FieldingChangeStateTo(stateEvents);
    }

    /// <summary>
    /// Nons the striker change state to.
    /// </summary>
    /// <param name="stateEvents">State events.</param>
    internal void NonStrikerChangeStateTo(CNonStrikerState.StateEvents stateEvents)
    {
        ModuleHandler.NonStrikerChangeStateTo(stateEvents);
    }

    internal void CameraBallBatHit(CCameraBallHitData aBallHitData)
    {
        ModuleHandler.CameraBallBatHit(aBallHitData);
    }

    /// <summary>
    /// Saves the data.
    /// </summary>
    /// <param name="a_DataPath">A_ data path.</param>
    /// <param name="a_DataToSave">A_ data to save.</param>
    internal void SaveXMLFile(string a_DataPath, string a_DataToSave)
    {
        CUtilities.Save(a_DataPath, a_DataToSave);
    }

    internal void ChangeBatsmanAttributesOnTiming(float a_DifferenceInTiming)
    {
        ModuleHandler.ChangeBatsmanAttributesOnTiming(a_DifferenceInTiming);
        // Shot timing is set after the batsman's attributes have been changed for the timing
        // difference.
        ModuleHandler.SetShotTiming();
    }

    /// <summary>
    /// To change grouding attribute of shot.
    /// </summary>
    /// <param name="a_isGrounded"></param>
    internal void SetGroundShot(bool a_isGrounded = true)
    {
        ModuleHandler.SetGroundShot(a_isGrounded);
    }

    internal void LoadBattingAttributesIfTweaked()
    {
        ModuleHandler.LoadBattingAttributesIfTweaked();
    }

    internal float GetStrikerTimingPercentage()
    {
        return ModuleHandler.GetStrikerTimingPercentage();
    }

    internal void BallInBatZone()
    {
        ModuleHandler.BallInBatZone();
    }
}
