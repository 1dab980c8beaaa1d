/*
 * Drives the world tour flow inside the game state machine. WorldTourPlayClick builds the user's
 * team from a placeholder-to-player map, picks the over count and power-play overs from the
 * ongoing fixture, and moves to the toss. The result-screen handlers show season, trophy or loss
 * popups, save tour data, and then go back to the tour map or detour to the store, team
 * management, rank table or score card. Before a detour they store the current game mode in
 * CGameSettings and then switch CurrentGameMode. The same class also fills generic popups for
 * login, registration, password and connectivity errors, routes their OK, Cancel and Retry buttons
 * to the current state, and resets season or fixture progress before saving.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#region Reason to include bellow namespaces in shared [1]
using System;   // Enum uses this

#endregion

public partial class CGameFSM : CFSM
{
    #region Fields & Properties
    #endregion

    #region FessesNew Quality Work
    /// <summary>
    /// Starts a world tour match. a_Dics maps placeholder IDs (keys) to player IDs (values).
    /// m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture must be non-null unless the one-ball
    /// debug setting is on, because its status is read to size the match.
    /// </summary>
    public void WorldTourPlayClick(int a_UserTeamID, int a_OppentTeamID, int a_StadiumId, int a_NumberOfOver, Dictionary<long, long> a_Dics, int a_iMatchID)
    {


        // Dictionary Keys and Values enumerate in matching order, so index i in both lists refers
        // to the same entry.
        List<long> lstPlayerPlaceholderId = a_Dics.Keys.ToList();
        List<long> lstPlayerId = a_Dics.Values.ToList();

        // A team already in TeamData is reused and refilled. Only ID 60001 gets a new team built
        // when the lookup fails.
        UserTeam = Instance.TeamData.GetTeamByID(a_UserTeamID);
        if (UserTeam == null)
        {
            if (a_UserTeamID == 60001)
            {
                UserTeam = new CIGTeam();
                UserTeam.m_iID = a_UserTeamID;
                // The new team takes its name from the user profile, not from TeamData.
                UserTeam.m_strTeamName = CUserProfileRC.Instance.RCProfileData.TeamName;
                if (UserTeam.m_lstOfIDPlayer == null)
                {
                    UserTeam.m_lstOfIDPlayer = new List<CTeamPlayer>();
                }

                for (int i = 0; i < a_Dics.Values.Count; i++)
                {
                    // The long player ID is cast to int, which drops high bits in an unchecked
                    // context.
                    CTeamPlayer l_CIPlayerModel = new CTeamPlayer((int)lstPlayerId[i]);
                    l_CIPlayerModel.m_PlaceHolderID = lstPlayerPlaceholderId[i];
                    UserTeam.m_lstOfIDPlayer.Add(l_CIPlayerModel);
                }

                // The new team is appended to TeamData's team list.
                Instance.TeamData.m_lstOfTeams.Add(UserTeam);
            }
        }
        else
        {
            // The old roster is cleared before refilling, so calling this twice for the same team
            // does not duplicate players.
            UserTeam.m_lstOfIDPlayer.Clear();
            for (int i = 0; i < a_Dics.Values.Count; i++)
            {
                CTeamPlayer l_CIPlayerModel = new CTeamPlayer((int)lstPlayerId[i]);
                l_CIPlayerModel.m_PlaceHolderID = lstPlayerPlaceholderId[i];
                UserTeam.m_lstOfIDPlayer.Add(l_CIPlayerModel);
            }
        }

        // These IDs are stored before the over lookup below, which reads MatchID.
        UserTeamID = a_UserTeamID;
        OppositionTeamID = a_OppentTeamID;
        MatchID = a_iMatchID;
        CGameSettings.CurrentStadiumID = a_StadiumId;

        // With the one-ball debug setting on, the game length comes from the debug ball count, and
        // the fixture and power-play values are left untouched.
        if (CDebugSettings.Instance.m_bOneBallOver)
        {
            CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
        }
        else
        {
            // Defaults of 2 overs and 1 power-play over are used when the fixture status matches
            // none of the four cases.
            int l_iNumberofOvers = 2;
            CGameSettings.PowerPlayOvers = 1;

            // Every listed status reads the over count for MatchID. DomesticGold and International
            // also raise power-play overs to 2, but the over-count checks below can override that.
            switch (m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_FixtureStatus)
            {
                case CFixtures.EFixtureStatus.DomesticBronze:
                    l_iNumberofOvers = WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(MatchID).m_Overs;
    
                        break;
                case CFixtures.EFixtureStatus.DomesticSliver:
                    l_iNumberofOvers =WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(MatchID).m_Overs;
    
                        break;
                case CFixtures.EFixtureStatus.DomesticGold:
                    CGameSettings.PowerPlayOvers = 2;
                    l_iNumberofOvers = WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(MatchID).m_Overs;
                    break;
                case CFixtures.EFixtureStatus.International:
                    CGameSettings.PowerPlayOvers = 2;
                    l_iNumberofOvers = WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(MatchID).m_Overs;
                    break;
            }

            // The over count has the final say on power-play overs. For example, DomesticGold with
            // 3 overs first sets 2, then drops back to 1 here. Any count other than 2, 3 or 5
            // keeps whatever the switch chose.
            if (l_iNumberofOvers == 2)
            {
                CGameSettings.PowerPlayOvers = 1;
            }
            else if (l_iNumberofOvers == 3)
            {
                CGameSettings.PowerPlayOvers = 1;
            }
            else if (l_iNumberofOvers == 5)
            {
                CGameSettings.PowerPlayOvers = 2;
            }
            // The total balls in the game is BALLS_PER_OVER multiplied by the chosen overs. For 5
            // overs that is five times BALLS_PER_OVER.
            CGameSettings.MaxBallToLoopAGame = CMatchScoreManager.BALLS_PER_OVER * l_iNumberofOvers;
        }

        // Teams are initialised only after UserTeamID and OppositionTeamID have been set above.
        MatchScoreManager.InitialiseTeams();
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);

        // The transition happens before m_CurrentSquadList is rebuilt below.
        TransitionTo(CGameState.StateEvents.TOSS_STATE);

        // Set Current Squad List
        List<CInventoryItem> m_lstDeckCards = Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.NoFilter);
        // For each roster player, the inventory card with the same placeholder ID is looked up.
        // List.Find returns null when none matches, and that null is still added, so the list
        // stays index-aligned with the roster.
        m_CurrentSquadList = new List<CInventoryItem>();
        for (int i = 0; i < UserTeam.m_lstOfIDPlayer.Count; i++)
        {
            CInventoryItem l_CInventoryItem = m_lstDeckCards.Find((x) => x.m_PlaceHolderId == UserTeam.m_lstOfIDPlayer[i].m_PlaceHolderID);
            m_CurrentSquadList.Add(l_CInventoryItem);
        }
    }
    #endregion

    // Team select
    #region WorldTour
    // on cancel click for world tour
    public void TeamSelectCancleTour()
    {
        // Cancelling resets the fixture's team statuses and user points, then saves the tour after
        // the transition. Back, by contrast, only transitions.
        ResetCurrentFixture();

        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);

        m_CurrentTourData.saveWorldTourData();
    }
    // on Back Button Click
    public void TeamSelectBack()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
    }
    #endregion

    #region ScoreScreen
    // world tour rank table
    public void WorldTourResultsRankTable()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);

        // show rank table for world tour
        CGameSettings.ComingFromResultPageToRankTable = true;
        // The current mode is stored before being overwritten, so the rank-table state can read
        // what mode the result page belonged to.
        CGameSettings.GameModeBeforeGoingToRankTableFromResultPage = CGameFSM.Instance.CurrentGameMode;
        // The world tour rank table is shown under the WorldCup mode and the
        // WORLD_CUP_RANK_TABLE_STATE state.
        CurrentGameMode = CGameFSM.EGameMode.WorldCup ;
        TransitionTo(CGameState.StateEvents.WORLD_CUP_RANK_TABLE_STATE);
    }
    // world tour overs complete, ready for show the score card
    public void WorldTourResultsShowScoreCard()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);

        // show score card for last fixture of world tour
        CGameSettings.ComingFromResultPageToScoreCard = true;
        // The current mode is remembered before it is set to WorldTour for the score card.
        CGameSettings.GameModeBeforeGoingToScoreCardFromResultPage = CGameFSM.Instance.CurrentGameMode;
        CurrentGameMode = CGameFSM.EGameMode.WorldTour;
        // The FSM moves to gameplay first, then the in-game machine moves to its score state. The
        // score page is fetched and configured only after both transitions.
        TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
        
        InGameChangeStateTo(CInGameState.StateEvents.ScoreState);
        // This is a direct cast, so a page of another type throws InvalidCastException rather than
        // yielding null.
        var l_ScorePage = (CScorePage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.SCORE_CARD_PAGE);
        // From the result page, only the back button is shown on the score card, and next is
        // hidden.
        l_ScorePage.ActiveNextButton(false);
        l_ScorePage.ActiveBackButton(true);
    }

    // go to manageTeam page
    public void WorldTourResultsManageTeam()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);

        // Both result-page flags are set, and the mode stored before switching to ManageTeam lets
        // the return trip know the prior mode.
        CGameSettings.ComingFromResultPage = true;
        CGameSettings.ComingToResultPageFromStoreOrManageTeam = true;
        CGameSettings.GameModeBeforeGoingToStoreOrManageTeamFromResultPage = CGameFSM.Instance.CurrentGameMode;
        CurrentGameMode = CGameFSM.EGameMode.ManageTeam;
        MainMenuCallBack();
    }

    // go to Store
    public void WorldTourResultsStore()
    {
        //show store page from result
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);

        
        CGameSettings.ComingFromResultPage = true;
        CGameSettings.ComingToResultPageFromStoreOrManageTeam = true;
        CGameSettings.GameModeBeforeGoingToStoreOrManageTeamFromResultPage = CGameFSM.Instance.CurrentGameMode;

        // The store state event is recorded for the card deck management flow before the mode
        // changes to Store.
        m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        CurrentGameMode = CGameFSM.EGameMode.Store;
        // The store is told to open on its normal start page before MainMenuCallBack runs.
        Instance.GetStateByTransitionEvent< CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Normal);
        MainMenuCallBack();
    }

    /// <summary>
    /// Handles Next on the result screen. In world tour mode it shows any end-of-season popup,
    /// saves, and then either finishes the first-time flow or returns to the tour map. The
    /// just-completed result is cleared last. In any other mode it continues the world cup.
    /// </summary>
    public void WorldTourResultsNext()
    {
        DebugUtils.Log("1 - CGameSettings.NextPressedAfterCompletingFTUE = "+CGameSettings.NextPressedAfterCompletingFTUE, 0, DebugCategory.ALL);

        // Daily objectives are refetched only when m_FetchUpdatedDailyObjectives is set.
        if (m_FetchUpdatedDailyObjectives)
        {
            // Fetch latest daily objective
            Singleton<StorageManager>.Instance.LoadLatestDailyObjectives();
        }

        if (CExperiencePointsSystem.p_ExperiencePointsInstance != null)
        {
            CExperiencePointsSystem.p_ExperiencePointsInstance.ResetExperiencePointsSystem();
        }

        DebugUtils.Log("WorldTourResultsNext : CurrentGameMode = " + CurrentGameMode, 9, DebugCategory.USER2);

        if (CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            CFixtures l_OnGoingFixture = null;
            // Each link is checked, so a missing tour or season leaves the fixture null, and the
            // popup and reset logic is skipped.
            if (m_CurrentTourData != null && m_CurrentTourData.Tour != null && m_CurrentTourData.Tour.OnGoingSeason != null)
            {
                l_OnGoingFixture = m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture;
            }

            DebugUtils.Log("WorldTourResultsNext : a_OnGoingFixture = " + l_OnGoingFixture, 9, DebugCategory.USER2);
            if (l_OnGoingFixture != null)
            {
                DebugUtils.Log("WorldTourResultsNext : a_OnGoingFixture.m_MatchPlayed = " + l_OnGoingFixture.m_MatchPlayed + " : a_OnGoingFixture.m_lstOfTeam.Count = " + l_OnGoingFixture.m_lstOfTeam.Count + " : m_IsNewSeasonUnlocked = " + m_IsNewSeasonUnlocked + " : a_OnGoingFixture.m_bJustCompletedResult = " + l_OnGoingFixture.m_bJustCompletedResult, 9, DebugCategory.USER2);

                // A fixture counts as complete when matches played equals its team count, for
                // example 4 played against 4 teams. Otherwise no popup is queued.
                if (l_OnGoingFixture.m_MatchPlayed == l_OnGoingFixture.m_lstOfTeam.Count)
                {
                    // Season completed
                    if (m_IsNewSeasonUnlocked)
                    {
                        // A newly unlocked season takes priority over the win or loss popups, and
                        // only one of them is queued.
                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, CreatedSeasonGenericPopup);
                    }
                    else if (l_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.WIN)
                    {
                        // Check for the last match
                        if (l_OnGoingFixture.m_iID == m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures[m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures.Count - 1].m_iID)
                        {
                            // Tour completion
                            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, CreatedTourCompletedGenericPopup);
                        }
                        else
                        {
                            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, CreatedTrophyGenericPopup);
                        }
                    }
                    else if (l_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.LOOSE)
                    {
                        // On a loss, international fixtures get their own popup. Every other
                        // fixture status shares the season-loss popup.
                        if (l_OnGoingFixture.m_FixtureStatus == CFixtures.EFixtureStatus.International)
                        {
                            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, CreatedLoseInternationalGenericPopup);
                        }
                        else
                        {
                            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, CreatedLoseSeasonGenericPopup);
                        }
                    }

                    // This check is separate from the popup chain, so the world tour objective
                    // advances on an international win even when the new-season popup was the one
                    // shown.
                    if (l_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.WIN && l_OnGoingFixture.m_FixtureStatus == CFixtures.EFixtureStatus.International)
                    {
                        CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.WorldTour);
                    }
                }
            }

            if (m_CurrentTourData != null)
            {
                // Progress is saved before the FTUE and map branches, and before
                // m_bJustCompletedResult is cleared below.
                m_CurrentTourData.saveWorldTourData();
            }

            PlayScreenTransitionSound();
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);

            DebugUtils.Log("2-CGameSettings.NextPressedAfterCompletingFTUE = " + CGameSettings.NextPressedAfterCompletingFTUE, 0, DebugCategory.ALL);
            // Right after the first-time user experience, a wait page is shown, the profile is
            // pushed to the server, and the flag is cleared so this branch runs once. This branch
            // does not clear m_IsNewSeasonUnlocked and does not reset a lost fixture.
            if (CGameSettings.NextPressedAfterCompletingFTUE)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);

                Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC);

                CGameSettings.NextPressedAfterCompletingFTUE = false;
                this.OnSuccessfullSaveFTUECompleteToServer();
            }
            else
            {
                CurrentGameMode = CGameFSM.EGameMode.WorldTour;

                // Resetting confusion here if season has just completed or any match is won
                if (m_IsNewSeasonUnlocked)
                {
                    m_IsNewSeasonUnlocked = false;
                }
                else if (l_OnGoingFixture != null)
                {
                    if (l_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.WIN || l_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.LOOSE)
                    {
                        // Only a loss resets the fixture so it can be replayed. A win keeps its
                        // statuses and points. The reset runs before m_bJustCompletedResult is set
                        // to NONE, because that test depends on it.
                        if (l_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.LOOSE)
                        {
                            // this is reset the lose fixture to not played mode.
                            ResetCurrentFixture();
                        }
                    }
                }
                TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
            }

            if (l_OnGoingFixture != null)
            {
                // The result is cleared in both branches, so a later Next press does not show the
                // same popups again.
                l_OnGoingFixture.m_bJustCompletedResult = CFixtures.EFixtureCompletedStatus.NONE;
            }
        }
        else
        {
            // Outside world tour mode, a won world cup resets the world cup user data. Otherwise
            // the game goes back to fixture selection.
            if (m_WorldCupWon)
            {
                this.ResetWorldCupUserData(true);
            }
            else
            {
                TransitionTo(CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE);
            }
        }
    }
    #endregion

    #region CardDeckManagement
    public void CardDeckmanagementBackButtonClicked()
    {
        ChangeStateToMainMenu();
    }

    public void CardDeckManagementButtonHandler()
    {

    }
    #endregion

    #region Quit Game

    /// <summary>
    /// Values are implicit after None = 0, so CantShowDailyObjectives is 1 and DLCLoadingError is
    /// 7.
    /// </summary>
    public enum ErrorPopupType
    {
        None = 0,
        CantShowDailyObjectives,
        LostInternetConnectivity,
        InvalidToken,
        InvalidData,
        DLCDownloadError,
        DLCParsingError,
        DLCLoadingError,

    }

    /// <summary>
    /// Reads and writes m_errorPopupType. The popup handlers below set it to record which error is
    /// on screen.
    /// </summary>
    public ErrorPopupType ErrorType { get { return m_errorPopupType; } set { m_errorPopupType = value; } }
    #endregion

    #region Login
    /// <summary>
    /// These handlers receive the generic popup page and fill it in. The "as" cast yields null if
    /// another page type is passed.
    /// </summary>
    public void OnLoginAccount(CUIPage aPage)
    {
        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;
        l_PopUpPage.ShowPopUp("Please Wait Logging In Account", CGenericPopupPage.eMessageType.Loading, "Logging In", CGenericPopupPage.EPopupId.Popup1);

        HideHintText();
    }

    public void OnLoginAccountInternetConnectionLost(CUIPage aPage)
    {
        DebugUtils.LogError("Internet Connectivity Lost Popup called");

        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;
        l_PopUpPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Internet Connectivity Lost", CGenericPopupPage.EPopupId.Popup1);
        // The retry setup is called after ShowPopUp has filled the message.
        l_PopUpPage.OnInternetConnectionLostRetry();

        HideHintText();
    }

    public void OnLoginAccountError(CUIPage aPage)
    {
        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;

        // The message depends on m_ErrorCodeLogin. Only the 2002 case uses the login-related popup
        // ID and posts a game-action event. Unknown codes show their number in the text.
        if (m_ErrorCodeLogin == 2002)
        {
            l_PopUpPage.ShowPopUp("The username or password you entered is incorrect. Please try again.", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.PopUpLoginRelated);
            Singleton<CDMOEventPost>.Instance.PostGameActions("Login", "LogingIn", "Password", string.Empty, "0", "0");
        }
        else if (m_ErrorCodeLogin == 2005)
        {
            l_PopUpPage.ShowPopUp("A user is registered with this E-mail.", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);
        }
        else
        {
            l_PopUpPage.ShowPopUp("Unknown Error - " + m_ErrorCodeLogin.ToString(), CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);
        }

        HideHintText();
    }

    public void OnCreateAccountPopUp(CUIPage aPage)
    {
        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;
        l_PopUpPage.ShowPopUp("Please Wait Registering Account", CGenericPopupPage.eMessageType.Loading, "Registering", CGenericPopupPage.EPopupId.Popup1);

        HideHintText();
    }

    /// <summary>
    /// ErrorType is set to InvalidData for every registration failure, whichever message is shown.
    /// </summary>
    public void OnRegisterFailed(CUIPage aPage)
    {
        ErrorType = ErrorPopupType.InvalidData;

        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;

        // SDK user response codes
        if (m_RegisterUserErrorCode == 2001)
        {
            l_PopUpPage.ShowPopUp("Entered Username is already registered", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);

        }
        else if (m_RegisterUserErrorCode == 2005)
        {
            l_PopUpPage.ShowPopUp("Entered email id is already registered", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);
        }
        else if (m_RegisterUserErrorCode == 6001)
        {
            l_PopUpPage.ShowPopUp("Network Not available", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);
        }
        else if (m_RegisterUserErrorCode == 6002)
        {
            l_PopUpPage.ShowPopUp("Network Busy. Please try again", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);
        }
        else if (m_RegisterUserErrorCode == 6003)
        {
            l_PopUpPage.ShowPopUp("Abusive words not allowed in username", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);
        }
        else
        {
            l_PopUpPage.ShowPopUp("Register Account Failed \nPlease Enter Valid Details", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);
        }


        // The analytics event includes the raw error code, so unknown codes are reported too.
        Singleton<CDMOEventPost>.Instance.PostGameActions("ftue", "504_ftue_register_error_popup", "Failed_" + m_RegisterUserErrorCode, string.Empty, "0", "0");

        HideHintText();
    }

    public void OnForgotPasswordClick(CUIPage aPage)
    {
        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;
        l_PopUpPage.ShowPopUp("Please Wait While we send you \nReset Password Mail", CGenericPopupPage.eMessageType.Loading, "Forgot Password", CGenericPopupPage.EPopupId.Popup1);
        HideHintText();
    }

    public void OnForgotPasswordSuccessful(CUIPage aPage)
    {
        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;
        l_PopUpPage.ShowPopUp("Mail Sent", CGenericPopupPage.eMessageType.Info, "Forgot Password", CGenericPopupPage.EPopupId.Popup1);
        HideHintText();
    }

    public void OnForgotPasswordFailed(CUIPage aPage)
    {
        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;
        l_PopUpPage.ShowPopUp("Invalid Username", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);
        HideHintText();
    }

    public void OnForgotPasswordUserOffline(CUIPage aPage)
    {
        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;
        l_PopUpPage.ShowPopUp("Internet Connection is not available", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.Popup1);
        HideHintText();
    }

    public void OnNoLoginFound(CUIPage aPage)
    {
        CGenericPopupPage l_PopUpPage = aPage as CGenericPopupPage;
        l_PopUpPage.ShowPopUp("Please login first to continue", CGenericPopupPage.eMessageType.Info, "Login", CGenericPopupPage.EPopupId.Popup1);
        HideHintText();
    }
    #endregion

    #region Generic POPUP
    /// <summary>
    /// The passed page is ignored and the existing generic popup is looked up instead. If none
    /// exists, one is added, with the plain connectivity method as its callback.
    /// </summary>
    public void SetPopupForLossOfInternetConnectivityOrLoggedOff(CUIPage aPage = null)
    {
        aPage = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GENERIC_POPUP);

        if (aPage != null)
        {
            // ErrorType is set only when a popup page is found. The add-page path leaves it to the
            // callback.
            ErrorType = ErrorPopupType.LostInternetConnectivity;
            (aPage as CGenericPopupPage).ShowPopUp("You are not connected to Internet or you got logged off. Kindly Check your internet Connection and login again", CGenericPopupPage.eMessageType.Error, "Internet Connectivity Lost ", CGenericPopupPage.EPopupId.Popup1);
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, SetGenericPopupForLossOfInternetConnectivity);
        }

        HideHintText();
    }

    /// <summary>
    /// Same lookup as above, but this one passes itself as the AddPage callback when no popup page
    /// exists yet.
    /// </summary>
    public void SetGenericPopupForLossOfInternetConnectivity(CUIPage aPage = null)
    {
        aPage = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GENERIC_POPUP);

        if (aPage != null)
        {
            ErrorType = ErrorPopupType.LostInternetConnectivity;
            (aPage as CGenericPopupPage).ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Internet Connectivity Lost ", CGenericPopupPage.EPopupId.Popup1);
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, SetGenericPopupForLossOfInternetConnectivity);
        }

        HideHintText();
    }

    public void OnShowQuitGamePopup(CUIPage aPage)
    {
        // The main menu asks plainly. Any other state warns that progress is not saved before
        // quitting.
        if (CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
        {
            (aPage as CGenericPopupPage).ShowPopUp("Do you want to Quit Game?", CGenericPopupPage.eMessageType.Info, "Quit Game ?", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Quit);
        }
        else
        {
            (aPage as CGenericPopupPage).ShowPopUp("Game does not save your progress, Are you sure you want to quit ?", CGenericPopupPage.eMessageType.Info, "Quit Game ?", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Quit);
        }

        HideHintText();
    }

    public void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        // The popup is removed before the current state is notified, so the state's handler sees
        // it gone.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);

        // While the quit popup is up, the current state is not notified, and the quit happens
        // below instead.
        if (CurrentState != null && m_ShowQuitGamePopUp == false)
        {
            CurrentState.OnGenericPopupOkClicked(a_PopUpId);
        }

        if (m_ErrorCodeLogin == 2002 ||   //invalid login details
            m_ErrorCodeLogin == 8001)       // fake trial account
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
        }

        // Quitting is the last step, after any login page has been queued.
        if (m_ShowQuitGamePopUp)
        {
            CGameFSM.Instance.OnGameQuit();
        }
    }

    public void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        // Cancel also reopens the login page for these codes, the same as OK.
        if (m_ErrorCodeLogin == 2002 ||     //invalid login details
            m_ErrorCodeLogin == 8001)       // fake trial account
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
        }

        if (m_ShowQuitGamePopUp)
        {
            // Cancelling the quit popup removes the quit-specific page, unpauses, and restores the
            // time scale saved when the popup paused the match.
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_GAME_QUIT_POPUP);
            PauseGame = false;
            Time.timeScale = m_TimeScaleOnQuitToMatchPopupPause;
            m_ShowQuitGamePopUp = false;
        }
        else
        {
            // Every other cancel removes the generic popup and forwards the popup ID to the
            // current state.
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);

            if (CurrentState != null)
            {
                CurrentState.OnGenericPopupCancelClicked(a_PopUpId);
            }
        }
    }

    public void OnGenericPopupRetryClicked()
    {
        CGenericPopupPage l_PopUpPage = (CGenericPopupPage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GENERIC_POPUP);

        // Retry and cancel are hidden so they cannot be pressed again while the retry spinner
        // runs.
        l_PopUpPage.m_RetryButton.SetActive(false);
        l_PopUpPage.m_CancleButton.SetActive(false);

        // The coroutine is started by its method name, so the string must match ShowRetryLoading
        // exactly, and the popup page is passed as its argument.
        StartCoroutine("ShowRetryLoading", l_PopUpPage);
    }

    /// <summary>
    /// Shows the loading indicator for two seconds, hides the popup, and treats the retry as an OK
    /// on Popup1. It then repeats the score or world cup update if the results screen was showing.
    /// </summary>
    IEnumerator ShowRetryLoading(CGenericPopupPage aPage)
    {
        aPage.m_RetryLoading.SetActive(true);
        // WaitForSeconds uses scaled time, so the two-second wait stretches or pauses with
        // Time.timeScale.
        yield return new WaitForSeconds(2);
        aPage.m_RetryLoading.SetActive(false);
        aPage.HidePage();

        if (CurrentState != null)
        {
            CurrentState.OnGenericPopupOkClicked(CGenericPopupPage.EPopupId.Popup1);
        }

        //NetworkCallRetry
        if (CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE)
        {
            if (CurrentGameMode == CGameFSM.EGameMode.WorldTour)
            {
                if (Singleton<UserManager>.Instance.IsLoggedin)
                {
                    // For a logged-in world tour player, the match score is added to the stored
                    // local score. Each retry adds it again.
                    Singleton<ScoreManager>.Instance.UserLocalScore = Singleton<ScoreManager>.Instance.UserLocalScore + Singleton<ScoreManager>.Instance.Score;
                }
            }
            else if (CurrentGameMode == CGameFSM.EGameMode.WorldCup)
            {
                // In world cup mode, the world cup data update is sent again.
                Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC);
            }
        }
    }
    #endregion

    #region Keeper Stupmming Run Out Animation
    /// <summary>
    /// Works out which area the wicketkeeper must run to from the ball's collision point, stores it
    /// in CGameSettings, and then starts the keeper's running state.
    /// </summary>
    internal void OnWicketkeeperRunState()
    {
        // Vector3.zero converts implicitly to a Vector2 zero.
        Vector2 a_vecBallDirection = Vector3.zero;
        // Vector3.Angle returns degrees from 0 to 180 between the stump position and the collision
        // point, each taken as a vector from the world origin.
        float aAngle = Vector3.Angle(CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position, ModuleHandler.GetFieldingAIData().CollisionPoint);
        if (CGameSettings.m_bBallHit)
        {
            // After a bat hit, the direction comes from the hit data's x and y.
            a_vecBallDirection = new Vector2(ModuleHandler.GetBallBatHitdata().m_vecDirection.x, ModuleHandler.GetBallBatHitdata().m_vecDirection.y);
        }
        else
        {

            // With no hit, the collision point is normalised and its x and z (the ground plane)
            // give the direction.
            Vector3 actualposition = ModuleHandler.GetFieldingAIData().CollisionPoint;
            actualposition.Normalize();
            a_vecBallDirection = new Vector2(actualposition.x, actualposition.z);

        }

        DebugUtils.Log("~~~~~~~~~ aAngle : " + aAngle + " Position : " + a_vecBallDirection.x + "," + a_vecBallDirection.y, 0, DebugCategory.ALL);

        // An angle of 125 or more is the front band, and 45 or less is the back band. Within each
        // band, the sign of x picks left or right. For example, 130 degrees with x -0.3 gives
        // FrontLeftArea.
        if (aAngle >= 125)
        {
            if (a_vecBallDirection.x < 0)
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.FrontLeftArea;
            }
            else
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.FrontRightArea;
            }
        }
        else if (aAngle <= 45)
        {
            if (a_vecBallDirection.x < 0)
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.BackLeftArea;
            }
            else
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.BackRightArea;
            }
        }
        else
        {
            // Between 45 and 125 degrees, only x from 0.5 to 1 counts as the right side. For
            // example, 90 degrees with x 0.4 still gives LeftSideArea.
            if (a_vecBallDirection.x >= 0.5 && a_vecBallDirection.x <= 1)
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.RightSideArea;
            }
            else
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.LeftSideArea;
            }
        }

        // The state changes only after m_eWKBallHitArea has been written.
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperRunningState);
    }

    #endregion
    
    #region Set Net Data
    /// <summary>
    /// Stores the nets session's batsman and bowler choices. GetBowlerModelForNets reads only the
    /// stored bowler type, so this must run first.
    /// </summary>
    public void SetNetsData(CPlayerModel.EPlayerHandness aBatsmanHand, CIGModelPlayer.EPlayerTier aBatsmanTier, CPlayerModel.EPlayerHandness aBowlerHand, CIGModelPlayer.EPlayerTier aBowlerTier, CIGModelPlayer.EBowlerType aBowlerType)
{
    m_NetsBowlerHanded = aBowlerHand;
    m_NetsBowlerTier = aBowlerTier; 
    m_NetsBowlerType = aBowlerType;

    m_NetsBatsmanHanded = aBatsmanHand;
    m_NetsBatsmanTier = aBatsmanTier;
}

    public CIGModelPlayer GetBowlerModelForNets()
    {
        CIGModelPlayer l_ReturnModel = null;
        // Each bowler type maps to the first player of that kind in PlayerData. Any other type
        // returns null.
        switch (m_NetsBowlerType)
{
case CIGModelPlayer.EBowlerType.Fast:
    l_ReturnModel = Instance.PlayerData.GetFirstFastBowler();
    break;
case CIGModelPlayer.EBowlerType.Medium:
    l_ReturnModel = Instance.PlayerData.GetFirstMediumFastBowler();
    break;
case CIGModelPlayer.EBowlerType.LegSpin:
    l_ReturnModel = Instance.PlayerData.GetFirstLegSpinBowler();
    break;
case CIGModelPlayer.EBowlerType.OffSpin:
    l_ReturnModel = Instance.PlayerData.GetFirstOffSpinBowler();
    break;
}
        return l_ReturnModel;
    }
    #endregion
    
    #region Reset Season
    public void ResetSeason()
    {
        // This needs a non-null ongoing season; every fixture's teams go back to not played, and
        // its points and matches played to zero.
        foreach (CFixtures l_CFixture in m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures)
        {
            foreach (CWorldTourTeam l_CFixtureTeam in l_CFixture.m_lstOfTeam)
            {
                l_CFixtureTeam.m_MatchStatus = CWorldTourTeam.EMatchStatus.NotPlayed;
            }

            l_CFixture.UserPointForFixture = 0;
            l_CFixture.m_MatchPlayed = 0;
        }

        // The season is nulled only after its fixtures have been reset, because the loop above
        // reads it.
        m_CurrentTourData.Tour.OnGoingSeason = null;

        // The profile update and save run last, so they see the cleared season.
        UpdateProCricketUserProfile();
        m_CurrentTourData.saveWorldTourData();

    }

    /// <summary>
    /// Unlike ResetSeason, this keeps m_MatchPlayed and the season, resetting only team statuses
    /// and user points on the current fixture. The profile update and tour save run even when there
    /// is no current fixture, so m_CurrentTourData must be non-null.
    /// </summary>
    public void ResetCurrentFixture()
    {
        CFixtures l_ResultFixtureInfo = GetCurrentPlayingFixture();

        if (l_ResultFixtureInfo != null)
        {
            foreach (CWorldTourTeam l_CFixtureTeam in l_ResultFixtureInfo.m_lstOfTeam)
            {
                l_CFixtureTeam.m_MatchStatus = CWorldTourTeam.EMatchStatus.NotPlayed;
            }

            l_ResultFixtureInfo.UserPointForFixture = 0;
        }
        UpdateProCricketUserProfile();
        UpdateWorldTourData();
        m_CurrentTourData.saveWorldTourData();
    }

    #endregion
}
