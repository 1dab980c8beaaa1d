/*
 * Drives the World Cup for the game FSM and holds a set of smaller FSM helpers. Season 0 of the
 * World Cup tour keeps four fixtures: group (0), qualifiers (1), semifinals (2) and final (3). In
 * each fixture, -1 marks an empty team slot or an undecided winner. WorldCupSetMatchData is the
 * entry point. It uses the played-match counter (6, 7, 8 or 9) to simulate the AI matches first,
 * then fills the next stage from the winners, sets m_WorldCupLost or m_WorldCupWon, and saves the
 * World Cup data. The rest covers the starter-pack page chain after login, splitting an old save
 * file into two local JSON files, the campaign timer and assorted UI and gameplay hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

//This class is the Game FSM
public partial class CGameFSM : CFSM
{
    /// <summary>
    /// Runs only when the counter is 6. It ranks two fixed pools of seven team IDs and ends the cup
    /// for the user if the user's team is outside the top four of both pools. Otherwise it seeds
    /// the four qualifier slots by crossing the pools, so the best of one pool meets the fourth of
    /// the other.
    /// </summary>
    public void WorldCupFillQualifiersFromGroupResults()
    {

        if (m_UserNoOfMatchecsPlayed != 6)
        {
            return;
        }

        CFixtures _nxtFixture = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1];

        // Between them the two pools cover team IDs 1 to 14, seven per side.
        List<int> teamAIDs = new List<int> { 4, 5, 6, 7, 3, 12, 14 };
        List<int> teamBIDs = new List<int> { 10, 1, 2, 11, 8, 9, 13 };
       
        Dictionary<int, TeamDetails> teamA = GetTeamDetails(teamAIDs);
        // SortInDescending takes the dictionary by ref, and the code below reads entries by
        // position with ElementAt, so positions 0 to 3 are treated as the top four.
        SortInDescending(ref teamA);

        Dictionary<int, TeamDetails> teamB = GetTeamDetails(teamBIDs);
        SortInDescending(ref teamB);

        bool shouldCont = false;

        // Checks ranks 0 to 3 of both pools at each step, so each pool must hold at least four
        // entries or ElementAt throws.
        for (int i = 0; i < 4; i++)
        {
            if (teamA.ElementAt(i).Key == UserTeamID || teamB.ElementAt(i).Key == UserTeamID)
            {
                shouldCont = true;
                break;
            }
        }

        if (shouldCont == false)
        {
            m_WorldCupLost = true;
            return;
        }

        // Seeding by rank: slot 0 is A1 v B4, slot 1 is A2 v B3, slot 2 is A3 v B2 and slot 3 is
        // A4 v B1. Only the team IDs are written here; winners stay as they were reset.
        _nxtFixture.m_lstOfTeam[0].m_team1ID = teamA.ElementAt(0).Key;
        _nxtFixture.m_lstOfTeam[0].m_team2ID = teamB.ElementAt(3).Key;

        _nxtFixture.m_lstOfTeam[1].m_team1ID = teamA.ElementAt(1).Key;
        _nxtFixture.m_lstOfTeam[1].m_team2ID = teamB.ElementAt(2).Key;

        _nxtFixture.m_lstOfTeam[2].m_team1ID = teamA.ElementAt(2).Key;
        _nxtFixture.m_lstOfTeam[2].m_team2ID = teamB.ElementAt(1).Key;

        _nxtFixture.m_lstOfTeam[3].m_team1ID = teamA.ElementAt(3).Key;
        _nxtFixture.m_lstOfTeam[3].m_team2ID = teamB.ElementAt(0).Key;


    }
    /// <summary>
    /// Runs only when the counter is 7, after the qualifier results are in. Semifinal slot 0 takes
    /// the winners of qualifier slots 0 and 1, and slot 1 takes the winners of slots 2 and 3. If
    /// WorldCup_PlayerTeamID appears in neither semifinal, the cup is marked lost.
    /// </summary>
    public void WorldCupFillSemifinalsFromQualifierResults()
    {

        if (m_UserNoOfMatchecsPlayed != 7)
        {
            return;
        }

        CFixtures _tempQualifierFixture = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1];
        CFixtures _nxtFixture = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2];

        _nxtFixture.m_lstOfTeam[0].m_team1ID = _tempQualifierFixture.m_lstOfTeam[0].m_winningTeamID;
        _nxtFixture.m_lstOfTeam[0].m_team2ID = _tempQualifierFixture.m_lstOfTeam[1].m_winningTeamID;
        // Clearing the winner to -1 lets WorldCupSetAIMatchResults, at counter 8, treat this
        // semifinal as unplayed and roll it.
        _nxtFixture.m_lstOfTeam[0].m_winningTeamID = -1;

        _nxtFixture.m_lstOfTeam[1].m_team1ID = _tempQualifierFixture.m_lstOfTeam[2].m_winningTeamID;
        _nxtFixture.m_lstOfTeam[1].m_team2ID = _tempQualifierFixture.m_lstOfTeam[3].m_winningTeamID;
        _nxtFixture.m_lstOfTeam[1].m_winningTeamID = -1;

        bool found_player = false;
        // The continue statements do not end the loop early. Once found_player is set it stays
        // true, so a match in any slot counts.
        foreach (CWorldTourTeam e in _nxtFixture.m_lstOfTeam)
        {
            if (e.m_team1ID == Instance.WorldCup_PlayerTeamID)
            {
                found_player = true;
                continue;
            }
            else if (e.m_team2ID == Instance.WorldCup_PlayerTeamID)
            {
                found_player = true;
                continue;
            }
        }

        if (found_player == false)
        {
            m_WorldCupLost = true;
            return;
        }
    }

    /// <summary>
    /// Runs only when the counter is 8. The winners of the two semifinals fill the single final
    /// slot, its winner is reset to -1, and the user is out if WorldCup_PlayerTeamID is in neither
    /// side.
    /// </summary>
    public void WorldCupFillFinalsFromSemifinalResults()
    {

        if (m_UserNoOfMatchecsPlayed != 8)
        {
            return;
        }

        CFixtures _tempSemifinalFixture = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2];
        CFixtures _nxtFinalFixture = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[3];

        _nxtFinalFixture.m_lstOfTeam[0].m_team1ID = _tempSemifinalFixture.m_lstOfTeam[0].m_winningTeamID;
        _nxtFinalFixture.m_lstOfTeam[0].m_team2ID = _tempSemifinalFixture.m_lstOfTeam[1].m_winningTeamID;
        _nxtFinalFixture.m_lstOfTeam[0].m_winningTeamID = -1;

        if (_nxtFinalFixture.m_lstOfTeam[0].m_team1ID != Instance.WorldCup_PlayerTeamID && _nxtFinalFixture.m_lstOfTeam[0].m_team2ID != Instance.WorldCup_PlayerTeamID)
        {
            m_WorldCupLost = true;
            return;
        }
    }
    /// <summary>
    /// Compares the final's winner with UserTeamID. Any other value sets the cup as lost, including
    /// -1 when the final is still undecided; only a match sets it as won.
    /// </summary>
    public void WorldCupUserFinalResult()
    {
        CFixtures _tempFinalFixtures = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[3];

        if (_tempFinalFixtures.m_lstOfTeam[0].m_winningTeamID != UserTeamID)
        {
            m_WorldCupLost = true;
            return;
        }
        m_WorldCupWon = true;
    }
    /// <summary>
    /// Callback for the popup page. It shows the win message and hides the cancel button, so the
    /// popup offers a single way to close it.
    /// </summary>
    void GenerateWorldCupWinPopup(CUIPage a_Page)
    {
        ((a_Page as CGenericPopupPage)).ShowPopUp("You Won The WorldCup", CGenericPopupPage.eMessageType.Info, "WON", CGenericPopupPage.EPopupId.Popup2, CGenericPopupPage.EPopupType.Other);
        ((a_Page as CGenericPopupPage)).m_CancleButton.SetActive(false);
    }
    /// <summary>
    /// AddPage is handed GenerateWorldCupWinPopup as the callback that receives the created page.
    /// </summary>
    public void WorldCupWinPopup()
    {
        CUIManager.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, GenerateWorldCupWinPopup);
    }
    void GenerateWorldCupLosePopup(CUIPage a_Page)
    {
        ((a_Page as CGenericPopupPage)).ShowPopUp("You Lost The World Cup", CGenericPopupPage.eMessageType.Info, "LOST", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
        ((a_Page as CGenericPopupPage)).m_CancleButton.SetActive(false);
        // Building the lose popup also resets the user's World Cup data, passing false.
        ResetWorldCupUserData(false);
    }
    public void WorldCupLostPopup()
    {
        CUIManager.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, GenerateWorldCupLosePopup);
    }
    
    /// <summary>
    /// Clears only the winners in the group fixture, so its pairings survive. In the qualifier,
    /// semifinal and final fixtures, both team IDs and the winner are reset to -1 so they can be
    /// refilled stage by stage.
    /// </summary>
    public void SetInitialQulifiersSemifinalsAndFinalsData()
    {
        foreach (CWorldTourTeam _CWorldTourTeam in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam)
        {
            _CWorldTourTeam.m_winningTeamID = -1;
        }
        CFixtures _WorldCup_QualifierStage = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1];
        CFixtures _WorldCup_SemifinalStage = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2];
        CFixtures _WorldCup_FinalStage = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[3];

        foreach (CWorldTourTeam _CWorldTourTeam in _WorldCup_QualifierStage.m_lstOfTeam)
        {
            _CWorldTourTeam.m_team1ID = -1;
            _CWorldTourTeam.m_team2ID = -1;
            _CWorldTourTeam.m_winningTeamID = -1;
        }

        foreach (CWorldTourTeam _CWorldTourTeam in _WorldCup_SemifinalStage.m_lstOfTeam)
        {
            _CWorldTourTeam.m_team1ID = -1;
            _CWorldTourTeam.m_team2ID = -1;
            _CWorldTourTeam.m_winningTeamID = -1;
        }

        foreach (CWorldTourTeam _CWorldTourTeam in _WorldCup_FinalStage.m_lstOfTeam)
        {
            _CWorldTourTeam.m_team1ID = -1;
            _CWorldTourTeam.m_team2ID = -1;
            _CWorldTourTeam.m_winningTeamID = -1;
        }
    }
    /// <summary>
    /// The order matters. The AI results for the current stage are rolled first, so the fill step
    /// reads complete winners. For example, at counter 7 the qualifier winners exist before the
    /// semifinals copy them. The updated data is then saved through StorageManager.
    /// </summary>
    public void WorldCupSetMatchData()
    {

        WorldCupSetAIMatchResults();

        // Each counter value triggers at most one fill step. At counter 9 only the user's final
        // result is checked.
        if (m_UserNoOfMatchecsPlayed == 6)
        {
            WorldCupFillQualifiersFromGroupResults();
        }

        if (m_UserNoOfMatchecsPlayed == 7)
        {
            WorldCupFillSemifinalsFromQualifierResults();
        }

        if (m_UserNoOfMatchecsPlayed == 8)
        {
            WorldCupFillFinalsFromSemifinalResults();
        }

        if (m_UserNoOfMatchecsPlayed == 9)
        {
            WorldCupUserFinalResult();
        }
        StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);

    }
    /// <summary>
    /// Chooses a fixture by counter: 6 or less uses the group, 7 the qualifiers, 8 the semifinals,
    /// and higher values roll nothing. It skips the user's own match and any slot with a -1 team,
    /// and rolls a weighted winner only where the winner is still -1.
    /// </summary>
    public void WorldCupSetAIMatchResults()
    {

        if (m_UserNoOfMatchecsPlayed <= 6)
        {
            foreach (CWorldTourTeam _CWorldTourTeam in Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam)
            {
                // In the group stage, reaching the user's undecided match stops the whole loop, so
                // AI matches listed after it stay undecided until a later call. A user match that
                // is already decided is simply skipped.
                if (_CWorldTourTeam.m_team1ID == UserTeamID || _CWorldTourTeam.m_team2ID == UserTeamID)
                {
                    if (_CWorldTourTeam.m_winningTeamID == -1)
                        break;
                    else
                        continue;
                }


                // A slot with a missing team is logged and left with a winner of -1.
                if (_CWorldTourTeam.m_team1ID == -1 || _CWorldTourTeam.m_team2ID == -1)
                {
                    DebugUtils.Log("Either of the team is NONE ", 0, DebugCategory.ALL);
                    continue;
                }


                if (_CWorldTourTeam.m_winningTeamID == -1)
                {
                    int _iWinningWeightA = _CWorldTourTeam.m_WinningWeightTeam1;
                    int _iTotalWinningWeight = _CWorldTourTeam.m_WinningWeightTeam2 + _iWinningWeightA;

                    // Random.Range with ints excludes the upper bound, so the roll is 0 to
                    // total-1, and team 1 wins on its weight of the total values. Example:
                    // weights 3 and 2 give team 1 the rolls 0..2 (3 of 5) and team 2 the rolls 3
                    // and 4.
                    int _tempRandomInt = UnityEngine.Random.Range(0, _iTotalWinningWeight);

                    if (_tempRandomInt >= 0 && _tempRandomInt < _iWinningWeightA)
                    {
                        _CWorldTourTeam.m_winningTeamID = _CWorldTourTeam.m_team1ID;
                    }
                    else
                    {
                        _CWorldTourTeam.m_winningTeamID = _CWorldTourTeam.m_team2ID;
                    }
                }
            }
        }
        else if (m_UserNoOfMatchecsPlayed == 7)
        {
            foreach (CWorldTourTeam _CWorldTourTeam in Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1].m_lstOfTeam)
            {
                // In the knockout stages the user's match is always skipped, whether or not it is
                // decided.
                if (_CWorldTourTeam.m_team1ID == UserTeamID || _CWorldTourTeam.m_team2ID == UserTeamID)
                {
                    continue;
                }


                else if (_CWorldTourTeam.m_team1ID == -1 || _CWorldTourTeam.m_team2ID == -1)
                {
                    DebugUtils.Log("Either of the team is NONE ", 0, DebugCategory.ALL);
                    continue;
                }


                else if (_CWorldTourTeam.m_winningTeamID == -1)
                {
                    int _iWinningWeightA = _CWorldTourTeam.m_WinningWeightTeam1;
                    int _iTotalWinningWeight = _CWorldTourTeam.m_WinningWeightTeam2 + _iWinningWeightA;

                    // Same weighted roll as in the group stage: the result lies in 0..total-1 and
                    // team 1 wins on the values below its own weight.
                    int _tempRandomInt = UnityEngine.Random.Range(0, _iTotalWinningWeight);

                    if (_tempRandomInt >= 0 && _tempRandomInt < _iWinningWeightA)
                    {
                        _CWorldTourTeam.m_winningTeamID = _CWorldTourTeam.m_team1ID;
                    }
                    else
                    {
                        _CWorldTourTeam.m_winningTeamID = _CWorldTourTeam.m_team2ID;
                    }
                }
            }
        }

        else if (m_UserNoOfMatchecsPlayed == 8)
        {
            foreach (CWorldTourTeam _CWorldTourTeam in Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2].m_lstOfTeam)
            {
                if (_CWorldTourTeam.m_team1ID == UserTeamID || _CWorldTourTeam.m_team2ID == UserTeamID)
                {
                    continue;
                }


                else if (_CWorldTourTeam.m_team1ID == -1 || _CWorldTourTeam.m_team2ID == -1)
                {
                    DebugUtils.Log("Either of the team is NONE ", 0, DebugCategory.ALL);
                    continue;
                }


                else if (_CWorldTourTeam.m_winningTeamID == -1)
                {
                    int _iWinningWeightA = _CWorldTourTeam.m_WinningWeightTeam1;
                    int _iTotalWinningWeight = _CWorldTourTeam.m_WinningWeightTeam2 + _iWinningWeightA;

                    // Same weighted roll as in the earlier stages; team 1 wins whenever the roll
                    // is below its weight.
                    int _tempRandomInt = UnityEngine.Random.Range(0, _iTotalWinningWeight);

                    if (_tempRandomInt >= 0 && _tempRandomInt < _iWinningWeightA)
                    {
                        _CWorldTourTeam.m_winningTeamID = _CWorldTourTeam.m_team1ID;
                    }
                    else
                    {
                        _CWorldTourTeam.m_winningTeamID = _CWorldTourTeam.m_team2ID;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Forwards the striker-end flag to the running control page, but only when the game UI manager
    /// and that page both exist.
    /// </summary>
    public void ConsecutiveRunHUD(bool a_StrikerEnd)
    {

        if (GameUIManager != null)
        {


            CRunningControlPage Ctemp = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage;
            if (Ctemp != null)
                Ctemp.ConsecutiveRun(a_StrikerEnd);
        }
    }
    /// <summary>
    /// Login is ignored during gameplay; from any other state the FSM moves to the login state.
    /// </summary>
    public void GoTOLogInState()
    {
        if (CurrentState.m_stateEvent != CGameState.StateEvents.GAMEPLAY_STATE)
        {
                TransitionTo(CGameState.StateEvents.LOGIN_STATE);
        }

    }
    /// <summary>
    /// Returns one season ID for each unlocked International fixture, so a season with two such
    /// fixtures appears twice. Null seasons and fixtures are skipped, and a null WorldTourData
    /// gives an empty list.
    /// </summary>
    public List<int> GetListOfInternationalTeamsUnlock()
    {

        List<int> lstTemp = new List<int>();

        if (WorldTourData != null)
        {
            foreach (CSeason _temp in WorldTourData.Tour.m_lstOfSeason)
            {
                if (_temp !=null)
                {
                    foreach (CFixtures _tempFix in _temp.m_lstOfFixtures)
                    {
                        if (_tempFix != null)
                        {
                            if (_tempFix.m_FixtureStatus == CFixtures.EFixtureStatus.International)
                            {
                                if (_tempFix.m_bLock == false)
                                {
                                    lstTemp.Add(_temp.m_iID);
                                }
                            }
                        }
                    }
                }
            }
        }
        return lstTemp;
    }
    /// <summary>
    /// Only on a PC build, every UILocalize under the object, inactive ones included, switches from
    /// key K to K_PC when that localization key exists. Keys with no _PC entry stay unchanged.
    /// </summary>
    void ChangeUITextBasedOnPlatform(GameObject a_UIObject)
    {
        if (a_UIObject != null && CDebugSettings.Instance.RunningForPCBuild)
        {
            Component[] temp = a_UIObject.GetComponentsInChildren(typeof(UILocalize), true);
            foreach (UILocalize c in temp)
            {
                string getKey = c.key + "_PC";
                if (Localization.Exists(getKey))
                {
                    c.key = getKey;
                }
            }
        }
    }
    public void CheckScreenResolution(CUIPage a_Page)
    {
    }
    public void CheckForConsecutiveOrCompleteRun(bool a_bIsStriker)
    {
        ModuleHandler.BatsmanModuleHandler.CheckForConsecutiveOrCompleteRun(a_bIsStriker);
    }
    /// <summary>
    /// During batting, once any one of the three batting FTUE states is complete, the striker's hit
    /// frame is pushed one frame later. For example, frame 12 becomes 13; otherwise 12 is returned.
    /// </summary>
    public int GetUpdatedBatsmanHitFrameNumber()
    {
        if (CGameSettings.IsPlayerBatting == true)
        {
            if (Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete) ||
                Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
                Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete))
            {
                return (GetStriker().m_currentShotData.m_HitFrameNumber + 1);
            }
        }

        return GetStriker().m_currentShotData.m_HitFrameNumber;
    }
    /// <summary>
    /// Closes the three login-related pages and starts the starter-pack chain. The tap page's
    /// listener opens the open page, whose creation removes the tap page, and its listener goes to
    /// the main menu.
    /// </summary>
    public void OnRegisterOK()
    {
        CUIManager.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
        CUIManager.Instance.RemovePage(CUIPage.EUIPageId.CREATE_ACCOUNT_PAGE);
        CUIManager.Instance.RemovePage(CUIPage.EUIPageId.LOGIN_PAGE);
        CUIManager.Instance.AddPage(CUIPage.EUIPageId.FTUE_STARTER_PACK_TAP, OnTapPageCreated);
    }

    /// <summary>
    /// A guest sees the starter-pack tap page only if the first cards have not been granted yet.
    /// </summary>
    public void OnGuestLoginOKOrCrossClick()
    {
        CUIManager.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
        CUIManager.Instance.RemovePage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS);

        // Check and show FTUE tap to open page
        if (CUserProfileRC.Instance.RCProfileData.FTUECardsGranted == false)
        {
            CUIManager.Instance.AddPage(CUIPage.EUIPageId.FTUE_STARTER_PACK_TAP, OnTapPageCreated);
        }
    }

    private void OnTapPageCreated(CUIPage page)
    {
        (page as CFTUEStarterPackTap).SetListener(TapToOpenClicked);
    }

    private void TapToOpenClicked()
    {
		// The cards are granted before the open page is requested, so they exist by the time that
		// page shows.
		Instance.GrantFirst11Cards();
        CUIManager.Instance.AddPage(CUIPage.EUIPageId.FTUE_STARTER_PACK_OPEN, OnOpenCreated);
    }

    private void OnOpenCreated(CUIPage page)
    {
        (page as CFTUEStarterPackOpen).SetListener(OpenClicked);
        // The tap page is removed only after the open page has been created and wired, so one of
        // the two pages is always on screen.
        CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_STARTER_PACK_TAP);
    }

    private void OpenClicked()
    {
        // Go to main menu
        ChangeStateToMainMenu();
        CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_STARTER_PACK_OPEN);
    }

    public void OnGameQuit()
    {
        Application.Quit();
    }
    
    /// <summary>
    /// Collects the Level4 World Cup SERIES reward and then the WIN reward, dropping any of EMPTY
    /// type, so the list holds 0 to 2 entries.
    /// </summary>
    public List<CReturnReward> getWorldcupWinRewards()
    {
        List<CReturnReward> temp_Rewards = new List<CReturnReward>();
        CReturnReward tempRew = Instance.m_RewardValues.GetReward(CIGTeam.ETeamLevelDifficulty.Level4, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.SERIES);


        if (tempRew.m_type != CReturnReward.RewardType.EMPTY)
        {
            temp_Rewards.Add(tempRew);
        }
        
        tempRew = Instance.m_RewardValues.GetReward(CIGTeam.ETeamLevelDifficulty.Level4, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.WIN);
        if (tempRew.m_type != CReturnReward.RewardType.EMPTY)
        {
            temp_Rewards.Add(tempRew);
        }
        return temp_Rewards;
    }
	public bool IsGuest
	{
		get { return m_IsGuest;}
		set { m_IsGuest = value; }
	}
    
    /// <summary>
    /// Reads the old save as JSON and copies each known key into a profile dictionary, a user-data
    /// dictionary or both (uid goes to both). Other keys, fbId included, are dropped. Each
    /// dictionary is written as JSON under persistentDataPath. Dictionary.Add throws on a repeated
    /// key, and the string cast throws on a value that is not a string.
    /// </summary>
    public void SplitDataFileWithRespectToNewFlow(string a_OldFilePath)
    {
        DebugUtils.Log("SplitDataFileWithRespectToNewFlow Called...!!!", 3, DebugCategory.ALL);

        JSON _tempOldJson = new JSON(File.ReadAllText(a_OldFilePath));

        Dictionary<string, string> _temp_Dict_UserProfile = new Dictionary<string, string>(); //For New Profile Data
        Dictionary<string, string> _temp_Dict_User_Data = new Dictionary<string, string>(); //For New User_Data

        for (int i = 0; i < _tempOldJson.CountofObjectArray; i++)
        {
            string _key = _tempOldJson.GetJsonObjectAtIndex(i).Key;
            switch (_key)
            {
                    //First the UID has to go into both local json files
                case "uid":
                    _temp_Dict_UserProfile.Add(_key, (string)_tempOldJson.GetJsonObjectAtIndex(i).Value);
                    _temp_Dict_User_Data.Add(_key, (string)_tempOldJson.GetJsonObjectAtIndex(i).Value);
                    break;

                    //Insert values directly into user_data
                case "pro2":
                case "storage2":
                case "dob2":
                case "season":
                case "fixture":
                case "fixtureTeam":
                case "WorldCup_UserInfo":
                case "WorldCup_GroupStage":
                case "WorldCup_QualifierStage":
                case "WorldCup_SemifinalStage":
                case "WorldCup_FinalStage":
                case "ach2":
                    _temp_Dict_User_Data.Add(_key, (string)_tempOldJson.GetJsonObjectAtIndex(i).Value);
                    break;

                    //Insert values directly into profile
                case "inv":
                case "pro1":
                case "pendingGiftCard":
                    _temp_Dict_UserProfile.Add(_key, (string)_tempOldJson.GetJsonObjectAtIndex(i).Value);
                    break;

                case "fbId": 
                    break;

                default:
                    break;
            }
        }

        //First for the profile...store it in local json
        if (_temp_Dict_UserProfile != null)
        {
            string _filePath = Application.persistentDataPath + "/UserProfileProCricket";
            string _jsonString = CUtilities.DictionaryToJson(_temp_Dict_UserProfile);

            // File.Create creates or empties the file, and the empty using block releases the
            // handle before WriteAllText opens it again.
            using (FileStream _fileStremObject = File.Create(_filePath))
            {
            }

			File.WriteAllText(_filePath, _jsonString);
        }

        //Then for the User_Data store it in local json
        if (_temp_Dict_User_Data != null)
        {
            string _filePath = Application.persistentDataPath + "/UserData";
            string _jsonString = CUtilities.DictionaryToJson(_temp_Dict_User_Data);

            using (FileStream _fileStremObject = File.Create(_filePath))
            {
            }

            File.WriteAllText(_filePath, _jsonString);

			// Both local update stamps for the current user name are set to "0".
			PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + Singleton<UserManager>.Instance.UserName, "0");
			PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + Singleton<UserManager>.Instance.UserName, "0");
        }
    }

    /// <summary>
    /// Regaining the network rebuilds all the Shephertz managers.
    /// </summary>
    void OnNetowrkGained(params object[] a_arrObjs)
    {
        ReinstantiateAllShephertzManager();
    }

    /// <summary>
    /// Parses the promo end time with format_date_time into the endTime field. With
    /// NoCurrentDateDefault, a time-only string gets DateTime.MinValue's date instead of today's.
    /// On a failed parse TryParseExact leaves endTime at DateTime.MinValue and the problem is only
    /// logged.
    /// </summary>
    public void InitialiseTimerForCampaign()
    {
        if (m_PromoValue != null)
        {
            bool isSuccess = DateTime.TryParseExact(m_PromoValue.m_endTime, format_date_time, null, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out endTime);
            if (isSuccess == false)
            {
                DebugUtils.Log("Campaign End Time is not valid for parsing -> " + m_PromoValue.m_endTime, 3, DebugCategory.ALL);
            }
        }
    }

    /// <summary>
    /// Returns an empty string when no promo is set; otherwise CGameTimer formats the time left
    /// until endTime.
    /// </summary>
    public string UpdateCampaignTimer()
    {
        if (Instance.m_PromoValue != null)
        {
            return CGameTimer.Instance.GetTimeLeftForPromo(endTime);
        }

        return String.Empty;
    }

    public void HideHintText()
    {
        // Hides the loading page's hint text only if that page is currently open.
        CUIPage temp = CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.GameLoading);
        if (temp != null)
        {
            ((temp as CLoadingPage).m_LoadingText).gameObject.SetActive(false);
        }
    }
    public void OnContinueVersusScreen()
    {
        TransitionTo(CGameState.StateEvents.TOSS_STATE);
    }
    /// <summary>
    /// Coroutine: it requests both stadium bundles, then yields one frame at a time until the
    /// upload manager reports the stadium as downloaded.
    /// </summary>
    public IEnumerator downloadStadium()
    {
        UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(CGameSettings.AppendPlatform("Stadium01"), Singleton<AssetBundleManager>.Instance.stadium01version);
        UploadManager.Instance.DownloadAssetBundleFromStreamingAsset(CGameSettings.AppendPlatform("Stadium02"), Singleton<AssetBundleManager>.Instance.stadium02version);
        while (UploadManager.Instance.isStadiumDownloaded == false)
        {
            yield return null;
        }
    }
    internal void KeepBowlerAwayFromUmpire()
    {
        // Moves the bowler to a fixed position, overwriting whatever position was set before.
        CGameFSM.ModuleHandler.BowlingModuleHandler.Bowler.BowlerPosition = new Vector3(-0.5f, 0, -16);
    }

    internal void ResetIsUserInGameBool()
    {
        CGameSettings.IsUserInGame = false;
    }

    internal void DestroyGameRelatedAssets()
    {
        // GameObject.Find returns only active objects, so an inactive stadium of this name is left
        // in place.
        GameObject stadium01 = GameObject.Find("stadium_opti_00");
        if (stadium01 != null)
        {
            GameObject.Destroy(stadium01);
        }
    }

    public void addWdsPoints(int points)
    {
		// Adds to the running total; a negative value lowers it.
		wdsTotalPoints += points;
    }
	void OnApplicationFocus(bool hasFocus){
	}
	/// <summary>
	/// pauseStatus is not read, so both pausing and resuming call this the same way. The pause
	/// button action runs only in gameplay, outside the batting entry state, and while the bowler
	/// is not bowling.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus){
		CInGameState temp = CInGameFSM.InGameFSM.GetCurrentState();
		if(CurrentState.m_stateEvent == CGameState.StateEvents.GAMEPLAY_STATE && temp.m_stateEvent != CInGameState.StateEvents.BattingEntryState && !isBowlerbowlling)
			OnPauseButtonClicked();
	}
    /// <summary>
    /// Clears the team milestone flags used by commentary, so each milestone can fire again.
    /// </summary>
    public void ResetCommentryVar()
    {
        teamhalfcentury = false;
        teamcentury = false;
        teamdoublecentury = false;
        teamtripelcentury = false;
    }
}
