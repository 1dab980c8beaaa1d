/*
 * Loads the user's saved game data and spreads it over the game state, rebuilds the world tour and
 * World Cup tour objects, and drives the World Cup screens, AI results and rank table.
 * PostUserDataLoadedCallback takes a server response, or the locally stored copy when offline, and
 * passes the same parsed JSON to a chain of setters. Four of those setters write World Cup stage
 * results into season 0 of the World Cup tour. The group stage, qualifiers, semifinals and final
 * are fixtures 0, 1, 2 and 3 of that season. The AI simulation, the reset, the per-match save and
 * the rank table all read or write those same four fixture lists, so their indices must stay in
 * step.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class CGameFSM : CFSM
{
    /// <summary>
    /// Applies the saved group-stage winners to fixture 0 of World Cup season 0. The value under
    /// "WorldCup_GroupStage" is a list of records separated by ';', each with comma-separated
    /// fields. Group-stage pairings already exist in the fixture, so this method only fills in
    /// winners and never adds or reorders matches. When the key is absent, nothing changes.
    /// </summary>
    private void setWorldCupGroupStageData(JSON responseData)
    {
        String strRankResult = String.Empty;
        if (responseData.ContainsKey("WorldCup_GroupStage"))
        {
            strRankResult = responseData["WorldCup_GroupStage"].ToString();
            // Quotes are stripped before splitting, so a JSON string value such as
            // "1,0,3,7,0,3;1,0,4,8,1,-1" yields two records. A trailing ';' leaves an empty last
            // record, which has only one field and so changes nothing.
            String[] usersCnt = strRankResult.Replace("\"", string.Empty).Split(';');
            for (int i = 0; i < usersCnt.Length; i++)
            {
                String[] usersScore = usersCnt[i].Replace("\"", string.Empty).Split(',');
                // Every field defaults to -1, so a blank field leaves its value as -1. For the
                // winner, -1 means the match is still undecided.
                int tourID = -1;
                int seasonID = -1;
                int fixtureID = -1;
                int team1ID = -1;
                int team2ID = -1;
                int winningTeamID = -1;

                for (int j = 0; j < usersScore.Length; j++)
                {
                    // The field order is tour, season, team1, team2, fixture, winner. A
                    // non-numeric field makes int.Parse throw a FormatException, which ends the
                    // whole load.
                    switch (j)
                    {
                        case 0:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                tourID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 1:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                seasonID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 2:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                team1ID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 3:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                team2ID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 4:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                fixtureID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 5:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                winningTeamID = int.Parse(usersScore[j]);
                            }

                            // The record is applied only when its sixth field is reached. A record
                            // with fewer than six fields is read but never stored.
                            CSeason l_Season = this.m_WorldCupData.Tour.m_lstOfSeason[0];

                            CFixtures m_SeasosFixture = l_Season.m_lstOfFixtures[0];

                            // Matching is by ordered pair: an entry stored as team1 7 and team2 3
                            // does not match a record of 3,7. For example, the record
                            // "1,0,3,7,0,3" sets winner 3 on every entry whose team1 is 3 and
                            // team2 is 7.
                            foreach (CWorldTourTeam lTeam in m_SeasosFixture.m_lstOfTeam)
                            {
                                if (lTeam.m_team1ID == team1ID && lTeam.m_team2ID == team2ID)
                                {
                                    lTeam.m_winningTeamID = winningTeamID;
                                }
                            }

                            break;

                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restores the qualifier stage into fixture 1 of World Cup season 0 from the
    /// "WorldCup_QualifierStage" records. The record layout is the same as in the group stage.
    /// Unlike the group stage, each record overwrites both teams and the winner, because qualifier
    /// pairings are only known once earlier results exist.
    /// </summary>
    private void setWorldCupQualifierStageData(JSON responseData)
    {
        String strRankResult = String.Empty;
        if (responseData.ContainsKey("WorldCup_QualifierStage"))
        {
            strRankResult = responseData["WorldCup_QualifierStage"].ToString();
            String[] usersCnt = strRankResult.Replace("\"", string.Empty).Split(';');
            for (int i = 0; i < usersCnt.Length; i++)
            {
                String[] usersScore = usersCnt[i].Replace("\"", string.Empty).Split(',');
                int tourID = -1;
                int seasonID = -1;
                int fixtureID = -1;
                int team1ID = -1;
                int team2ID = -1;
                int winningTeamID = -1;

                for (int j = 0; j < usersScore.Length; j++)
                {
                    switch (j)
                    {
                        case 0:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                tourID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 1:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                seasonID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 2:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                team1ID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 3:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                team2ID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 4:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                fixtureID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 5:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                winningTeamID = int.Parse(usersScore[j]);
                            }

                            CSeason l_Season = this.m_WorldCupData.Tour.m_lstOfSeason[0];
                            CFixtures m_SeasosFixture = l_Season.m_lstOfFixtures[1];

                            // Records map to entries by position: record i fills entry i. A list
                            // with more complete records than entries makes the List indexer throw
                            // an ArgumentOutOfRangeException.
                            CWorldTourTeam l_TeamObj = m_SeasosFixture.m_lstOfTeam[i];
                            l_TeamObj.m_team1ID = team1ID;
                            l_TeamObj.m_team2ID = team2ID;
                            l_TeamObj.m_winningTeamID = winningTeamID;

                            break;

                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restores the semifinal stage into fixture 2 from the "WorldCup_SemifinalStage" records, by
    /// position as in the qualifier stage. Only this stage logs when its key is absent.
    /// </summary>
    private void setWorldCupSemiFinalStageData(JSON responseData)
    {
        String strRankResult = String.Empty;
        if (responseData.ContainsKey("WorldCup_SemifinalStage"))
        {
            strRankResult = responseData["WorldCup_SemifinalStage"].ToString();
            String[] usersCnt = strRankResult.Replace("\"", string.Empty).Split(';');
            for (int i = 0; i < usersCnt.Length; i++)
            {
                String[] usersScore = usersCnt[i].Replace("\"", string.Empty).Split(',');
                int tourID = -1;
                int seasonID = -1;
                int fixtureID = -1;
                int team1ID = -1;
                int team2ID = -1;
                int winningTeamID = -1;

                for (int j = 0; j < usersScore.Length; j++)
                {
                    switch (j)
                    {
                        case 0:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                tourID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 1:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                seasonID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 2:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                team1ID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 3:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                team2ID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 4:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                fixtureID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 5:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                winningTeamID = int.Parse(usersScore[j]);
                            }

                            CSeason l_Season = this.m_WorldCupData.Tour.m_lstOfSeason[0];

                            CFixtures m_SeasosFixture = l_Season.m_lstOfFixtures[2];

                            CWorldTourTeam l_TeamObj = m_SeasosFixture.m_lstOfTeam[i];
                            l_TeamObj.m_team1ID = team1ID;
                            l_TeamObj.m_team2ID = team2ID;
                            l_TeamObj.m_winningTeamID = winningTeamID;

                            break;

                        default:
                            break;
                    }
                }
            }
        }
        else
        {
            // A missing key leaves the fixture-2 entries as they were, for example as reset values
            // or values from an earlier load.
            DebugUtils.Log("m_userWorldCupSemifinalStageKey NOT FOUND !!!", 3, DebugCategory.ALL);
        }
    }

    /// <summary>
    /// Restores the final stage into fixture 3 from the "WorldCup_FinalStage" records, by position,
    /// overwriting both teams and the winner of entry i with record i.
    /// </summary>
    private void setWorldCupFinalStageData(JSON responseData)
    {
        String strRankResult = String.Empty;
        if (responseData.ContainsKey("WorldCup_FinalStage"))
        {
            strRankResult = responseData["WorldCup_FinalStage"].ToString();
            String[] usersCnt = strRankResult.Replace("\"", string.Empty).Split(';');
            for (int i = 0; i < usersCnt.Length; i++)
            {
                String[] usersScore = usersCnt[i].Replace("\"", string.Empty).Split(',');
                int tourID = -1;
                int seasonID = -1;
                int fixtureID = -1;
                int team1ID = -1;
                int team2ID = -1;
                int winningTeamID = -1;

                for (int j = 0; j < usersScore.Length; j++)
                {
                    switch (j)
                    {
                        case 0:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                tourID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 1:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                seasonID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 2:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                team1ID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 3:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                team2ID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 4:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                fixtureID = int.Parse(usersScore[j]);
                            }
                            break;

                        case 5:
                            if (!usersScore[j].Equals(string.Empty) && usersScore[j] != null)
                            {
                                winningTeamID = int.Parse(usersScore[j]);
                            }

                            CSeason l_Season = this.m_WorldCupData.Tour.m_lstOfSeason[0];

                            CFixtures m_SeasosFixture = l_Season.m_lstOfFixtures[3];

                            CWorldTourTeam l_TeamObj = m_SeasosFixture.m_lstOfTeam[i];
                            l_TeamObj.m_team1ID = team1ID;
                            l_TeamObj.m_team2ID = team2ID;
                            l_TeamObj.m_winningTeamID = winningTeamID;

                            break;

                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry point once the user-data request returns. It picks the online response or the local
    /// copy, parses it once, and feeds that JSON to every profile, tour, World Cup, ad, mode and
    /// level setter in turn. It then restores the offline inventory if needed and moves on to the
    /// next loading step. Pass false for shallProceedToPostUserDataLoadComplete to apply the data
    /// without running the completion step, except on PC builds, where postLoading always runs.
    /// </summary>
    public void PostUserDataLoadedCallback(string response , bool shallProceedToPostUserDataLoadComplete = true)
    {
        JSON node = new JSON(response);

        DebugUtils.Log("PostUserDataLoadedCallback : NetworkManager.Instance.IsOnline = " + Singleton<NetworkManager>.Instance.IsOnline + " : ignorecalls = " + CGameFSM.ignorecalls + " : response = " + response, 5, DebugCategory.USER2);
        // When offline, when calls are being ignored, or when the response is empty, the locally
        // stored game-specific data replaces the server response. Everything below then runs the
        // same way in both cases.
        if (Singleton<NetworkManager>.Instance.IsOnline == false || CGameFSM.ignorecalls == true || response.Equals(string.Empty) == true)
        {
            response = Singleton<StorageManager>.Instance.ReadFromGameSpecificData();

            DebugUtils.Log("PostUserDataLoadedCallback : offline response = " + response, 6, DebugCategory.USER2);
        }

        // The response is parsed again here so that the local fallback, not the original string,
        // is what the setters see.
        JSON json = new JSON(response);

        SetUserProfile(json);

        setUserStorage(json);
        setAchievement(json);
        setWorldTourSeasonData(json);
        setWorldTourFixtureData(json);
        setWorldTourTeamData(json);
        setWorldCupInfo(json);

        // The four stage setters are called in the same order as fixtures 0 to 3. Each writes only
        // its own fixture, so each stage is restored from its own key.
        setWorldCupGroupStageData(json);
        setWorldCupQualifierStageData(json);
        setWorldCupSemiFinalStageData(json);
        setWorldCupFinalStageData(json);

        setRemoveAdInfo(json);
        setOnlyBattingInfo(json);
        setPlayerCountryLevelInfo(json);
        setOnlyBattingLevelInfo(json);
        setQuickMatch_Over2(json);
        setQuickMatch_Over5(json);
        setQuickMatch_Over20(json);

        // Offline with a logged-in local user, the inventory comes from the locally stored user
        // data, since no server inventory arrived.
        if (CGameFSM.Instance.LocalUserLoggedInOrNot() == true && Singleton<NetworkManager>.Instance.IsOnline == false)
            Singleton<CUserInventory>.Instance.SetUserInventoryPC(new JSON(Singleton<StorageManager>.Instance.ReadFromUserData()));

        // PC builds go straight to postLoading and skip PostUserDataLoadComplete, so they neither
        // raise the all-data event nor load daily objectives here.
        if (CDebugSettings.Instance.RunningForPCBuild == true)
        {
            Instance.postLoading();
        }
        else
        {
            if (shallProceedToPostUserDataLoadComplete)
                PostUserDataLoadComplete();
        }
    }

    /// <summary>
    /// Raises ALL_USER_DATA_RETRIVED only for a logged-in user. It loads the latest daily
    /// objectives in every case, logged in or not.
    /// </summary>
    public void PostUserDataLoadComplete()
    {
        if (Singleton<UserManager>.Instance.IsLoggedin == true)
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ALL_USER_DATA_RETRIVED);

        Singleton<StorageManager>.Instance.LoadLatestDailyObjectives();
    }

    public void PostFetchDailyObjectiveFromServer()
    {
    }

    /// <summary>
    /// Calls ReInitialize on the network, user, push, storage, upload and score managers, in that
    /// order.
    /// </summary>
    public void ReinstantiateAllShephertzManager()
    {
        Singleton<NetworkManager>.Instance.ReInitialize();
        Singleton<UserManager>.Instance.ReInitialize();
        MBSingleton<PushManager>.Instance.ReInitialize();
        Singleton<StorageManager>.Instance.ReInitialize();
        MBSingleton<UploadManager>.Instance.ReInitialize();
        Singleton<ScoreManager>.Instance.ReInitialize();
    }

    /// <summary>
    /// Write-only flag. PostUserProfileDataRC reads it to decide whether to apply economy values
    /// after a login, and PostEconnomyValuesSavedToProfile clears it.
    /// </summary>
    public bool IsComingFromLogin    {
        set { isComingFromLogin = value; }
    }

    public bool IsComingFromLoginForWorldCup
    {
        get { return isComingFromLoginForWorldCup; }
        set { isComingFromLoginForWorldCup = value; }
    }
	/// <summary>
	/// Handles the arrival of the user profile data. It first tells the current state that the data
	/// callback arrived. In the world tour results state it then finishes the profile update; in
	/// any other state it sets economy values, but only when the user has just logged in.
	/// </summary>
	public void PostUserProfileDataRC(string a_strData)
	{
		DebugUtils.Log("PostUserProfileDataRC " + a_strData, 10, DebugCategory.ALL);


		DebugUtils.Log("CurrentState.m_stateEvent = " + CurrentState.m_stateEvent + " : CGameSettings.NextPressedAfterCompletingFTUE = " + CGameSettings.NextPressedAfterCompletingFTUE);
		CurrentState.ShephertzDataCallBackRecived();

        if (CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE)
        {
            UpdateUserProfileComplete();
        }
        else
        {
            if (isComingFromLogin == true)
            {
                SetEconomyValuesForRegisteredUser();
            } 
        }

	}

	/// <summary>
	/// After the first-time flow has been saved to the server, it clears the game mode to None,
	/// returns to the main menu, and then queues an update of the user mail, inventory and profile
	/// collection.
	/// </summary>
	void OnSuccessfullSaveFTUECompleteToServer()
	{
		CurrentGameMode = CGameFSM.EGameMode.None;

		ChangeStateToMainMenu();

        Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserMailInventoryProfile);
	}

	/// <summary>
	/// A new user gets fresh data rebuilt from the economy values. A returning user skips that, and
	/// only the login flag is cleared.
	/// </summary>
	public void SetEconomyValuesForRegisteredUser()
	{
        if(Singleton<UserManager>.Instance.IsNewUser)
        {
            Singleton<StorageManager>.Instance.UpdateNewUserData_ReInitFromEconomy();
        }
        else
        {
	        PostEconnomyValuesSavedToProfile();
        }
	}

    /// <summary>
    /// Reads the tens digit of InventoryReceivedData and reports whether it is non-zero. For
    /// example, 123 gives 123 / 10 = 12 and 12 % 10 = 2, so true. The value 105 gives 10 % 10 = 0,
    /// so false, and any value from 0 to 9 gives false.
    /// </summary>
    bool IsRCInventoryGiven()
    {
        int inventoryVersion = Singleton<CUserInventory>.Instance.UserProfile.InventoryReceivedData;
        int local = ((inventoryVersion / 10) % 10);
        if (local == 0)
        {
            return false;
        }
        return true;
    }

	public void PostEconnomyValuesSavedToProfile()
	{
		isComingFromLogin = false;
	}

    /// <summary>
    /// To give first 11 players of the cards
    /// </summary>
    internal void GrantFirst11Cards()
    {
        // Looks up each ID in the economy table's first-eleven list, in list order, and adds all
        // of the results to the inventory in a single call.
        List<CPlayerData> Posteleven = new List<CPlayerData>();
        List<CPlayerData> PlayerDataList = MasterTables.GetPlayerDataList(CUserInventory.CardFilter.OnlyInternationalPlayer);

        List<int> firsteleven = Singleton<CMasterTables>.Instance.EconomyValuesInstance.FirstElevenIDS.ToList();
        foreach (int id in firsteleven)
        {
            Posteleven.Add(MasterTables.GetPlayerDataById(id));
        }
        UserInventory.AddItemListToInventory(Posteleven);
        // The granted flag is set before the profile is pushed, so the saved profile already
        // records that the first-time cards were given.
        CUserProfileRC.Instance.RCProfileData.FTUECardsGranted = true;

        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
    }

	/// <summary>
	/// This function is called after inventory is recieved
	/// if you have any functionalities to be done call it here
	/// </summary>
	internal void ProcessInventoryComplete() {
		// Forwards the inventory-complete notice to the team management page only when the current
		// state's transition event is the team management state. In any other state the call does
		// nothing.
		if (CurrentState.TransitionEvent == CGameState.StateEvents.TEAMMANAGEMENT_STATE) {
			CTeamManagementNewPage l_TeamManagement_Page = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.TEAM_MANAGEMENT_PAGE) as CTeamManagementNewPage;
			l_TeamManagement_Page.ProcessInventoryComplete();
		}
	}

	/// <summary>
	/// Returns false when the current ball is a no ball or a free hit, and true for every other
	/// ball, despite what the name suggests.
	/// </summary>
	internal bool CheckNoBallOrFreeBall(){
		if((CGameSettings.m_EBallType == CGameSettings.EBallType.NO_BALL) || (CGameSettings.m_bIsFreeHit == true))
		{
			return false;
		}
		else
		{
			return true;
		}
	}

    /// <summary>
    /// Pushes the user profile collection with the same call and argument that GrantFirst11Cards
    /// uses after granting cards.
    /// </summary>
    private void UpdateProCricketUserProfile()
    {
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
    }

    /// <summary>
    /// Rebuilds the tour objects from newly loaded tour data while keeping the player's place. Tour
    /// 0 becomes both the current and the world tour, and tour 1 becomes the World Cup. The data
    /// must hold at least two tours.
    /// </summary>
    public void SetTourData(CToursData obj)
    {
        int i_SeasoneOnGoing = -1;
        int i_FixtureOnGoing = -1;

        // The ongoing season and fixture are saved as IDs, because the old objects are replaced
        // below. For example, season ID 3 and fixture ID 12 are looked up again by ID on the new
        // tour. A value of -1 means there was nothing ongoing.
        if (CurrentTourData != null && CurrentTourData.Tour.m_iOnGoingSeason != null)
        {
            i_SeasoneOnGoing = CurrentTourData.Tour.m_iOnGoingSeason.m_iID;
            if (CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture != null)
            {
                i_FixtureOnGoing = CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture.m_iID;
            }
        }

        m_tourDataFromAssetBundle = obj;
        // CurrentTourData and WorldTourData are set to the same new instance, so a change through
        // one is seen through the other.
        CurrentTourData = WorldTourData = new CWorldTourData(obj.m_lstOfTours[0]);
        WorldCupData = new CWorldTourData(obj.m_lstOfTours[1]);

        CDebugSettings.Instance.UnlockAllTour(WorldCupData);

        if (CurrentTourData != null)
        {
            if (i_SeasoneOnGoing == -1)
            {
                CurrentTourData.Tour.m_iOnGoingSeason = null;
            }
            else
            {
                CurrentTourData.Tour.m_iOnGoingSeason = CurrentTourData.Tour.GetSeasonByID(i_SeasoneOnGoing);
            }

            // The fixture is restored only after the season, since it is attached to the season
            // resolved just above.
            if (i_FixtureOnGoing == -1)
            {
                if (CurrentTourData.Tour.m_iOnGoingSeason != null)
                {
                    CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture = null;
                }
            }
            else
            {
                CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture = CurrentTourData.Tour.GetFixturesByID(i_FixtureOnGoing);
            }
        }
    }
   

    /// <summary>
    /// Replaces only the current tour with a new CWorldTourData built from obj, restoring the
    /// ongoing season and fixture by ID as in SetTourData. WorldTourData and WorldCupData are left
    /// as they are.
    /// </summary>
    public void SetWorldTourData(CWorldTourData obj)
    {
        int i_SeasoneOnGoing = -1;
        int i_FixtureOnGoing = -1;

        if (CurrentTourData != null && CurrentTourData.Tour.m_iOnGoingSeason != null)
        {
            i_SeasoneOnGoing = CurrentTourData.Tour.m_iOnGoingSeason.m_iID;
            if (CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture != null)
            {
                i_FixtureOnGoing = CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture.m_iID;
            }
        }

        CurrentTourData = new CWorldTourData(obj);                        

        if (CurrentTourData != null)
        {
            if (i_SeasoneOnGoing == -1)
            {
                CurrentTourData.Tour.m_iOnGoingSeason = null;
            }
            else
            {
                CurrentTourData.Tour.m_iOnGoingSeason = CurrentTourData.Tour.GetSeasonByID(i_SeasoneOnGoing);
            }

            if (i_FixtureOnGoing == -1)
            {
                if (CurrentTourData.Tour.m_iOnGoingSeason != null)
                {
                    CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture = null;
                }
            }
            else
            {
                CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture = CurrentTourData.Tour.GetFixturesByID(i_FixtureOnGoing);
            }
        }
    }
    private void GenerateMatchIDs(CToursData m_AssetFile)
    {
        if (m_AssetFile.m_lstOfTours != null && m_AssetFile.m_lstOfTours.Count >= 1)
        {
            foreach (CWorldTour m_World_Tour in m_AssetFile.m_lstOfTours)
            {
                if (m_World_Tour != null && m_World_Tour.m_lstOfSeason != null && m_World_Tour.m_lstOfSeason.Count > 0)
                {
                    foreach (CSeason m_Season in m_World_Tour.m_lstOfSeason)
                    {
                        if (m_Season != null && m_Season.m_lstOfFixtures != null && m_Season.m_lstOfFixtures.Count > 0)
                        {
                            foreach (CFixtures m_Season_Fix in m_Season.m_lstOfFixtures)
                            {
                                if (m_Season_Fix != null && m_Season_Fix.m_lstOfTeam != null && m_Season_Fix.m_lstOfTeam.Count > 0)
                                {
                                    for (int j = 0; j < m_Season_Fix.m_lstOfTeam.Count; j++)
                                    {
                                        CWorldTourTeam m_Tour_Team = m_Season_Fix.m_lstOfTeam[j];
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts a coroutine that disables the striker's colliders half a second later.
    /// </summary>
    internal void HandleOtherMiscCalculations(){
		StartCoroutine(DisableStrikerColliders(0.5f));
	}

	IEnumerator DisableStrikerColliders(float a_Time){
		// WaitForSeconds counts scaled game time, so the delay stretches if the time scale is
		// lowered and does not end while the time scale is 0. The striker is fetched after the
		// wait.
		yield return new WaitForSeconds(a_Time);
		GetStriker().DisableAllColliders();
	}

    /// <summary>
    /// Adds the pause button page in batting-only, quick match, nets, world tour and World Cup
    /// modes. Every other mode, including None, gets no pause button.
    /// </summary>
    internal void ShowPauseButton()
    {
        switch (this.CurrentGameMode)
        {
            case EGameMode.OnlyBatting:
            case EGameMode.QuickMatch:
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PAUSE_BUTTON);
                break;
            case EGameMode.Nets:
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PAUSE_BUTTON);
                break;
            case EGameMode.WorldTour:
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PAUSE_BUTTON);
                break;
            case EGameMode.WorldCup:
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PAUSE_BUTTON);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called when User Pressed back button on WorldCupTeamSelectPage
    /// </summary>
    public void OnWorldCupTeamSelectBackClicked()
    {
        // Plays the button and transition sounds, then returns to the main menu. The chosen World
        // Cup team is left unchanged.
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        PlayScreenTransitionSound();
        CGameFSM.Instance.ChangeStateToMainMenu();        
    }

    /// <summary>
    /// Called when User Pressed clicked on Continue Button on WorldCupTeamSelectPage with team ID
    /// </summary>
    /// <param name="a_TeamID"></param>
    public void OnWorldCupTeamSelectContinueClicked(int a_TeamID)
    {
        // The knockout data is prepared before anything else. The chosen team is then stored
        // before the transition to fixture selection is requested.
        SetInitialQulifiersSemifinalsAndFinalsData(); // for setting initial data in qulifiers, semi finals, finals
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        PlayScreenTransitionSound();
        WorldCup_PlayerTeamID = a_TeamID;
        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE,false);
    }

    /// <summary>
    /// Called when User Pressed back button on WorldCupFixtureSelectPage
    /// </summary>
    public void OnWorldCupFixtureMainMenuClick()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        PlayScreenTransitionSound();
        ChangeStateToMainMenu();
    }

    /// <summary>
    /// Called when User Pressed RankTable  button on WorldCupFixtureSelectPage
    /// </summary>
    public void OnWorldCupFixtureRankTableClick()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        PlayScreenTransitionSound();
        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_CUP_RANK_TABLE_STATE,false);
    }

    /// <summary>
    /// Called when User Pressed Cancle Toournament  button on WorldCupFixtureSelectPage
    /// </summary>
    public void OnWorldCupFixtureCancleTournamentClick()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        PlayScreenTransitionSound();
        // Opens the generic popup and passes ConfirmCancelWorldCupTournament as the callback that
        // fills it with the info text. Nothing is reset here; this call only asks the player to
        // confirm.
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ConfirmCancelWorldCupTournament);
    }

    /// <summary>
    /// Callback function for confirmationg popup for Cancle Tournament from WorldCupFixtureSelectPage
    /// </summary>
    /// <param name="a_Page"></param>
    private void ConfirmCancelWorldCupTournament(CUIPage a_Page)
    {
        (a_Page as CGenericPopupPage).ShowPopUp("You will lose all progress in this tournament if you cancel. Are you sure?", CGenericPopupPage.eMessageType.Info, "Confirmation", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
    }

    /// <summary>
    /// Called when User clicked on Play Match Button on WorldCupFixtureSelectPage
    /// </summary>
    public void OnWorldCupFixturePlayMatchClick()
    {
        // Starting a World Cup match goes through the toss state, like other match modes.
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        PlayScreenTransitionSound();
        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.TOSS_STATE,false);
    }

    /// <summary>
    /// called when User Pressed back button on Rank Table Page
    /// </summary>
    public void OnWorldCupRankTableBackClicked()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        PlayScreenTransitionSound();
        // Back from the rank table returns to where the player came from. The results page takes
        // priority when the flag says the table was opened from it.
        if (CGameSettings.ComingFromResultPageToRankTable == true)
        {
            CGameSettings.ComingToResultPageFromRankTable = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BG_Filler);
            // Before returning, the results state is told not to update the world tour profile, so
            // it is not updated a second time. The background filler page is added first.
            CGameFSM.Instance.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(false);
            CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE,false);
            // The flag is cleared after the transition call, so a later back press takes the other
            // route.
            CGameSettings.ComingFromResultPageToRankTable = false;
        }
        else if(PreviousState.m_stateEvent == CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE || PreviousState.m_stateEvent == CGameState.StateEvents.PROFILE_STATE)
        {
            // Coming from fixture selection or the profile screen returns to fixture selection.
            // From any other previous state the back press only plays the sounds.
            CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE,false);
        }
    }

    /// <summary>
    /// Called to calculate AI match Winning chances for earlier fixtures of Worldcup Tournament season 0
    /// </summary>
    public void WorldCupCalculateAIFixtureResultsForGroupStage()
    {
        // Decides the AI-only group matches of the current tour in list order, stopping at the
        // first match that involves the player's team. Only matches listed before the player's
        // first match are simulated here.
        foreach (CWorldTourTeam l_TeamObj in CGameFSM.Instance.CurrentTourData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam)
        {                        
            if (l_TeamObj.m_team1ID == CGameFSM.Instance.WorldCup_PlayerTeamID || l_TeamObj.m_team2ID == CGameFSM.Instance.WorldCup_PlayerTeamID)
            {
                break;
            }
            else
            {
                // An entry with a missing team is skipped, but the loop goes on to the next entry.
                if (l_TeamObj.m_team1ID == -1 || l_TeamObj.m_team2ID == -1)
                {
                    DebugUtils.Log("Either of the team is NONE ");
                    continue;
                }

                // A match that already has a result keeps it, so calling this again does not
                // re-roll earlier results.
                if (l_TeamObj.m_winningTeamID == -1)
                {
                    int l_WeightTeam1 = l_TeamObj.m_WinningWeightTeam1;
                    int l_WeightTeam2 = l_TeamObj.m_WinningWeightTeam2;

                    // The upper bound of the int overload of Random.Range is exclusive, so result
                    // runs from 0 to w1 + w2 - 1, and team1 wins w1 of those w1 + w2 outcomes.
                    // For example, weights 3 and 2 give results 0 to 4, and team1 wins on 0 to 2
                    // (3 in 5).
                    int result = UnityEngine.Random.Range(0, (l_WeightTeam1) + (l_WeightTeam2));

                    // With both weights 0, Random.Range(0, 0) returns 0. That fails result < 0, so
                    // team2 wins.
                    if ((0 <= result) && (result < l_WeightTeam1))
                    {
                        l_TeamObj.m_winningTeamID = l_TeamObj.m_team1ID;
                    }
                    else
                    {
                        l_TeamObj.m_winningTeamID = l_TeamObj.m_team2ID;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called whenever we want to reset world cup user data or we want to restart world cup
    /// </summary>
    /// <param name="a_ShallChangeState">If == true then state will change</param>
    public void ResetWorldCupUserData(bool a_ShallChangeState = true)
    {
        // Starts a World Cup over. It clears the player's team, match count and won and lost
        // flags, as well as every stage result, then saves. The reset flag marks that a save
        // answer should end on the main menu.
        m_isComingFromResetWorldCupData = true;
        WorldCup_PlayerTeamID = -1;
        m_UserNoOfMatchecsPlayed = 0;
        m_WorldCupWon = false;
        m_WorldCupLost = false;
        // Group-stage pairings are fixed, so only their winners are cleared back to -1.
        foreach (CWorldTourTeam l_TeamObj in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam)
        {                        
            l_TeamObj.m_winningTeamID = -1;            
        }
        // Qualifier, semifinal and final pairings are cleared to team 0, not -1, because they are
        // filled in again as the tournament progresses.
        foreach (CWorldTourTeam l_TeamObj in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1].m_lstOfTeam)
        {  
            l_TeamObj.m_team1ID = 0;
            l_TeamObj.m_team2ID = 0;
            l_TeamObj.m_winningTeamID = -1;
        }

        foreach (CWorldTourTeam l_TeamObj in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2].m_lstOfTeam)
        {                        
            l_TeamObj.m_team1ID = 0;
            l_TeamObj.m_team2ID = 0;
            l_TeamObj.m_winningTeamID = -1;
        }

        foreach (CWorldTourTeam l_TeamObj in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[3].m_lstOfTeam)
        {                        
            l_TeamObj.m_team1ID = 0;
            l_TeamObj.m_team2ID = 0;
            l_TeamObj.m_winningTeamID = -1;
        }
        // a_ShallChangeState is passed straight through as the update call's second argument.
        if (a_ShallChangeState)
        {
            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC,true);
        }
        else
        {
            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC,false);
        }
        // Online, the game document goes to the server, whose answer (NCBSyncUserData) brings the player to the main menu.
        CUserProfileRC.Instance.SaveAllData(true);
    }

    /// <summary>
    /// The answer to a save: a World Cup reset that waited for it ends on the main menu.
    /// </summary>
    internal void EndWorldCupResetIfWaiting()
    {
        // Does anything only when a reset is waiting for the answer. It removes the wait page and
        // goes to the main menu.
        if (m_isComingFromResetWorldCupData)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
            ChangeStateToMainMenu();
            // The flag is cleared last, so later save answers do not send the player back to the
            // main menu.
            m_isComingFromResetWorldCupData = false;
        }
    }
        
    /// <summary>
    /// Called for updating scores after some match of each fixture
    /// It is called in Rank table Calulations
    /// </summary>
    /// <param name="a_CurrentFixtureIndex"></param>
    /// <param name="a_MatchIndex"></param>
    /// <param name="a_Result"></param>
    public void WorldCupSaveCurrentFixtureData(int a_CurrentFixtureIndex, int a_MatchIndex, int a_Result)
    {
        // Counts one more played match and stores a_Result as the winner of match a_MatchIndex in
        // fixture a_CurrentFixtureIndex. GetTeamDetails reads 0 as a draw, -1 as not played, and
        // any other value as the winning team ID. Both indices must be in range.
        Instance.m_UserNoOfMatchecsPlayed += 1;
        WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[a_CurrentFixtureIndex].m_lstOfTeam[a_MatchIndex].m_winningTeamID = a_Result;
    }

    /// <summary>
    /// Called from worldCupRankTableCalulations Class
    /// </summary>
    /// <param name="a_ListOfIDs"></param>
    /// <returns></returns>
    private Dictionary<int, TeamDetails> GetTeamDetails(List<int> a_ListOfIDs)
    {
        // Builds the rank table from the World Cup group stage for the given team IDs. A win is
        // worth 2 points, a draw 1 and a loss 0, and only decided matches count toward matches
        // played. A team found in no group match is left out of the table.
        Dictionary<int, TeamDetails> l_RankTable = new Dictionary<int, TeamDetails>();
        TeamDetails l_TeamDetails;
        CFixtures l_Fixture = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0];
        for (int i = 0; i < a_ListOfIDs.Count; i++)
        {
            for (int j = 0; j < l_Fixture.m_lstOfTeam.Count; j++)
            {
                // A team is counted in every entry where it appears as either team1 or team2.
                if (a_ListOfIDs[i] == l_Fixture.m_lstOfTeam[j].m_team1ID || a_ListOfIDs[i] == l_Fixture.m_lstOfTeam[j].m_team2ID)
                {
                    l_TeamDetails = new TeamDetails();

                    // An ID listed twice in a_ListOfIDs is counted twice, because the second pass
                    // finds the existing entry and adds its matches again.
                    if (l_RankTable.ContainsKey(a_ListOfIDs[i]))
                    {
                        l_TeamDetails = l_RankTable[a_ListOfIDs[i]];
                        l_TeamDetails.m_TeamName = Instance.TeamData.GetTeamByID(a_ListOfIDs[i]).m_strTeamName;

                        //if team2 wins then, winningteamID returns greater then zero till now zero is considered draw
                        if (l_Fixture.m_lstOfTeam[j].m_winningTeamID != -1 && l_Fixture.m_lstOfTeam[j].m_winningTeamID != 0)
                        {
                            l_TeamDetails.m_TotalMatches = l_TeamDetails.m_TotalMatches + 1;
                            if (a_ListOfIDs[i] == l_Fixture.m_lstOfTeam[j].m_winningTeamID)
                            {
                                l_TeamDetails.m_TotalWon = l_TeamDetails.m_TotalWon + 1;
                                l_TeamDetails.m_TotalPoints = l_TeamDetails.m_TotalPoints + 2;
                            }
                            else
                                l_TeamDetails.m_TotalLost = l_TeamDetails.m_TotalLost + 1;

                            l_RankTable[a_ListOfIDs[i]] = l_TeamDetails;
                        }
                        else if (l_Fixture.m_lstOfTeam[j].m_winningTeamID == 0)
                        {
                            l_TeamDetails.m_TotalMatches = l_TeamDetails.m_TotalMatches + 1;
                            l_TeamDetails.m_TotalDraw = l_TeamDetails.m_TotalDraw + 1;
                            l_TeamDetails.m_TotalPoints = l_TeamDetails.m_TotalPoints + 1;

                            l_RankTable[a_ListOfIDs[i]] = l_TeamDetails;
                        }
                    }
                    else
                    {
                        // The first match found creates the team's entry with its name. For
                        // example, team 5 with a win, then a draw, then an unplayed match ends
                        // with 2 matches, 1 won, 1 draw and 3 points.
                        l_TeamDetails.m_TeamName = Instance.TeamData.GetTeamByID(a_ListOfIDs[i]).m_strTeamName;

                        //if team2 wins then, winningteamID returns greater then zero till now zero is considered draw
                        if (l_Fixture.m_lstOfTeam[j].m_winningTeamID != -1 && l_Fixture.m_lstOfTeam[j].m_winningTeamID != 0)
                        {
                            l_TeamDetails.m_TotalMatches = l_TeamDetails.m_TotalMatches + 1;
                            if (a_ListOfIDs[i] == l_Fixture.m_lstOfTeam[j].m_winningTeamID)
                            {
                                l_TeamDetails.m_TotalWon = l_TeamDetails.m_TotalWon + 1;
                                l_TeamDetails.m_TotalPoints = l_TeamDetails.m_TotalPoints + 2;
                            }
                            else
                                l_TeamDetails.m_TotalLost = l_TeamDetails.m_TotalLost + 1;
                        }
                        else if (l_Fixture.m_lstOfTeam[j].m_winningTeamID == 0)
                        {
                            l_TeamDetails.m_TotalMatches = l_TeamDetails.m_TotalMatches + 1;
                            l_TeamDetails.m_TotalDraw = l_TeamDetails.m_TotalDraw + 1;
                            l_TeamDetails.m_TotalPoints = l_TeamDetails.m_TotalPoints + 1;
                        }
                        else
                        {
                            // When the first match found is unplayed, the entry is added with zero
                            // matches, wins and losses. Later decided matches then add to it.
                            l_TeamDetails.m_TotalMatches = 0;
                            if (a_ListOfIDs[i] == l_Fixture.m_lstOfTeam[j].m_winningTeamID)
                            {
                                l_TeamDetails.m_TotalWon = 0;
                                l_TeamDetails.m_TotalPoints = 0;
                            }
                            else
                                l_TeamDetails.m_TotalLost = 0;
                        }
                        l_RankTable.Add(a_ListOfIDs[i], l_TeamDetails);
                    }
                }
            }
        }
        return l_RankTable;
    }

    /// <summary>
    /// Called from worldCupRankTableCalulations Class
    /// </summary>
    /// <param name="aDictionary"></param>
    private void SortInDescending(ref Dictionary<int, TeamDetails> aDictionary)
    {
        // Reorders the rank table by points, highest first, and replaces the caller's dictionary
        // through ref. For example, points A 3, B 5 and C 1 sort to C, A, B and then reverse to B,
        // A, C.
        var myList = aDictionary.ToList();
        myList.Sort((firstPair, secondPair) =>
        {
            return firstPair.Value.m_TotalPoints.CompareTo(secondPair.Value.m_TotalPoints);
        }
        );
        // List.Sort is not stable, so teams level on points come out in no set order.
        myList.Reverse();
        // The new dictionary carries the ranking only through the order its entries were added,
        // which its enumeration follows as long as nothing is removed from it.
        aDictionary = myList.ToDictionary(item => item.Key, item => item.Value);
    }
}
