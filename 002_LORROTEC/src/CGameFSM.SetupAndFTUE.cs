/*
 * Handles the game flow around World Tour results, the startup download-and-login chain, the
 * first-time user experience (FTUE) and a set of small menu, popup and network handlers. On
 * startup PostFilesDownloaded loads the essential asset bundles; AllEssAssetBundleDownloaded
 * either finishes at once on PC or starts the other bundles; AllOtherAssetBundleDownloaded then
 * clears the download flags and moves on to CheckForLocalLogin. World Tour results go through
 * SetWorldTourMatchData, which scores the current fixture and calls
 * CheckForFixtureWinOrLooseAndFixtureOrSeasonUnlock once every match in it has a result.
 * CheckForFTUE first reconciles the saved FTUE status with a PlayerPrefs flag, and
 * CheckForFTUEStatus then maps that status to the FTUE manager's state and to the next screen.
 */
using System.Collections.Generic;


using UnityEngine;


using Object = UnityEngine.Object;

public partial class CGameFSM : CFSM
{
    /// <summary>
    /// Records the user's result for the match whose ID equals MatchID in the ongoing fixture. It
    /// does nothing outside World Tour mode.
    /// </summary>
    public void SetWorldTourMatchData(CMatchDataVO a_userData, CMatchDataVO a_oppentmatchdata, CWorldTourTeam.EMatchStatus a_result)
    {

        if (CurrentGameMode == EGameMode.WorldTour)
        {
            // The reward is granted before the season, fixture and team lookups, so it is given
            // even when one of them is null and also when a match is replayed.
            Singleton<CRewardSystem>.Instance.GetRewardWorldTourMatch(a_result);

            if (m_CurrentTourData.Tour.OnGoingSeason!=null)
            {
                CFixtures tempFixtures = m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture;
                if (tempFixtures!=null)
                {
                    if(tempFixtures.m_lstOfTeam!=null)
                    {
                        foreach(CWorldTourTeam tempteam in tempFixtures.m_lstOfTeam)
                        {
                            // Only the entry whose m_iMatchID equals MatchID is touched, and the
                            // loop breaks after it, so at most one entry changes per call.
                            if(tempteam.m_iMatchID==MatchID)
                            {
                                // On a first result the match counts as played and scores 2 points
                                // for a win, 1 for a draw and 0 for a loss. For example, a
                                // three-match fixture with results W, D, L ends with
                                // UserPointForFixture 3 and m_MatchPlayed 3.
                                if(tempteam.m_MatchStatus==CWorldTourTeam.EMatchStatus.NONE)
                                {
                                    tempFixtures.m_MatchPlayed++;
                                tempteam.m_MatchStatus=a_result;
                                if(tempteam.m_MatchStatus==CWorldTourTeam.EMatchStatus.WIN)
                                {
                                    tempFixtures.UserPointForFixture+=2;
                                    tempFixtures.m_MatchWon++;
                                }
                                else if(tempteam.m_MatchStatus==CWorldTourTeam.EMatchStatus.DRAW)
                                {
                                    tempFixtures.UserPointForFixture++;
                                    tempFixtures.m_MatchDrawn++;
                                }
                                }
                                else
                                {
                                    // A replay of a recorded match can only improve the stored
                                    // result, and it adds the difference in points: LOSE to WIN
                                    // adds 2, while DRAW to WIN and LOSE to DRAW add 1. An equal
                                    // or worse result changes nothing, and m_MatchPlayed is never
                                    // incremented here, so each match is counted once.
                                    Debug.Log(a_result.ToString() + " : " + tempteam.m_MatchStatus.ToString());
                                    if(a_result == CWorldTourTeam.EMatchStatus.WIN && tempteam.m_MatchStatus == CWorldTourTeam.EMatchStatus.LOSE)
                                    {
                                        tempFixtures.UserPointForFixture += 2;
                                        tempteam.m_MatchStatus = a_result;

                                    }
                                    else if ((a_result == CWorldTourTeam.EMatchStatus.WIN && tempteam.m_MatchStatus == CWorldTourTeam.EMatchStatus.DRAW) || (a_result == CWorldTourTeam.EMatchStatus.DRAW && tempteam.m_MatchStatus == CWorldTourTeam.EMatchStatus.LOSE))
                                    {
                                        tempFixtures.UserPointForFixture++;
                                        tempteam.m_MatchStatus = a_result;
                                    }
                                }
                                break;
                            }
                        }
                        // The fixture is evaluated when the played count equals the number of team
                        // entries, meaning every match has a result. A replay of a finished
                        // fixture leaves the count unchanged, so the fixture is evaluated again
                        // with the improved points.
                        if(tempFixtures.m_MatchPlayed==tempFixtures.m_lstOfTeam.Count)
                        {
                            CheckForFixtureWinOrLooseAndFixtureOrSeasonUnlock(tempFixtures);
                        }
                        // The tour data is refreshed and saved whenever the team list exists, even
                        // when no entry matched MatchID.
                        UpdateWorldTourData();
                        m_CurrentTourData.saveWorldTourData();

                    }
                    else
                    {
                        DebugUtils.Log("Team is NULL", 0, DebugCategory.ALL);
                    }
                }
                else
                {
                    DebugUtils.Log("Fixture is NULL", 0, DebugCategory.ALL);
                }

            }
            else
            {
                DebugUtils.Log("Season is NULL", 0, DebugCategory.ALL);
            }

        }
    }

    /// <summary>
    /// Decides whether a finished fixture was won by comparing m_iUserPointForFixture with
    /// m_iMinimumPoints. A win unlocks the linked fixtures and seasons, and a loss only records
    /// LOOSE as the just-completed result.
    /// </summary>
    private void CheckForFixtureWinOrLooseAndFixtureOrSeasonUnlock(CFixtures a_FixtureCompleted)
    {
		// Reset on every call so the flag only reports a season unlocked by this evaluation.
		m_IsNewSeasonUnlocked = false;

        // Reaching the minimum exactly counts as a win: with a minimum of 4, results W, D, D give
        // 2+1+1 = 4 and win.
        if (a_FixtureCompleted.m_iUserPointForFixture >= a_FixtureCompleted.m_iMinimumPoints)
        {
            //won the fixture;
            if (!a_FixtureCompleted.m_bCompleted)
            {
                // The WIN result and the series reward are given only on the first completion; a
                // fixture that is already completed gets NONE, so repeat wins are not rewarded
                // again.
                a_FixtureCompleted.m_bJustCompletedResult = CFixtures.EFixtureCompletedStatus.WIN;
                a_FixtureCompleted.m_bCompleted = true;
                Singleton<CRewardSystem>.Instance.GetRewardWorldTourSeries();
            }
            else
            {
                a_FixtureCompleted.m_bJustCompletedResult = CFixtures.EFixtureCompletedStatus.NONE;
            }
            // Fixture unlocks run on every winning evaluation, but clearing m_bLock on a fixture
            // that is already open leaves it as it was.
            foreach (int tFixturesID in a_FixtureCompleted.m_lstOfFixturesUnlock)
            {
                foreach (CFixtures tempNextFixtures in m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures)
                {
                    if (tempNextFixtures.m_iID == tFixturesID)
                    {
                        tempNextFixtures.m_bLock = false;
                    }
                }
            }

            // A season sets m_IsNewSeasonUnlocked only if it was still locked, so a repeat win
            // does not report a new season. Unlocking a season also opens its first fixture.
            foreach (int tseasonID in a_FixtureCompleted.m_lstOfSeasonUnlock)
            {
                foreach (CSeason tempNextSeason in m_CurrentTourData.Tour.m_lstOfSeason)
                {
                    if (tempNextSeason.m_iID == tseasonID)
                    {
                        if (tempNextSeason.m_bLock)
                        {
                            tempNextSeason.m_bLock = false;
							m_IsNewSeasonUnlocked = true;
                            if (tempNextSeason.m_lstOfFixtures!=null && tempNextSeason.m_lstOfFixtures[0]!=null)
                            {
                                tempNextSeason.m_lstOfFixtures[0].m_bLock = false;
                            }
                        }
                    }

                }
            }
        }
        else
        {
            //lose the fixture
            a_FixtureCompleted.m_bJustCompletedResult = CFixtures.EFixtureCompletedStatus.LOOSE;
        }
    }

    #region FSM Implementation

	/// <summary>
	/// Always goes to the main menu, after the transition and button sounds.
	/// </summary>
	public void AchievementsPageNext()
	{
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03,1,1);
        this.ChangeStateToMainMenu();
	}

	/// <summary>
	/// Returns to the main menu or the profile page, depending on the previous state; from any
	/// other previous state the sounds play but no transition happens.
	/// </summary>
	public void AchievementsPageBack()
	{
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03,1,1);

        // PreviousState is read before any transition, so it still names the state that opened the
        // achievements page.
        if(PreviousState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
        {
            ChangeStateToMainMenu();
        }
        else if(PreviousState.m_stateEvent == CGameState.StateEvents.PROFILE_STATE)
        {
            TransitionTo(CGameState.StateEvents.PROFILE_STATE);
        }
        
	}

    /// <summary>
    /// The objectives are copied into a new list held in a field, because
    /// OnObjectivePopupPageCreated reads that field rather than the caller's list.
    /// </summary>
    internal void ShowObjectives(List<LORROTEC.Tuple<bool, CObjectiveNode>> aLstOfCompletedObjectiveToShow)
    {
        m_LstOfCompletedObjectiveToShow = new List<LORROTEC.Tuple<bool, CObjectiveNode>>();
        m_LstOfCompletedObjectiveToShow.AddRange(aLstOfCompletedObjectiveToShow);

        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.OBJECTIVE_POPUP_PAGE, OnObjectivePopupPageCreated);
    }

    /// <summary>
    /// The page is cast with as, so this expects the OBJECTIVE_POPUP_PAGE to be a
    /// CObjectivePopUpPage.
    /// </summary>
    private void OnObjectivePopupPageCreated(CUIPage page)
    {
        CObjectivePopUpPage aObjectivePopupPage = page as CObjectivePopUpPage;

        aObjectivePopupPage.ShowCompletedObjectives(m_LstOfCompletedObjectiveToShow);

        // The field is emptied after the popup has been given the objectives, so they are not
        // shown twice.
        m_LstOfCompletedObjectiveToShow.Clear();

    }

    /// <summary>
    /// Moves to the World Tour main map, passing false as the second argument of TransitionTo.
    /// </summary>
    public void NameYourTeamNext(string a_TeamName)
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03,1,1);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE, false);
    }

    /// <summary>
    /// Leaving team naming does not go to a fixed state; the login check decides where to go.
    /// </summary>
    public    void NameYourTeamBack()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03,1,1);
        PlayScreenTransitionSound();
        CheckIfLoggedInOrNot();
    }

	/// <summary>
	/// Only sets the flag; nothing here moves the flow on.
	/// </summary>
	public void DataDownloaded()
	{
		m_DataDownloaded = true;
	}
	/// <summary>
	/// Last step of the download chain on non-PC builds: it clears both download flags, removes the
	/// download popup and then tries to log in.
	/// </summary>
	public void AllOtherAssetBundleDownloaded()
	{
        DebugUtils.Log("All Other Asset Bundles Downloaded", 4, DebugCategory.ALL);
        Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles = false;
        Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles = false;
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP);
        CheckForLocalLogin();
    }

    /// <summary>
    /// On PC the game finishes loading right after the essential bundles and never loads the
    /// others. Other builds set the other-bundles flag before LoadOtherAssetBundle;
    /// AllOtherAssetBundleDownloaded is the method that clears it.
    /// </summary>
    public void AllEssAssetBundleDownloaded()
    {
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            postLoading();
            Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles = false;
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP);
        }
        else
        {
            Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles = true;
            Singleton<AssetBundleManager>.Instance.LoadOtherAssetBundle();
        }
    }

    /// <summary>
    /// Just forwards to PostFilesDownloaded.
    /// </summary>
    public void LoadEssAssetBundle()
    {
        PostFilesDownloaded();
    }

    /// <summary>
    /// The essential-download flag and the popup are set up before loading starts, so they are
    /// already in place while the bundles load.
    /// </summary>
    public void PostFilesDownloaded()
    {
        Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles = true;
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP, null);
        Singleton<AssetBundleManager>.Instance.LoadEssAssetBundle();
    }

    /// <summary>
    /// Rebuilds the model player list and each team's roster from the master player table. Existing
    /// lists are cleared first, so calling this again does not duplicate players.
    /// </summary>
    public void setAllPlayerAndTeamData()
    {
        if (m_PlayerData == null)
        {
            m_PlayerData = new CIGPlayerManagement();
        }

        if (m_PlayerData.ListOfPlayers == null)
        {
            m_PlayerData.ListOfPlayers = new List<CIGModelPlayer>();
        }
        else
        {
            m_PlayerData.ListOfPlayers.Clear();
        }

        List<CPlayerData> lCPlayerDataList = Singleton<CMasterTables>.Instance.GetPlayerDataList();
        if (m_TeamData != null)
        {
            // All rosters are emptied first; each player is then added to the first team with a
            // matching ID, and the break stops it being added twice.
            foreach (CIGTeam lIGTeamTemp in m_TeamData.m_lstOfTeams)
            {
                lIGTeamTemp.m_lstOfIDPlayer.Clear();
            }
	            foreach (CPlayerData lCPlayerData in lCPlayerDataList)
	            {
	                foreach (CIGTeam lIGTeamTemp in m_TeamData.m_lstOfTeams)
	                {
	                    if (lIGTeamTemp.m_iID == lCPlayerData.m_TeamId)
	                    {
	                        CTeamPlayer lCTeamPlayer = new CTeamPlayer(lCPlayerData.m_Id);
	                        lCTeamPlayer.m_iID = lCPlayerData.m_Id;
	                        if (lIGTeamTemp.m_lstOfIDPlayer == null)
	                        {
	                            lIGTeamTemp.m_lstOfIDPlayer = new List<CTeamPlayer>();
	                        }
	                        lIGTeamTemp.m_lstOfIDPlayer.Add(lCTeamPlayer);
	                        break;
	                    }
	                }
	            }


        }
		// Every player from the table is added to ListOfPlayers. IsPartOfCatalog is true only when
		// the player's team exists and is International, so a missing team or null m_TeamData
		// gives false.
		foreach (CPlayerData lCPlayerData in lCPlayerDataList)
		{
			CIGTeam newTeam = m_TeamData != null ? m_TeamData.GetTeamByID(lCPlayerData.m_TeamId) : null;

            if(newTeam != null && newTeam.m_ModeType == CIGTeam.ETeamModeType.International)
            {
                lCPlayerData.IsPartOfCatalog = true;
            }
            else
            {
                lCPlayerData.IsPartOfCatalog = false;
            }

            m_PlayerData.ListOfPlayers.Add(  setPlayerAtturibute( lCPlayerData));

		}
	}

    /// <summary>
    /// Runs once every bundle is available. Player and team data are built before the login branch,
    /// so both paths see the rebuilt lists.
    /// </summary>
    public void AllAssetBundleDownloaded()
    {
        setAllPlayerAndTeamData();
        // A logged-in user continues with PostAllAssetBundlesDownloaded; otherwise the
        // ALL_USER_DATA_RETRIVED event is raised instead.
        if (Singleton<UserManager>.Instance.IsLoggedin)
        {
            PostAllAssetBundlesDownloaded();
        }
        else
        {
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ALL_USER_DATA_RETRIVED);
        }

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP);
        // PC builds pass m_PlayerIconsPC to the bundle manager; other builds save VersionData
        // under the key "VersionData" when an instance exists.
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            Singleton<AssetBundleManager>.Instance.SetPlayerIconsPC(m_PlayerIconsPC);
        }
        else if (VersionData.Instance != null)
        {
            SerializedSave.Save<VersionData>("VersionData", VersionData.Instance);
        }
    }

    /// <summary>
    /// Builds a model player from the master table data of a player.
    /// </summary>
    /// <param name="a_Data">The master table data of the player.</param>
    public CIGModelPlayer setPlayerAtturibute(CPlayerData a_Data)
    {
        // Every value is copied straight from the table row. Integer columns are cast to enums
        // without a range check, and C# keeps an out-of-range integer as an unnamed enum value.
        CIGModelPlayer lModelPlayer = new CIGModelPlayer();
        lModelPlayer.m_iID = a_Data.m_Id;
        lModelPlayer.m_strPlayerName = a_Data.m_PlayerName;

        // looks
        lModelPlayer.PlayerModelDetail.m_PlayerHeadType = (CPlayerModel.EPlayerHeads)a_Data.m_HeadModel;
        lModelPlayer.PlayerModelDetail.m_PlayerHairStyle = (CPlayerModel.EPlayerHairStyle)a_Data.m_HairModel;
        lModelPlayer.PlayerModelDetail.m_PlayerBeardStyle = (CPlayerModel.EPlayerBeardStyle)a_Data.m_BeardModel;
        lModelPlayer.PlayerModelDetail.m_PlayerBat = (CPlayerModel.EPlayerBat)a_Data.m_BatModel;
        lModelPlayer.PlayerModelDetail.m_PlayerBody = (CPlayerModel.EPlayerBody)a_Data.m_BodyModel;
        lModelPlayer.PlayerModelDetail.m_PlayerGloves = (CPlayerModel.EPlayerGloves)a_Data.m_GlovesModel;
        lModelPlayer.PlayerModelDetail.m_PlayerPad = (CPlayerModel.EPlayerPad)a_Data.m_PadModel;
        lModelPlayer.PlayerModelDetail.m_PlayerShoe = (CPlayerModel.EPlayerShoe)a_Data.m_ShoeModel;
        lModelPlayer.PlayerModelDetail.m_PlayerLogo = (CPlayerModel.EPlayerLogo)a_Data.m_LogoModel;
        lModelPlayer.PlayerModelDetail.m_PlayerProgression = (CPlayerModel.EPlayerProgression)a_Data.m_ProgressionModel;
        lModelPlayer.PlayerModelDetail.m_PlayerHelmet = (CPlayerModel.EPlayerHelment)a_Data.m_HelmetModel;
        lModelPlayer.PlayerModelDetail.m_PlayerGoggles = (CPlayerModel.EPlayerGoggles)a_Data.m_GogglesModel;
        lModelPlayer.PlayerModelDetail.m_PlayerCap = (CPlayerModel.EPlayerCap)a_Data.m_CapModel;

        // batting
        lModelPlayer.PlayerBatting.Power = a_Data.m_BattingPower;
        lModelPlayer.PlayerBatting.PowerFactor = a_Data.m_BattingPowerFactor;
        lModelPlayer.PlayerBatting.Ability = a_Data.m_BattingAbility;
        lModelPlayer.PlayerBatting.AbilityFactor = a_Data.m_BattingAbilityFactor;
        lModelPlayer.PlayerBatting.Elevation = a_Data.m_BattingElevation;
        lModelPlayer.PlayerBatting.ElevationFactor = a_Data.m_BattingElevationFactor;
        lModelPlayer.PlayerBatting.Accuracy = a_Data.m_BattingAccuracy;
        lModelPlayer.PlayerBatting.AccuracyFactor = a_Data.m_BattingAccuracyFactor;

        // bowling
        lModelPlayer.PlayerBowling.Speed = a_Data.m_BowlingPower;
        lModelPlayer.PlayerBowling.SpeedFactor = a_Data.m_BowlingPowerFactor;
        lModelPlayer.PlayerBowling.Accuracy = a_Data.m_BowlingAccuracy;
        lModelPlayer.PlayerBowling.AccuracyFactor = a_Data.m_BowlingAccuracyFactor;
        lModelPlayer.PlayerBowling.Ability = a_Data.m_BowlingAbility;
        lModelPlayer.PlayerBowling.AbilityFactor = a_Data.m_BowlingAbilityFactor;

        // fielding
        lModelPlayer.PlayerFielding.Catching = a_Data.m_FieldingCatching;
        lModelPlayer.PlayerFielding.CatchingFactor = a_Data.m_FieldingCatchingFactor;
        lModelPlayer.PlayerFielding.Dexterity = a_Data.m_FieldingDexterity;
        lModelPlayer.PlayerFielding.DexterityFactor = a_Data.m_FieldingDexterityFactor;
        lModelPlayer.PlayerFielding.RunningSpeed = a_Data.m_FieldingRunningSpeed;
        lModelPlayer.PlayerFielding.RunningSpeedFactor = a_Data.m_FieldingRunningSpeedFactor;
        lModelPlayer.PlayerFielding.Throwing = a_Data.m_FieldingThrowing;
        lModelPlayer.PlayerFielding.ThrowingFactor = a_Data.m_FieldingThrowingFactor;

        // levels and type
        lModelPlayer.BattingLevelType = (CIGModelPlayer.EPlayerLevel)a_Data.p_CurrentBattingLevel;
        lModelPlayer.BowlingLevelType = (CIGModelPlayer.EPlayerLevel)a_Data.p_CurrentBowlingLevel;
        lModelPlayer.WCBattingLevelType = (CIGModelPlayer.EPlayerLevel)a_Data.m_WCBattingLevel;
        lModelPlayer.WCBowlingLevelType = (CIGModelPlayer.EPlayerLevel)a_Data.m_WCBowlingLevel;
        lModelPlayer.m_PlayerType = (CIGModelPlayer.EPlayerType)a_Data.m_PlayerType;
        // Batting and bowling hand both come from m_PlayerHand, so a built player always bats and
        // bowls with the same hand.
        lModelPlayer.PlayerModelDetail.BattingHand = (CPlayerModel.EPlayerHandness)a_Data.m_PlayerHand;
        lModelPlayer.PlayerModelDetail.BowlingHand = (CPlayerModel.EPlayerHandness)a_Data.m_PlayerHand;
        lModelPlayer.PlayerBowlerType = (CIGModelPlayer.EBowlerType)a_Data.m_PlayerBowlerType;

        return lModelPlayer;
    }

    public CFTUEManager FTUEManager
    {
        get
        {
            // The manager is fetched once and then cached; the lookup repeats only while it is
            // still null.
            if (m_FTUEManagerInstance == null)
            {
                m_FTUEManagerInstance = CGameManager.GetInstance<CFTUEManager>();
            }
            return m_FTUEManagerInstance;
        }
    }

    #endregion




    /// <summary>
    /// Checks for ftue.
    /// </summary>
    /// <param name="a_ShouldSaveToFile">If set to <c>true</c> this should save to file.</param>
    private void CheckForFTUE(bool a_ShouldSaveToFile = true)
    {
        // The debug reset runs before the debug skip, so with both set the status ends up
        // Complete. Both always save, whatever a_ShouldSaveToFile is.
        if (CDebugSettings.Instance.resetFTUE)
        {
            CUserProfileRC.Instance.SetFTUEStatus(CDebugSettings.Instance.FTUEResetPoint, true);
        }

        if (CDebugSettings.Instance.skipFTUE)
        {
            CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete, true);
        }

        // These statuses belong to the first part of the FTUE. If the device flag says that part
        // was already finished, the status jumps to MainMenuWorldCupMatch, saved according to
        // a_ShouldSaveToFile.
        if (CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Start
            || CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Splash
            || CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Batting
            || CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Bowling
            || CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.QuickMatchResult)
        {
            if (PlayerPrefs.GetInt("ftueFirstPartComplete", 0) == 1)
            {
                CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, a_ShouldSaveToFile);
            }
        }
        else
        {
            // Any later status marks the first part as finished on this device, so a profile later
            // reset to an early status skips straight past it.
            if (PlayerPrefs.GetInt("ftueFirstPartComplete", 0) == 0)
            {
                PlayerPrefs.SetInt("ftueFirstPartComplete", 1);
            }
        }

        // The skip flag set by OnSkipFTUEClicked is cleared here, so it lasts for only one check.
        if (CGameSettings.SkipFTUEClicked)
        {
            CGameSettings.SkipFTUEClicked = false;
        }
        
    }

    /// <summary>
    /// Resumes the FTUE from the saved status: each case puts the FTUE manager at the completed end
    /// of the step before, then moves to the matching screen. Statuses not listed change nothing,
    /// and the method returns the saved status as read after the switch.
    /// </summary>
    public CFTUEManager.eFTUEStatus CheckForFTUEStatus()
    {
        switch (CUserProfileRC.Instance.GetFTUEStatus())
        {
            // Any first-part status restarts from the end of the splash with the scripted quick
            // match, passing team 1.
            case CFTUEManager.eFTUEStatus.Start:
            case CFTUEManager.eFTUEStatus.Splash:
            case CFTUEManager.eFTUEStatus.Batting:
            case CFTUEManager.eFTUEStatus.Bowling:
            case CFTUEManager.eFTUEStatus.QuickMatchResult:
                FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Splash);
                FTUEManager.SetState(CFTUEManager.eFTUEState.SplashEnd);
                FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);
                SetGameToStartOfFTUE(1);
                break;
            // A logged-in user without the FTUE cards is sent to the guest login-details popup or
            // the starter pack; everyone else goes to the main menu.
            case CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch:
                FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.QuickMatchResult);
                FTUEManager.SetState(CFTUEManager.eFTUEState.QuickMatchResultEnd);
                FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);
                if (Singleton<UserManager>.Instance.IsLoggedin == true && CUserProfileRC.Instance.RCProfileData.FTUECardsGranted == false)
                {
                    if (IsGuest)
                    {
                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS, ShowGuestUserDetailsPopup);
                    }
                    else
                    {
                        TransitionTo(CGameState.StateEvents.FTUE_STARTER_PACK);
                    }
                }
                else
                {
                    ChangeStateToMainMenu();
                }
                break;
            // Switches to World Tour mode and opens the results state, with profile updating
            // turned off before the transition.
            case CFTUEManager.eFTUEStatus.ResultPageDetails:
                FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch);
                FTUEManager.SetState(CFTUEManager.eFTUEState.MainMenuWorldTourEnd);
                FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);
                CurrentGameMode = EGameMode.WorldTour;
                this.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(false);
                TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE);
                break;
            // Same as the MainMenuWorldCupMatch branch, except that a logged-in non-guest without
            // cards goes through OnRegisterOK instead of the starter pack.
            case CFTUEManager.eFTUEStatus.Complete:
                FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Complete);
                FTUEManager.SetState(CFTUEManager.eFTUEState.Complete);
                FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);
                if (Singleton<UserManager>.Instance.IsLoggedin == true && CUserProfileRC.Instance.RCProfileData.FTUECardsGranted == false)
                {
                    if (IsGuest)
                    {

                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS, ShowGuestUserDetailsPopup);
                    }
                    else
                    {
                        Instance.OnRegisterOK();
                    }
                }
                else
                {
                    ChangeStateToMainMenu();
                }
                break;
        }
        return CUserProfileRC.Instance.GetFTUEStatus();
    }

	#region Application State Methods

	/// <summary>
	/// Logs in to the server only when a stored ID and password both exist and the device is
	/// online; otherwise it forces local master data and loads the economy values from it.
	/// </summary>
	private void CheckForLocalLogin()
	{
		string loginId = PlayerPrefs.GetString ("loginId", string.Empty);
		string loginPassword = PlayerPrefs.GetString ("loginPassword", string.Empty);
        string issueOnLastLogin = PlayerPrefs.GetString("issueOnLastLogin", string.Empty);


        DebugUtils.Log ("loginId = " + loginId + " : issueOnLastLogin = " + issueOnLastLogin, 0, DebugCategory.ALL);
		if (!string.IsNullOrEmpty (loginId) && !string.IsNullOrEmpty (loginPassword)
            && Singleton<NetworkManager>.Instance.IsOnline)
        {
            Singleton<UserManager>.Instance.LoginUsingShepHertz(loginId, loginPassword);
        }
        else
        {
            MasterBase.ForceLoadLocal = true;
            EconomyValues.Instance.LoadData();
        }
	}

	/// <summary>
	/// Sets up the scripted FTUE quick match: one over, user batting first, first inning, then it
	/// enters the first-inning state.
	/// </summary>
	internal void SetGameToStartOfFTUE(int aTeamID)
	{
        ignorecalls = false;
		CurrentGameMode = EGameMode.QuickMatch;
        UserTeamID = aTeamID;
        CUserProfileRC.Instance.SetFavouriteTeam(aTeamID);
        OppositionTeamID = TeamData.m_lstOfTeams.FindAll(team => !(team.m_iID == UserTeamID))[Random.Range(0, TeamData.m_lstOfTeams.Count - 2)].m_iID;

        CGameSettings.CurrentStadiumID = 1;
        // These fixed IDs are assigned after SetFavouriteTeam and before InitialiseTeams, so the
        // match is built from them whatever aTeamID was.
        UserTeamID = 50001;
        OppositionTeamID = 50002;
        MatchScoreManager.InitialiseTeams();

        // The match loops after 6 balls unless the debug one-ball-over option replaces that with
        // m_iNumberOfBall.
        CGameSettings.MaxBallToLoopAGame = 6;
        if (CDebugSettings.Instance.m_bOneBallOver)
        {
            CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
        }

        CGameSettings.PowerPlayOvers = 1;
        CGameSettings.IsPlayerBatting = true;
        CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.FirstInning;

        // Sorting uses the match data, so it has to run after InitialiseTeams.
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_OpponentMatchData);
        ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_UserMatchData);
        CCameraSetting.m_SwitchInGameCamera = false;
        TransitionTo(CGameState.StateEvents.FIRST_INNING_ENTRY_STATE);
	}

    public void OnSkipFTUEClicked()
	{
		// The ball goes idle and the avatars are removed before the scene switches, so nothing
		// from the match runs on into the empty scene.
		CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.Idle);
		CGameSettings.SkipFTUEClicked = true;
		ModuleHandler.DestroyAllAvatar();
		ModuleHandler.CleanUpAfterMatch();
		MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);

		string lSkipAction = string.Empty;
		// The analytics action records whether the skip came during the batsman's entry or later
		// in batting.
		if (FTUEManager.GetState() == CFTUEManager.eFTUEState.BattingBatsmanEntry)
		{
			lSkipAction = "501_skip_tutorial_batsman_enter";
		}
		else
		{
			lSkipAction = "502_skip_tutorial_batting";
		}
		Singleton<CDMOEventPost>.Instance.PostGameActions("ftue", lSkipAction, string.Empty, string.Empty, "0", "0");
    }

    #endregion Application State Methods

    /// <summary>
    /// Shows a one-button trophy popup; the cast expects the page to be a CGenericPopupPage.
    /// </summary>
    private void CreatedTrophyGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Congratulations! You unlocked a new Trophy.",
            CGenericPopupPage.eMessageType.Info,
            "Trophy Unlock",
            CGenericPopupPage.EPopupId.Popup2,
            CGenericPopupPage.EPopupType.Other);
        (a_page as CGenericPopupPage).m_CancleButton.SetActive(false);
    }
    /// <summary>
    /// Same one-button pattern, for a season unlock.
    /// </summary>
    private void CreatedSeasonGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Congratulations You Unlocked New Season!!",
            CGenericPopupPage.eMessageType.Info,
            "Season Unlock",
            CGenericPopupPage.EPopupId.Popup2,
            CGenericPopupPage.EPopupType.Other);
        (a_page as CGenericPopupPage).m_CancleButton.SetActive(false);
    }

    /// <summary>
    /// Shows a season-loss message as ErrorInfo, with the cancel button hidden.
    /// </summary>
    private void CreatedLoseSeasonGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Sorry You Lose the season!!",
            CGenericPopupPage.eMessageType.ErrorInfo,
            "Trophy Lose",
            CGenericPopupPage.EPopupId.Popup2,
            CGenericPopupPage.EPopupType.Other);
        (a_page as CGenericPopupPage).m_CancleButton.SetActive(false);

    }

    /// <summary>
    /// Unlike the popups above, this leaves the cancel button as it is.
    /// </summary>
    private void CreatedTourCompletedGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Congratulations You have completed the Tour.",
            CGenericPopupPage.eMessageType.ErrorInfo,
            "Tour Completed",
            CGenericPopupPage.EPopupId.Popup2,
            CGenericPopupPage.EPopupType.Other);

    }
    /// <summary>
    /// Also leaves the cancel button as it is.
    /// </summary>
    private void CreatedLoseInternationalGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Sorry You Lose.",
            CGenericPopupPage.eMessageType.ErrorInfo,
            "Trophy Lose",
            CGenericPopupPage.EPopupId.Popup2,
            CGenericPopupPage.EPopupType.Other);
    }


    /// <summary>
    /// Only positive amounts are added, so zero or negative values never change the balances.
    /// </summary>
    public void AddGoldAndDust(int a_Gold, int a_Dust)
    {
        if (a_Dust > 0)
        {
            Singleton<CUserInventory>.Instance.UserProfile.AddDust(a_Dust);
        }

        if (a_Gold > 0)
        {
            Singleton<CUserInventory>.Instance.UserProfile.AddGold(a_Gold);
        }
    }
    /// <summary>
    /// Runs the quit-to-menu cleanup before moving to the main menu.
    /// </summary>
    public void OnCreditsInfoPageBackClicked()
    {
        OnQuitToMenuButtonClicked();
        TransitionTo(CGameState.StateEvents.MAINMENU_STATE);
        return;
    }

    /// <summary>
    /// The address is escaped with Uri.EscapeDataString before it is appended to mailto:, so
    /// special characters do not break the URI.
    /// </summary>
    public void OnCreditsInfoServiceLinkClicked(string a_MailId)
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        a_MailId = System.Uri.EscapeDataString(a_MailId);
        Application.OpenURL("mailto:" + a_MailId);
    }
    /// <summary>
    /// Opens the link exactly as given, after the button sound.
    /// </summary>
    public void OnCreditsInfoLinkClicked(string a_Link)
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        Application.OpenURL(a_Link);
    }

 
    /// <summary>
    /// On quit it interrupts match and objective tracking, schedules the one-day inactivity
    /// notification if its manager exists, and stores loadingRms = 1.
    /// </summary>
    void OnApplicationQuit() 
    {
        CAchievementAndObjectiveManager.Instance.InterruptMatchAndObjectives();
		if(CLocalNotificationManager.p_GetInstance != null)
        	CLocalNotificationManager.p_GetInstance.NotifyInactiveForNumberOfDays(1);
        PlayerPrefs.SetInt("loadingRms", 1);
    }

   
    /// <summary>
    /// When offline it shows the network error popup, but both profile updates are still requested,
    /// each with true as the second argument.
    /// </summary>
    public void FirstTimeSavingCompleted()
    {
        if (Singleton<NetworkManager>.Instance.IsOnline == false)
            NetworkErrorPopup("Network Error");
       
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
    }

    /// <summary>
    /// The popup is added first and then fetched through GameUIManager, so it exists before
    /// ShowPopUp and the retry handler are called; the hint text is hidden afterwards.
    /// </summary>
    public void NetworkErrorPopup(string a_strErrorMessage="Network Error")
    {
        DebugUtils.Log("Network error is : " + a_strErrorMessage, 0, DebugCategory.ALL);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP);
        CGenericPopupPage gameGenericPopupPage = (CGenericPopupPage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GENERIC_POPUP);
        gameGenericPopupPage.ShowPopUp(a_strErrorMessage, CGenericPopupPage.eMessageType.Error, "Network Error", CGenericPopupPage.EPopupId.Popup1);
        gameGenericPopupPage.OnInternetConnectionLostRetry();
        HideHintText();
    }
	public void UpdateUserProfileComplete()
	{

	}
    /// <summary>
    /// World Tour saves the user profile with true as the second argument; every other mode saves
    /// the World Cup data with the default argument.
    /// </summary>
    public void SaveScoreCompleted()
    {
        if (Instance.m_currentGameMode == EGameMode.WorldTour)
        {
            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
        }
        else
        {
            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC);
        }
    }
    /// <summary>
    /// Passes the match result both as a value and as its name string to the results page.
    /// </summary>
    private void OnResultPageLoaded(CUIPage aPage)
    {
        CWorldTourAndCupResultsPage resultpage = aPage as CWorldTourAndCupResultsPage;
        resultpage.SetUpWorldTourResults( MatchScoreManager.MatchResult, MatchScoreManager.MatchResult.ToString());
    }

    #region skip button related.

    /// <summary>
    /// Wraps m_bSkipButton with no extra logic.
    /// </summary>
    public bool SkipButtonPress
    {
        get
        {
            return m_bSkipButton;
        }
        set
        {
            m_bSkipButton = value;
        }
    }

    /// <summary>
    /// The press flag is cleared before the skip page is shown, so a press from an earlier page
    /// does not carry over.
    /// </summary>
    public void AddSkippage()
    {
        SkipButtonPress = false;
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SKIP);
    }

    /// <summary>
    /// Removes the skip page; the press flag keeps its value.
    /// </summary>
    public void RemoveSkipPage()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.SKIP);
    }

    #endregion

}
