using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using StateEvents = CGameState.StateEvents;

public partial class CGameFSM : CFSM
{
    private void OnFacebookLoginCompleted(object[] a_arrObj)
    {
        bool loginStatus = (bool)a_arrObj[0];

        if (loginStatus == true)
        {
#if !UNITY_WEBGL
            CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.FacebookConnection);
#endif
        }
    }

    public void OnWorldTourBackButtonClick()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();
        ChangeStateToMainMenu();
    }

    private void UpdateWorldTourData()
    {
        if (m_CurrentTourData != null)
        {
            if (m_CurrentTourData.Tour != null)
            {
                int m_TotalNumberOfTropy = 0;
                int m_TrophyWon = 0;
                foreach (CSeason season in m_CurrentTourData.Tour.m_lstOfSeason)
                {
                    season.SeasonPointsEarned = 0;
                    season.SeasonTotalPoints = 0;
                    foreach (CFixtures fixture in season.m_lstOfFixtures)
                    {
                        fixture.m_MatchPlayed = 0;
                        fixture.m_MatchWon = 0;
                        fixture.m_MatchDrawn = 0;
                        fixture.UserPointForFixture = 0;

                        foreach (CWorldTourTeam team in fixture.m_lstOfTeam)
                        {
                            if (team.m_MatchStatus != CWorldTourTeam.EMatchStatus.NOTSTARTED)
                            {
                                fixture.m_MatchPlayed ++;
                            }
                            switch (team.m_MatchStatus)
                            {
                                case CWorldTourTeam.EMatchStatus.WIN:
                                    {
                                        fixture.UserPointForFixture += 2;
                                        fixture.m_MatchWon ++;
                                    }
                                    break;
                                case CWorldTourTeam.EMatchStatus.DRAW:
                                    {
                                        fixture.UserPointForFixture += 1;
                                        fixture.m_MatchDrawn ++;
                                    }
                                    break;
                            }
                            season.SeasonTotalPoints += 2;
                        }
                        if (fixture.m_MatchPlayed == fixture.m_lstOfTeam.Count && fixture.UserPointForFixture >= fixture.m_iMinimumPoints)
                        {
                            fixture.m_bCompleted = true;
                        }
                        else
                        {
                            fixture.m_bCompleted = false;
                        }

                        season.SeasonPointsEarned += fixture.m_iUserPointForFixture;
                        m_TotalNumberOfTropy ++;
                        if (fixture.m_bCompleted == true) m_TrophyWon ++;
                    }
                }
                m_CurrentTourData.Tour.TotalTrophyCount = m_TotalNumberOfTropy;
                m_CurrentTourData.Tour.TrophyWonCount = m_TrophyWon;
            }
        }
    }

    public bool IsCurrentlyPlayingOtherFixture(int a_SelectedSeasonId, int a_SelectedFixtureId)
    {
        foreach (CSeason season in m_CurrentTourData.Tour.m_lstOfSeason)
        {
            foreach (CFixtures fixture in season.m_lstOfFixtures)
            {
                if (fixture.m_MatchPlayed > 0 && fixture.m_MatchPlayed < fixture.m_lstOfTeam.Count)
                {
                    if (a_SelectedSeasonId != season.m_iID)
                    {
                        return true;
                    }
                    else
                    {
                        if (a_SelectedFixtureId != fixture.m_iID)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    public CFixtures GetCurrentPlayingFixture()
    {
        foreach (CSeason season in m_CurrentTourData.Tour.m_lstOfSeason)
        {
            foreach (CFixtures fixture in season.m_lstOfFixtures)
            {
                if (fixture.m_MatchPlayed > 0 && fixture.m_bCompleted == false)
                {
                    return fixture;
                }
            }
        }
        return null;
    }

    public void OnProfilePageBackClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();

        if (CGameSettings.ComingFromResultPage)
        {
            CGameSettings.ComingToResultPageFromProfilePage = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BG_Filler, null);
            GetStateByTransitionEvent<CWorldTourProgressionResultsState>(StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(false);
            TransitionTo(StateEvents.WORLD_TOUR_RESULTS_STATE);
            CGameSettings.ComingFromResultPage = false;
        }
        else
        {
            if (PreviousState != null)
            {
                if (PreviousState.m_stateEvent != StateEvents.ACHIEVEMENTS_STATE && PreviousState.m_stateEvent != StateEvents.LEADERBOARD_STATE)
                {
                    TransitionTo(PreviousState);
                }
                else if (PreviousState.m_stateEvent == StateEvents.ACHIEVEMENTS_STATE || PreviousState.m_stateEvent == StateEvents.LEADERBOARD_STATE)
                {
                    ChangeStateToMainMenu();
                }
            }
        }
    }

    public void OnProfileBuyMoreClicked()
    {
        TransitionTo(StateEvents.TEAMMANAGEMENT_STATE);
        CTeamManagementNewPage.Instance.ShowCardCatalogue();
    }

    public void OnProfileViewPlayersClicked()
    {
        TransitionTo(StateEvents.TEAMMANAGEMENT_STATE);
    }

    public void OnLeaderBoardBackClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();
        if (PreviousState.m_stateEvent == StateEvents.MAINMENU_STATE)
        {
            TransitionTo(StateEvents.MAINMENU_STATE);
        }
        else if (PreviousState.m_stateEvent == StateEvents.PROFILE_STATE)
        {
            TransitionTo(StateEvents.PROFILE_STATE);
        }
    }

    public void OnLeaderBoardReportTeamNameClicked(int a_TeamID, string a_TeamName, string a_Reason)
    {
        string email = "abuse.report@mailhost.example";
        string subject = "Abusive Team Name";
        string body = string.Format("Team Name : {0} Reason : {1}", a_TeamName, a_Reason);

        subject = System.Uri.EscapeDataString(subject);
        body = System.Uri.EscapeDataString(body);

        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
    }

    public void OnLeaderBoardButtonsClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
    }

    public void OnBattingSelectionNext()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();
    }

    public void OnBattingSelectionBack()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();
    }

    public void OnLoginOkClicked(string a_UserEmail, string a_UserPassWord, bool a_showGenericPopup)
    {
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            ReinstantiateAllShephertzManager();
            Singleton<UserManager>.Instance.LoginUsingShepHertz(a_UserEmail, a_UserPassWord);

            if (a_showGenericPopup)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS);
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnLoginAccount);
            }
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnLoginAccountInternetConnectionLost);
        }
    }

    public void LoadUserProfile(object[] a_arrObj)
    {
    }
    public void LoadInventory(object[] a_arrObj)
    {
    }

    public void LoginCompleted(object[] a_arrObj)
    {
        CGameSettings.UserTeamName = PlayerPrefs.GetString("teamname");
        CUserProfileRC.Instance.RCProfileData.TeamName = PlayerPrefs.GetString("teamname");
        bool status = (bool)a_arrObj[0];

        m_ErrorCodeLogin = (int)a_arrObj[1];
        if (!status)
        {
            PostLoginComplete();
        }

        #region Failed login related work

        else
        {
            PlayerPrefs.SetString("issueOnLastLogin", "Yes");
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnLoginAccountError);
        }

        #endregion
    }
    public void PostLoginComplete()
    {
        isComingFromLogin = true;
        VersionData.Instance.LoadVersionData();
        CExperiencePointsSystem.p_ExperiencePointsInstance.SaveLastUpdatedLevel();
    }

    private void PostAllAssetBundlesDownloaded()
    {
        if (Singleton<UserManager>.Instance.IsNewUser)
        {
            CGameSettings.GenericPopupText = "Creating default data for inventory and user profile basic, i.e. coins etc";
            Singleton<StorageManager>.Instance.CreateDefaultData(LoadUpdateNetworkCall.CreateInventoryAndUserProfile);
        }
        else
        {
            Singleton<CUserInventory>.Instance.LoadUpdatedInventory(Singleton<UserManager>.Instance.UserName);
        }
    }

    public IEnumerator AllDataRetrive()
    {
        DebugUtils.Log("################# All data retrive : ", 4, DebugCategory.USER5);
		// Offline, a player logged in on this phone has no server to load from: his data is what the phone keeps.
		if ((CDebugSettings.Instance.m_bLoadOnlyFromLocal || !Singleton<NetworkManager>.Instance.IsOnline) && LocalUserLoggedInOrNot())
		{
            if (!Singleton<NetworkManager>.Instance.IsOnline || ignorecalls == true)
            {
                PostUserDataLoadedCallback(string.Empty, true);
                Singleton<CUserInventory>.Instance.UserInventoryLoadedCallback(string.Empty);
                SetUserDaliyObjective(new JSON(Singleton<StorageManager>.Instance.ReadFromGameSpecificData()));
            }
            else
            {
                string responseGameSpecific = Singleton<StorageManager>.Instance.ReadFromGameSpecificData();
                string responseUserData = Singleton<StorageManager>.Instance.ReadFromUserData();

                DebugUtils.Log("AllDataRetrive :\nresponseGameSpecific = " + responseGameSpecific + "\nresponseUserData = " + responseUserData, 4, DebugCategory.USER2);

                if (!string.IsNullOrEmpty(responseGameSpecific)
                    && !string.IsNullOrEmpty(responseUserData))
                {
                    //parse response data
                    JSON responseDataGameSpecific = new JSON(responseGameSpecific);
                    JSON responseDataUserData = new JSON(responseUserData);

                    SetUserDaliyObjective(responseDataGameSpecific);
                    SetUserProfile(responseDataGameSpecific);
                    setUserStorage(responseDataGameSpecific);
                    setAchievement(responseDataGameSpecific);
                    setWorldTourSeasonData(responseDataGameSpecific);
                    setWorldTourFixtureData(responseDataGameSpecific);
                    setWorldTourTeamData(responseDataGameSpecific);
                    setWorldCupInfo(responseDataGameSpecific);
                    setWorldCupGroupStageData(responseDataGameSpecific);
                    setWorldCupQualifierStageData(responseDataGameSpecific);
                    setWorldCupSemiFinalStageData(responseDataGameSpecific);
                    setWorldCupFinalStageData(responseDataGameSpecific);
                    setRemoveAdInfo(responseDataGameSpecific);
                    setOnlyBattingInfo(responseDataGameSpecific);
                    setPlayerCountryLevelInfo(responseDataGameSpecific);
                    setOnlyBattingLevelInfo(responseDataGameSpecific);
                    setQuickMatch_Over2(responseDataGameSpecific);
                    setQuickMatch_Over5(responseDataGameSpecific);
                    setQuickMatch_Over20(responseDataGameSpecific);
                    Singleton<CUserInventory>.Instance.SetUserInventoryPC(responseDataUserData);
                }

            }
		}

        if (FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.None)
        {
            Singleton<CDMOEventPost>.Instance.PostGameActions("ftue", "1_Splash1", "ftue", string.Empty, "0", string.Empty + 0);
        }

        if (FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Splash)
        {
            if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Splash, CFTUEManager.eFTUEState.Splash1, CFTUEManager.eFTUEStateStatus.Executing))
            {
                yield return new WaitForSeconds(15.0f);
            }
            else if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Splash, CFTUEManager.eFTUEState.Splash2, CFTUEManager.eFTUEStateStatus.Executing))
            {
                yield return new WaitForSeconds(10.0f);
            }
            else if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Splash, CFTUEManager.eFTUEState.Splash3, CFTUEManager.eFTUEStateStatus.Executing))
            {
                yield return new WaitForSeconds(5.0f);
            }
        }

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);

        UpdateWorldTourData();

        if (GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GameLoading) != null)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
        }

        // Posting to User Information for DMO.
        Singleton<CDMOEventPost>.Instance.PostUserInfo();
        Singleton<CDMOEventPost>.Instance.PostPlayerInfo();
        // Player Information should be sent each time when the app launches.
        Singleton<CDMOEventPost>.Instance.PostGameActions("player_info", string.Empty, string.Empty + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel + "_" + Singleton<CUserInventory>.Instance.UserProfile.Gold.ToString() + "_" +
                                                            Singleton<CUserInventory>.Instance.UserProfile.Dust.ToString(), string.Empty, "0", "0");

        // For the first time load we take the game to the game mode that is tagged with the enum.
        // We are using a boolean to check this because this method will be called every time a guest comes to the login page then goes ahead with any other screen then goes back to login page and comes back.
        if (!m_CheckFtueOnce)
        {
            TakeGameToCurrentGameMode();
            m_CheckFtueOnce = true;
        }
        else if (Singleton<UserManager>.Instance.IsLoggedin && !CUserProfileRC.Instance.RCProfileData.FTUECardsGranted)
        {
            if (IsGuest)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS, ShowGuestUserDetailsPopup);
                yield break;
            }

            Instance.OnRegisterOK();
        }
        else
        {
            ChangeStateToMainMenu();
        }
    }

    public void AfterDailyObjectiveRecived()
    {
        CMainMenuPage mainmenupage = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.MAIN_MENU_PAGE) as CMainMenuPage;

        if (mainmenupage != null)
        {
            mainmenupage.UpdateDailyObjectives(CUserProfileRC.Instance.UserObjectivesData, CAchievementAndObjectiveManager.Instance.GetListOfDailyObjectives());
        }
    }
    private void ShowGuestUserDetailsPopup(CUIPage aPage)
    {
    }

    public void TakeGameToCurrentGameMode()
    {
        if (!CUserProfileRC.Instance.RCProfileData.FTUECardsGranted)
        {
            TransitionTo(StateEvents.FTUE_STARTER_PACK);
            return;
        }
        else
        {
            switch (CurrentGameMode)
            {
                case EGameMode.ManageTeam:
                    {
                        TransitionTo(StateEvents.TEAMMANAGEMENT_STATE);
                    }
                    break;
                case EGameMode.Store:
                    {
                        TransitionTo(StateEvents.STORE_STATE);
                    }
                    break;
                case EGameMode.WorldTour:
                    {
                        OnWorldCupEntry();
                    }
                    break;
                case EGameMode.WorldCup:
                    {
                        OnWorldCupEntry();
                    }
                    break;
                case EGameMode.NetworkLoading:
                    {
                        if (Singleton<UserManager>.Instance.IsLoggedin)
                        {
                            if (PlayerPrefs.HasKey("UpdatedOnUserDataLocal_" + Instance.LastLoggedInUser) && PlayerPrefs.HasKey("UpdatedOnGameDataLocal_" + Instance.LastLoggedInUser))
                            {
                                if (PlayerPrefs.GetString("UpdatedOnUserDataLocal_" + Instance.LastLoggedInUser) == "0" ||
                                    PlayerPrefs.GetString("UpdatedOnGameDataLocal_" + Instance.LastLoggedInUser) == "0")
                                {
                                    Instance.CompareResult = Singleton<StorageManager>.Instance.CompareLocalAndServerData();
                                }
                            }
                        }

                        if (Singleton<NetworkManager>.Instance.IsOnline && m_promotionalValues != null)
                        {
                            m_PromoValue = m_promotionalValues.GetCampaign(PromoCampaign.Regions.IND, 5.0f);
                        }

                        if (m_PromoValue != null)
                            if (FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete && Singleton<NetworkManager>.Instance.IsOnline
                                && m_PromoValue.m_startTime != "00/00/00,00:00:00" && m_PromoValue.m_endTime != "00/00/00,00:00:00"
                                && MBSingleton<CGameTimer>.Instance.IsTimePassed(m_PromoValue.m_startTime) && !MBSingleton<CGameTimer>.Instance.IsTimePassed(m_PromoValue.m_endTime))
                            {
                                InitialiseTimerForCampaign();
                                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE);
                            }

                        ChangeStateToMainMenu();
                    }
                    break;
                default:
                    {
                        ChangeStateToMainMenu();
                    }
                    break;

            }
        }
    }

    public void CompareAndFixTheLocalFiles()
    {
        string usersavePath = Application.persistentDataPath + "/UserSave";

        if (File.Exists(usersavePath))
        {
            Instance.CompareResult = Singleton<StorageManager>.Instance.CompareLocalAndServerDataOld(usersavePath);
        }
    }

    public void OnLoginBackClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();
        TransitionTo(StateEvents.CROSS_PROMOTION_LOGIN_STATE);
    }

    public void OnCrossPromotionLoginBackClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();

        if (CGameSettings.SkipFTUEClicked)
        {
            CheckForFTUEStatus();
            CGameSettings.SkipFTUEClicked = false;
        }
        else
        {
            ChangeStateToMainMenu();
        }
    }

    public void OnLoginCreateAccountClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();
        TransitionTo(StateEvents.CREATE_ACCOUNT_STATE);
    }

    public void OnLoginForgotPasswordClicked(string a_UserEmail)
    {
        if (Singleton<NetworkManager>.Instance.IsOnline == false)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnForgotPasswordUserOffline);
        }
        else
        {
            Singleton<UserManager>.Instance.ResetUserPassword(a_UserEmail);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnForgotPasswordClick);
        }
    }

    public void ForgotPasswordCallBack(object[] a_arrObj)
    {
        bool status = (bool)a_arrObj[0];
        if (!status)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnForgotPasswordSuccessful);
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnForgotPasswordFailed);
        }
    }

    public void OnCreateAccountOkClicked(string a_TeamName, string a_UserEmail, string a_Password, string a_ReEnterPassword)
    {
        PlayerPrefs.SetString("teamname", a_TeamName);
        Singleton<UserManager>.Instance.CreateShepHertzUser(a_TeamName, a_Password, a_UserEmail);

        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnCreateAccountPopUp);
    }

    public void RegisterUserCallBack(bool result, int errorCode)
    {
        m_RegisterUserErrorCode = errorCode;
        if (!result)
        {
            // Things have gone well. Should have got a login notification
        }
        else
        {
            DebugUtils.Log("Error Code :: " + errorCode);
            DebugUtils.Log("RegisterUserCallBack : If result is TRUE that means the user is not logged in and there are some errors");
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnRegisterFailed);
        }
    }

    public void OnCreateAccountBackClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();

        if (PreviousState.m_stateEvent == StateEvents.LOGIN_STATE)
        {
            TransitionTo(StateEvents.CROSS_PROMOTION_LOGIN_STATE);
        }
        else
        {
            TransitionTo(StateEvents.CROSS_PROMOTION_LOGIN_STATE);
        }
    }

    public void OnWorldCupEntry()
    {
        PlayScreenTransitionSound();
        if (CurrentGameMode == EGameMode.WorldTour)
        {
            TransitionTo(StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
        }
        else if (CurrentGameMode == EGameMode.WorldCup)
        {
            if (IsComingFromLoginForWorldCup)
            {
                ChangeStateToMainMenu();
                IsComingFromLoginForWorldCup = false;
            }
            else
            {
                if (WorldCup_PlayerTeamID > 0)
                {
                    TransitionTo(StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE);
                }
                else
                {
                    TransitionTo(StateEvents.WORLD_CUP_TEAM_SELECT_STATE);
                }
            }
        }
    }

    private bool CheckForFixtureIsOver()
    {
        bool isOver = true;
        if (CurrentTourData.Tour.OnGoingSeason != null && CurrentTourData.Tour.OnGoingSeason.OnGoingFixture != null
            && CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_lstOfTeam != null)
        {
            foreach (CWorldTourTeam team in CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_lstOfTeam)
            {
                if (team.m_MatchStatus == CWorldTourTeam.EMatchStatus.NOTSTARTED)
                {
                    isOver = false;
                    break;
                }
            }
        }
        return isOver;
    }

    public void OnPracticeSettingsNextClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();
        TransitionTo(StateEvents.QUICKMATCH_MAIN_MENU_STATE);
    }
    public void OnPracticeSettingsBackClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        PlayScreenTransitionSound();
        TransitionTo(StateEvents.QUICKMATCH_MAIN_MENU_STATE);
    }

    public void SetRegionAndGridInfo(string aRegion, string aGrid)
    {
        CInGameScoreHudPage page = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (page != null)
        {
            page.SetRegionAndGrid(aRegion, aGrid);
        }
    }

    public void setSelectedWorldTourCountryId(int a_CountryID)
    {
        m_SelectedWorldTourCountryID = a_CountryID;
    }

    public void WorldTourMainMapCountrySelected(CSeason a_CurrentSeason)
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        CurrentTourData.Tour.OnGoingSeason = a_CurrentSeason;
        TransitionTo(StateEvents.WORLD_TOUR_TROPHY_SELECT_STATE);
        CurrentTourData.saveWorldTourData();
    }

    public void OnNewSeasonUnlockGenericPopupResponseClicked()
    {
        UpdateProCricketUserProfile();
        m_CurrentTourData.saveWorldTourData();
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
    }

    public void WorldTourTrophySelect(int a_iFixtureID)
    {
        foreach (CFixtures fixture in m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures)
        {
            if (fixture.m_iID == a_iFixtureID)
            {
                if (!fixture.m_bLock)
                {
                    m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture = fixture;
                }
                else
                {
                    m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture = null;
                }
            }
        }
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
        TransitionTo(StateEvents.WORLD_TOUR_TROPHY_FIXTURE_STATE);
    }

    public void OnFixtureCompleteGenericPopupResponseClicked()
    {
        m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture = null;
        UpdateProCricketUserProfile();
        m_CurrentTourData.saveWorldTourData();
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
    }

    public void TrophySelectCancleTour()
    {
        ResetSeason();
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        TransitionTo(StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
        m_CurrentTourData.saveWorldTourData();
    }

    public void TrophySelectBack()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        TransitionTo(StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
    }

    public void WorldTourTrophyFixturePlay()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        TransitionTo(StateEvents.WORLD_TOUR_TEAM_SELECT_STATE);
    }

    public void OnCancelTourLooseProgressConfirmationOkClicked()
    {
        ResetCurrentFixture();
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        TransitionTo(StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
        m_CurrentTourData.saveWorldTourData();
    }

    public void OnMatchPlayLooseProgressConfirmationOkClicked()
    {
        ResetCurrentFixture();
        WorldTourTrophyFixturePlay();
    }

    public void TrophyFixuresBack()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        TransitionTo(StateEvents.WORLD_TOUR_TROPHY_SELECT_STATE);
    }

    public void WorldCUPPlayClicked()
    {
        CGameSettings.CurrentStadiumID = 1;
        if (CDebugSettings.Instance.m_bOneBallOver)
        {
            CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
        }
        else
        {
            CGameSettings.MaxBallToLoopAGame = 30;
        }
        CGameSettings.PowerPlayOvers = 2;
        //Initiate teams based on playerid and cpu id
        MatchScoreManager.InitialiseTeams();
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
        TransitionTo(StateEvents.TOSS_STATE);
    }
}
