/*
 * Reacts to the in-game skip button, chains master-data loads one after another, and copies fields
 * of a server response into the user profile, objectives, world tour and purchase state.
 * LoadMaster_PostLoad is the hub of the loading chain: for each master type that finishes, it
 * starts the load of another data set, so the order of loading lives in its switch. The response
 * readers each take a JSON object, read one key, split its text on ';' into records and on ','
 * into fields, and assign by position. Several of them also write values into PlayerPrefs, and
 * some add missing keys back into the response.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

public partial class CGameFSM : CFSM
{
	/// <summary>
	/// Plays the press sound, sets SkipButtonPress and removes the skip page, then acts on the
	/// transition event of the current in-game state; any other event only gets the sound and the
	/// flag.
	/// </summary>
	public void OnSkipButtonClick()
	{
        CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_procricket_button_press1_03);
		SkipButtonPress = true;
		RemoveSkipPage();
		CInGameState curInGameState = CInGameFSM.InGameFSM.GetCurrentState();
		switch (curInGameState.TransitionEvent)
		{
		case CInGameState.StateEvents.BattingEntryState:
			CUIManager.Instance.RemovePage(CUIPage.EUIPageId.TEAM_STRENGTH_ON_ENTRY);
			// Both flags are read before the branch, and 0 means that FTUE page has not been shown
			// yet. In that case the FTUE page opens instead of starting play, and
			// GamePlayStartHandler is not called on that path.
			int isC1FTUEComplete = PlayerPrefs.GetInt("rms_ftue_batting", 0) ;
			int isC2FTUEComplete = PlayerPrefs.GetInt("rms_ftue_bowling", 0);
			if (CGameSettings.IsPlayerBatting)
			{
				if(isC1FTUEComplete == 0)
				{
					CUIManager.Instance.AddPage(CUIPage.EUIPageId.FTUE_BATTING);	
					
					if(CurrentGameMode == EGameMode.WorldTour)
						CDMOEventPost.Instance.PostNavigationAction("FTUE", "UAE_batting", "2_batting_screen", string.Empty);
					else
						CDMOEventPost.Instance.PostNavigationAction("FTUE", "quickmatch_batting", "1_batting_screen", string.Empty);
					
					// After its own flag is stored, both keys are read again, so completion is
					// recorded only when both sides are done. For example, if bowling was flagged
					// in an earlier match and batting is flagged now, the FTUE manager, the
					// profile and the stored profile are all set to Complete.
					PlayerPrefs.SetInt("rms_ftue_batting", 1);
					if (PlayerPrefs.GetInt("rms_ftue_batting", 0) == 1 && PlayerPrefs.GetInt("rms_ftue_bowling", 0) == 1)
					{
						CGameFSM.Instance.FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Complete);
						CGameFSM.Instance.FTUEManager.SetState(CFTUEManager.eFTUEState.Complete);
						CGameFSM.Instance.FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);
						CUserProfileRC.Instance.RCProfileData.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete);
						StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC);
						CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete);
					}
				}
				else
				{
					// The batting FTUE was already shown, so play starts at once and the stats
					// card page is dropped.
					GamePlayStartHandler();
					MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();	
				}
			}
			else
			{
				// Mirrors the batting branch for the bowling FTUE, using the "rms_ftue_bowling"
				// flag.
				if(isC2FTUEComplete == 0)
				{
					CUIManager.Instance.AddPage(CUIPage.EUIPageId.FTUE_BOWLING);	
					
					if(CurrentGameMode == EGameMode.WorldTour)
						CDMOEventPost.Instance.PostNavigationAction("FTUE", "UAE_bowling", "1_bowling_screen", string.Empty);
					else
						CDMOEventPost.Instance.PostNavigationAction("FTUE", "quickmatch_bowling", "1_bowling_screen", string.Empty);

					
					PlayerPrefs.SetInt("rms_ftue_bowling", 1);
					if (PlayerPrefs.GetInt("rms_ftue_batting", 0) == 1 && PlayerPrefs.GetInt("rms_ftue_bowling", 0) == 1)
					{
						CGameFSM.Instance.FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Complete);
						CGameFSM.Instance.FTUEManager.SetState(CFTUEManager.eFTUEState.Complete);
						CGameFSM.Instance.FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);
						CUserProfileRC.Instance.RCProfileData.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete);
						StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC);
						CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete);
					}
				}
				else
				{
					GamePlayStartHandler();
					MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();	
				}
			}		
			break;
		// Both batsman FSMs go back to None before CheckBattingOrBowling, so the new batsman's
		// entry starts from a clean state.
		case CInGameState.StateEvents.BatsmanEntry:
			//Reset Batsman And Bowler State, 
			ModuleHandler.BatsmanModuleHandler.m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.None);
			ModuleHandler.BatsmanModuleHandler.m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.None);
			ModuleHandler.CheckBattingOrBowling();	
		
			if (CGameSettings.IsPlayerBatting)
			{
				MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();	
			}
			
			break;
		// When the player bats, control goes to batting selection so the player picks the next
		// batsman. Otherwise the striker and non-striker are assigned with (0,0,true) and
		// BatsmanEntry runs again.
		case CInGameState.StateEvents.BatsmanExit:
			ModuleHandler.BatsmanModuleHandler.m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.None);
			ModuleHandler.BatsmanModuleHandler.m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.None);
			if (CGameSettings.IsPlayerBatting)
			{	
				ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.BattingSelectionState);
				MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();	
			}
			else
			{
				ModuleHandler.AssignStrikerAndNonStriker(0,0,true);
				ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.BatsmanEntry);
			}
			
			
			break;
		// The cast expects the current state object for this event to be a
		// CBeforeResetForNextBall, so it can finish that state's skip.
		case CInGameState.StateEvents.BeforeResetForNextBall:
			((CBeforeResetForNextBall) curInGameState).SkipButtonCalled();
			break;
		case CInGameState.StateEvents.CupceremonyState:
			FielderCupCeremonyCompleted();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Opens the download popup first, so it is on screen while the asset bundles load.
	/// </summary>
	public void postLoading()
	{
		CUIManager.Instance.AddPage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP);
		
		//Loading AssetBundle Essentials
		Singleton<AssetBundleManager>.Instance.LoadAssetBundle();
		
		
	}
	
	
	/// <summary>
	/// Reached from PostAbusiveDataLoadCallBack. When online, version data always loads, and the
	/// stored GameVersion is not checked.
	/// </summary>
	private void StartDownloadingFiles()
	{
		if(NetworkManager.Instance.IsOnline)
		{
			VersionData.Instance.LoadVersionData();
		}
		else
		{
			// When offline, only a stored GameVersion of 0 shows the update message. Any other value
			// (a missing key gives 1) loads the local version data.
			if(PlayerPrefs.GetInt("GameVersion", 1) == 0)
			{
				CMasterTables.Instance.ShowUpdateRequiredMessage();
			}
			else
			{
				VersionData.Instance.LoadVersionData();
			}
		}
	}
	
	/// <summary>
	/// Every case only breaks, so no master type causes any action here.
	/// </summary>
	public void LoadMaster(MasterBase.EMasterType masterType)
	{
		switch(masterType)
		{
		case MasterBase.EMasterType.Version:
		{
			break;
		}
		case MasterBase.EMasterType.Economy:
		{
			break;
		}
		case MasterBase.EMasterType.Abusive:
		{
			break;
		}
		case MasterBase.EMasterType.MasterTable:
		{
			break;
		}
		}
	}
	/// <summary>
	/// Like LoadMaster, each case only breaks and nothing is done for any type.
	/// </summary>
	public void LoadMaster_CallBack(MasterBase.EMasterType masterType)
	{
		switch(masterType)
		{
		case MasterBase.EMasterType.Version:
		{
			break;
		}
		case MasterBase.EMasterType.Economy:
		{
			break;
		}
		case MasterBase.EMasterType.Abusive:
		{
			break;
		}
		case MasterBase.EMasterType.MasterTable:
		{
			break;
		}
		}
	}
	
	/// <summary>
	/// Each completed type starts the next load. For a logged-in user, Version starts batting AI
	/// data, batting or bowling AI data start world tour match info, and that starts economy
	/// values. Economy leads to events data, and events data leads to the superstar value. For a
	/// guest, Version moves the save files and starts world tour match info, which then starts
	/// abusive data. After that come promotion, store tab and master table, and the master table
	/// ends in the essential asset bundles. Any type without a case only logs a warning.
	/// </summary>
	public void LoadMaster_PostLoad(MasterBase.EMasterType masterType)
	{
		DebugUtils.Log("Loaded Master POSTLOAD: masterType = " + masterType.ToString() + " : UserManager.Instance.IsLoggedin = " + UserManager.Instance.IsLoggedin , 1,DebugCategory.ALL);
		switch(masterType)
		{
		case MasterBase.EMasterType.Version:
		{
			// Logged-in users go through the AI data first. Guests skip it, but their save files
			// are renamed to the last user's names before world tour data loads.
			if(UserManager.Instance.IsLoggedin)
			{
				BattingAIXMLdata.Instance.LoadData();	
			}
			else
			{
				UpdateGameSpecificUserDataFileName();
				WorldTourMatchInfoData.Instance.LoadData();
			}
			break;
		}
		case MasterBase.EMasterType.BattingAIXMLData:
		{
			WorldTourMatchInfoData.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.BowlingAIXMLData:
		{
			WorldTourMatchInfoData.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.WorldTourMatchInfoData:
		{
			// World tour match info splits the chain again: logged-in users continue with economy
			// values, guests with abusive data.
			if(UserManager.Instance.IsLoggedin)
			{
				EconomyValues.Instance.LoadData();
			}
			else
			{
				AbusiveData.Instance.LoadData();
			}
			break;
		}
		case MasterBase.EMasterType.Abusive:
		{
			PromotionData.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.PromotionMaster:
		{
			StoreTabData.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.StoreTabData:
		{
			MasterTableData.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.EventsData:
		{
			CSuperStarOfTheDayValue.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.ABTest:
		{
			EconomyValues.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.Economy:
		{
			EventsData.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.featuredPlayersData:      
		{
			DailyBonusGrid.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.DailyBonusGrid:
		{
			SalePopup.Instance.LoadData();
			break;
		}
		case MasterBase.EMasterType.SalesPopUp:
		{
			// The essential-download flag is cleared before LoadAssetBundle runs again, so this
			// pass is not treated as the essentials download.
			Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles = false;
			//Loading AssetBundle Essentials
			Singleton<AssetBundleManager>.Instance.LoadAssetBundle();
			break;
		}
		case MasterBase.EMasterType.MasterTable:
		{
			//Loading AssetBundle Essentials
			LoadEssAssetBundle();
			break;
		}
		default:
			DebugUtils.Warning("Somthing went really wrong at " + masterType);
			break;
		}
	}
	
	/// <summary>
	/// Moves two save files in persistentDataPath to per-user names by copying their text and
	/// deleting the unsuffixed file. For example, with LastLoggedInUser "abc", ".../UserData"
	/// becomes ".../UserData_abc". WriteAllText replaces any suffixed file that already exists.
	/// </summary>
	private void UpdateGameSpecificUserDataFileName()
	{
		string SaveFilePath = Application.persistentDataPath + "/UserProfileProCricket";
		DebugUtils.Log("UpdateGameSpecificUserDataFileName : SaveFilePath = " + SaveFilePath + " : CGameFSM.Instance.LastLoggedInUser = " + CGameFSM.Instance.LastLoggedInUser , 9,DebugCategory.USER2);
		if(File.Exists(SaveFilePath))
		{
			string FileContents = 	File.ReadAllText(SaveFilePath);
			File.WriteAllText(SaveFilePath + "_" + CGameFSM.Instance.LastLoggedInUser, FileContents);
			File.Delete(SaveFilePath);
		}
		else
		{
			DebugUtils.Log("UpdateGameSpecificUserDataFileName : File Doesn't Exist - SaveFilePath = " + SaveFilePath , 9,DebugCategory.USER2);
		}
		
		SaveFilePath = Application.persistentDataPath + "/UserData";
		DebugUtils.Log("UpdateGameSpecificUserDataFileName : SaveFilePath = " + SaveFilePath + " : CGameFSM.Instance.LastLoggedInUser = " + CGameFSM.Instance.LastLoggedInUser , 9,DebugCategory.USER2);
		if(File.Exists(SaveFilePath))
		{
			string FileContents = 	File.ReadAllText(SaveFilePath);
			File.WriteAllText(SaveFilePath + "_" + CGameFSM.Instance.LastLoggedInUser, FileContents);
			File.Delete(SaveFilePath);
		}
		else
		{
			DebugUtils.Log("UpdateGameSpecificUserDataFileName : File Doesn't Exist - SaveFilePath = " + SaveFilePath , 9,DebugCategory.USER2);
			
			// Only for UserData: if it is absent, the device is offline, no per-user copy exists,
			// and LocalUserLoggedInOrNot is true, a popup asks the player to restart online,
			// because no user data can be found.
			if(!NetworkManager.Instance.IsOnline && !File.Exists(SaveFilePath+"_"+CGameFSM.Instance.LastLoggedInUser) && LocalUserLoggedInOrNot())
			{
				CUIManager.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,OnUserDataNotFoundPopUpCreated);
			}
		}
	}

	/// <summary>
	/// Callback run when the generic popup page has been created. It fills in the restart-online
	/// message, sets m_ShowQuitGamePopUp, and hides the hint text.
	/// </summary>
	public void OnUserDataNotFoundPopUpCreated(CUIPage aPage)
	{
		CGenericPopupPage TempPage = aPage as CGenericPopupPage;
		TempPage.ShowPopUp("You need to restart the game online in order to continue.", CGenericPopupPage.eMessageType.ErrorInfo , "Internet Required", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		m_ShowQuitGamePopUp = true;
		HideHintText();
	}
	
	//Call statck of DataLoads.........
	public void PostVersionLoadCallBack()
	{
	}
	
	/// <summary>
	/// Once abusive data is loaded, the version-data step runs, or the offline update message
	/// appears.
	/// </summary>
	public void PostAbusiveDataLoadCallBack()
	{
		StartDownloadingFiles();
	}
	
	/// <summary>
	/// AB test data leads straight into the local login check.
	/// </summary>
	public void PostABTestDataReceived()
	{
		CheckForLocalLogin();	
	}
	
	public void LoadMasterTableData()
	{
	}
	
	public void LoadMasterTableDataCallBack()
	{
	}
	
	public void PostMasterTableDataLoad()
	{
	}
	
	/// <summary>
	/// Skips any economy-specific work and goes straight to PostFilesDownloaded.
	/// </summary>
	public void LoadMasterEconomyData()
	{
		PostFilesDownloaded();
	}
	
	public void PostEconomyDataLoad()
	{

		
	}
	
	/// <summary>
	/// A new user gets default data created. An existing user loads events data first, and
	/// PostLoadUpdatedEventsDataComplete then loads user data, so events always come before user
	/// data.
	/// </summary>
	public void PostLoadUpdatedInventoryComplete()
	{
		if (UserManager.Instance.IsNewUser)
		{
			CGameSettings.GenericPopupText = "Creating new user data";
			StorageManager.Instance.CreateDefaultData(LoadUpdateNetworkCall.CreateUserData);
		}
		else
		{
			StorageManager.Instance.LoadData(LoadUpdateNetworkCall.LoadUserEventsData);
		}
	}
	
	public void PostLoadUpdatedEventsDataComplete()
	{	
		StorageManager.Instance.LoadData(LoadUpdateNetworkCall.LoadUserData);		
	}
	
	
	/// <summary>
	/// Reads "dob2" as "version;obj,val;obj,val;obj,val". For example, "5;10,3;11,2;12,1" sets
	/// version 5, objectives [10,11,12] and values [3,2,1]. Fields after the fourth are ignored.
	/// </summary>
	private void SetUserDaliyObjective(JSON responseData)
	{
		// PC builds keep their daily objectives untouched.
		if (CDebugSettings.Instance.RunningForPCBuild)
			return;
		
		string dob = string.Empty;
		
		if (responseData.ContainsKey("dob2"))
		{
			dob = responseData["dob2"].ToString();
			// Drops the first and last character of the text before splitting it.
			dob = dob.Substring(1, dob.Length - 2);
			
			if (string.IsNullOrEmpty(dob))
				return;
			
			string[] words = dob.Split(';');
			List<int> objectives = new List<int>();
			List<int> values = new List<int>();
			
			// With fewer than four fields nothing is assigned, not even the version, because the
			// version is set inside the loop below.
			if (words.Length < 4)
				return;
			
			for (int wordCounter = 0; wordCounter < words.Length; wordCounter++) 
			{
				switch (wordCounter)
				{
				case 0:
					CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveVersion = int.Parse(words[wordCounter]);
					break;
				case 1:
				case 2:
				case 3:
					objectives.Add(int.Parse(words[wordCounter].Split(',')[0]));
					values.Add(int.Parse(words[wordCounter].Split(',')[1]));
					break;
				default:
					break;
				}
			}
			
			CUserProfileRC.Instance.UserObjectivesData.SetNewDOBForUser(objectives.ToArray(), values.ToArray());
		}
	}
	
	/// <summary>
	/// Reads "pro2" after removing every ';' and '"', then splits on ','. Fields by position are:
	/// XP, wins, losses, draws, team name, FTUE status, favourite team, cards granted, logo id,
	/// home favourite team, and sync version. For example, "120,4,2,0,Tigers,..." sets XP 120, 4
	/// wins, 2 losses and team "Tigers". A shorter list leaves the later fields as they were.
	/// </summary>
	private void SetUserProfile(JSON responseData)
	{
		string profile = string.Empty;
		
		if (responseData.ContainsKey("pro2"))
		{
			profile = responseData["pro2"].ToString();

			string[] words = profile.Replace(";", string.Empty).Replace("\"", string.Empty).Split(',');
			for (int wordCounter = 0; wordCounter < words.Length; wordCounter++) 
			{
				DebugUtils.Log("words[" + wordCounter + "] = " + words[wordCounter] , 3,DebugCategory.USER2);
				switch (wordCounter)
				{
				case 0:
					CUserProfileRC.Instance.RCProfileData.GameXP = int.Parse(words[wordCounter]);
					break;
				case 1:
					CUserProfileRC.Instance.RCProfileData.MatchWin = int.Parse(words[wordCounter]);
					break;
				case 2:
					CUserProfileRC.Instance.RCProfileData.MatchLose = int.Parse(words[wordCounter]);
					break; 
				case 3:
					CUserProfileRC.Instance.RCProfileData.MatchDraw = int.Parse(words[wordCounter]);
					break;
				case 4:
				
					// An empty team name falls back to the response's "uid", and to
					// "ProCricketTeam" if that is empty too.
					if(string.IsNullOrEmpty(words[wordCounter]))
					{
						string userId = (string)responseData["uid"];
						if (string.IsNullOrEmpty(userId))
						{
							CUserProfileRC.Instance.RCProfileData.TeamName = "ProCricketTeam";							
						}
						else
						{
							CUserProfileRC.Instance.RCProfileData.TeamName = userId;
						}
					}
					else
					{
						CUserProfileRC.Instance.RCProfileData.TeamName = words[wordCounter];
					}
					
					break;
				case 5:
					CUserProfileRC.Instance.RCProfileData.SetFTUEStatus(CUtilities.ConvertStringToEnum<CFTUEManager.eFTUEStatus>(words[wordCounter]));
					break;
				case 6:
					CUserProfileRC.Instance.RCProfileData.SetFAVTeamID(int.Parse(words[wordCounter]));
					break;
				case 7:
					CUserProfileRC.Instance.RCProfileData.FTUECardsGranted = bool.Parse(words[wordCounter]);
					break;
				case 8:
					int teamLogoId = int.Parse(words[wordCounter]);
					// Negative logo ids are stored as 0, so -1 becomes logo 0.
					if( teamLogoId >= 0)
					{
						CUserProfileRC.Instance.RCProfileData.TeamLogoId = teamLogoId;
					}
					else
					{
						
						CUserProfileRC.Instance.RCProfileData.TeamLogoId = 0;
					}
					break;
				case 9:
					UserHomeFavTeamsId = int.Parse(words[wordCounter]);
					break;
				case 10:
					CUserProfileRC.Instance.RCProfileData.m_iSyncVersion = int.Parse(words[wordCounter]);
					break;
				default:
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Reads "storage2" as "key,value;key,value" into a dictionary, for example "3,10;7,2" becomes
	/// {3:10, 7:2}. Records that do not split into exactly two parts are skipped, such as the empty
	/// piece after a trailing ';'. A repeated key makes Dictionary.Add throw.
	/// </summary>
	private void setUserStorage(JSON responseData)
	{
		string storage = string.Empty;
		
		if (responseData.ContainsKey("storage2"))
		{
			Dictionary<int, int> localData = new Dictionary<int, int>();
			
			storage = responseData["storage2"].ToString();

			string[] words = storage.Replace("\"", string.Empty).Split(';');
			for (int wordCounter = 0; wordCounter < words.Length; wordCounter++) 
			{
				string[] word = words[wordCounter].Replace("\"", string.Empty).Split(',');
				if (word.Length == 2)
				{
					localData.Add(int.Parse(word[0]), int.Parse(word[1]));
				}
			}
			
			// Local storage is replaced only when at least one pair was read, so an empty
			// "storage2" leaves the old data in place.
			if ((localData != null) && (localData.Count > 0))
			{
				CUserProfileRC.Instance.UserObjectivesData.SetlocalStorageData(localData);
			}
		}
	}
	
	/// <summary>
	/// Same format and rules as setUserStorage, applied to "ach2", and the result is passed to
	/// SetAchivmentData only when it is non-empty.
	/// </summary>
	private void setAchievement(JSON responseData)
	{
		string aData = string.Empty;
		
		if (responseData.ContainsKey("ach2"))
		{
			Dictionary<int, int> aachivmentData = new Dictionary<int, int>();
			aData = responseData["ach2"].ToString();

			string[] words = aData.Replace("\"", string.Empty).Split(';');
			for (int wordCounter = 0; wordCounter < words.Length; wordCounter++) 
			{
				string[] word = words[wordCounter].Replace("\"", string.Empty).Split(',');
				if (word.Length == 2)
				{
					aachivmentData.Add(int.Parse(word[0]), int.Parse(word[1]));
				}
			}
			
			if ((aachivmentData != null) && (aachivmentData.Count > 0))
			{
				CUserProfileRC.Instance.UserObjectivesData.SetAchivmentData(aachivmentData);
			}
		}
	}
	
	
	/// <summary>
	/// Each "season" record is "id,lock,active", matched against m_iID of the seasons in
	/// m_CurrentTourData. The seasons change only when the third field is present, so a record with
	/// two fields changes nothing.
	/// </summary>
	private void setWorldTourSeasonData(JSON responseData)
	{
		string allSeasonData = string.Empty;
		
		if (responseData.ContainsKey("season"))
		{
			allSeasonData = responseData["season"].ToString();

			string[] words = allSeasonData.Replace("\"", string.Empty).Split(';');
			for (int wordCounter = 0; wordCounter < words.Length; wordCounter++) 
			{
				string[] word = words[wordCounter].Replace("\"", string.Empty).Split(',');
				int TourIDs = -1;
				int seasonLock = -1;
				int seasonActive = -1;
				for (int subCounter = 0; subCounter < word.Length; subCounter++) 
				{
					
					
					switch (subCounter)
					{
					case 0:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null && word[subCounter] != null)
							TourIDs = int.Parse(word[subCounter]);						
						break;
					case 1:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
							seasonLock = int.Parse(word[subCounter]);						
						break;	
					case 2:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
						{
							seasonActive = int.Parse(word[subCounter]);
							
							if (m_CurrentTourData != null)
							{
								foreach (CSeason seasons in m_CurrentTourData.Tour.m_lstOfSeason)
								{
									// With unlock-all set, every season is unlocked. m_bActive is
									// left unchanged.
									if (CDebugSettings.Instance.m_bUnlockAllTour)
									{
										seasons.m_bLock = false;
									}
									else
									{
										if (seasons.m_iID == TourIDs)
										{
											// A lock of 0 unlocks the season and any other value
											// locks it; active works the same way. For example,
											// "3,0,1" unlocks season 3 and makes it active.
											if (seasonLock == 0)
										 	    seasons.m_bLock = false;
											else
												seasons.m_bLock = true;
											if (seasonActive == 0)
												seasons.m_bActive = false;
											else
												seasons.m_bActive = true;
										}
									}
								}
							}
						}						
						break;
						
					}
				}
			
			}
		}
	}
	
	/// <summary>
	/// Each "fixture" record is "seasonId,fixtureId,lock", and it is applied when its third field
	/// is read. A lock of 1 locks the fixture and any other value unlocks it. For example, "2,5,0"
	/// unlocks fixture 5 of season 2.
	/// </summary>
	private void setWorldTourFixtureData(JSON responseData)
	{
		string WTourMatches = string.Empty;
		
		if (responseData.ContainsKey("fixture"))
		{
			WTourMatches = responseData["fixture"].ToString();

			string[] words = WTourMatches.Replace("\"", string.Empty).Split(';');
			for (int wordCounter = 0; wordCounter < words.Length; wordCounter++) 
			{
				string[] word = words[wordCounter].Replace("\"", string.Empty).Split(',');
				int TourIDs = -1;
				int fixtureID = -1;
				int seasonLock = -1;
				for (int subCounter = 0; subCounter < word.Length; subCounter++) 
				{
					
					switch (subCounter)
					{
					case 0:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
							TourIDs = int.Parse(word[subCounter]);						
						break;
					case 1:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
							fixtureID = int.Parse(word[subCounter]);						
						break;	
					case 2:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
						{
							seasonLock = int.Parse(word[subCounter]);
							foreach (CSeason seasons in m_CurrentTourData.Tour.m_lstOfSeason)
							{
								if (seasons.m_iID == TourIDs)
								{
									foreach (CFixtures fixtures in seasons.m_lstOfFixtures)
									{
										// With unlock-all set, every fixture of the matching
										// season is unlocked.
										if (CDebugSettings.Instance.m_bUnlockAllTour)
										{
											fixtures.m_bLock = false;
										}
										else
										{
											if (fixtures.m_iID == fixtureID)
											{
												if (seasonLock == 1)
												{
													fixtures.m_bLock = true;
												}
												else
												{
													fixtures.m_bLock = false;
												}
											}
										}
									}

									// After a matching season's fixtures are updated, an unlocked
									// season with more than one fixture always has its first
									// fixture unlocked. A season with exactly one fixture does not
									// get this step.
									if (!seasons.m_bLock && seasons.m_lstOfFixtures.Count > 1 && seasons.m_lstOfFixtures[0] != null)
						    			seasons.m_lstOfFixtures[0].m_bLock = false;
								}
							}
						}
						break;
					}
				}
			
			}
		}
	}
	
	/// <summary>
	/// Each "fixtureTeam" record is "seasonId,fixtureId,matchId,status", applied to
	/// m_WorldTourData, not m_CurrentTourData. The status number is cast straight to EMatchStatus
	/// on every team whose m_iMatchID matches.
	/// </summary>
	private void setWorldTourTeamData(JSON responseData)
	{
		string WTourMatches = string.Empty;
		
		if (responseData.ContainsKey("fixtureTeam"))
		{
			WTourMatches = responseData["fixtureTeam"].ToString();

			string[] words = WTourMatches.Replace("\"", string.Empty).Split(';');
			for (int wordCounter = 0; wordCounter < words.Length; wordCounter++) 
			{
				string[] word = words[wordCounter].Replace("\"", string.Empty).Split(',');
				int TourIDs = -1;
				int fixtureID = -1;
				int fixtureTeamID = -1;
				int fixureStatus = -1;
				for (int subCounter = 0; subCounter < word.Length; subCounter++) 
				{
					
					switch (subCounter)
					{
					case 0:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
							TourIDs = int.Parse(word[subCounter]);						
						break;
					case 1:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
							fixtureID = int.Parse(word[subCounter]);						
						break;	
					case 2:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
							fixtureTeamID = int.Parse(word[subCounter]);						
						break;	
					case 3:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
						{
							DebugUtils.Log("fixture ID : " + word[subCounter] , 0,DebugCategory.ALL);
							fixureStatus = int.Parse(word[subCounter]);
							foreach (CSeason seasons in m_WorldTourData.Tour.m_lstOfSeason)
							{
								if (seasons.m_iID == TourIDs)
								{
									foreach (CFixtures fixtures in seasons.m_lstOfFixtures)
									{
										if (fixtures.m_iID == fixtureID)
										{
											foreach (CWorldTourTeam team in fixtures.m_lstOfTeam)
											{
												if (team.m_iMatchID == fixtureTeamID)
											    {
													team.m_MatchStatus = (CWorldTourTeam.EMatchStatus) fixureStatus;
											    }
											}
										}
									}
								}
							}
						}
						break;
					}
				}
			
			}
		}
	}
	
	/// <summary>
	/// First checks whether the response text contains the key name, then whether it is a key. If
	/// it is, the value is copied to the field and PlayerPrefs. If the name is missing, the current
	/// field is written into the response and read back, and PlayerPrefs is left unchanged. The
	/// five readers that follow use the same pattern.
	/// </summary>
	private void setPlayerCountryLevelInfo(JSON responseData)
	{
		if (responseData.ToString().Contains("PlayerCountryLevel_Info"))
		{
			if (responseData.ContainsKey("PlayerCountryLevel_Info"))
			{
				m_PlayerCountryLevel = (string)responseData["PlayerCountryLevel_Info"];
				PlayerPrefs.SetString("PlayerCountry", m_PlayerCountryLevel);
			}
		}
		else
		{
			responseData.Add("PlayerCountryLevel_Info", m_PlayerCountryLevel);
			m_PlayerCountryLevel = (string)responseData["PlayerCountryLevel_Info"];
		}
	}	
	
	/// <summary>
	/// Same pattern as the country level, with the value read as a string and parsed to int. For
	/// example, "3" sets level 3 and PlayerPrefs "OnlyBattingLevel".
	/// </summary>
	private void setOnlyBattingLevelInfo(JSON responseData)
	{
		if (responseData.ToString().Contains("OnlyBattingLevel_Info"))
		{
			if (responseData.ContainsKey("OnlyBattingLevel_Info"))
			{
				m_OnlyBattingLevel = int.Parse((string)responseData["OnlyBattingLevel_Info"]);
				PlayerPrefs.SetInt("OnlyBattingLevel", m_OnlyBattingLevel);
			}
		}
		else
		{
			responseData.Add("OnlyBattingLevel_Info", m_OnlyBattingLevel.ToString());
			m_OnlyBattingLevel = int.Parse((string)responseData["OnlyBattingLevel_Info"]);
		}
	}
	
	/// <summary>
	/// Same pattern for the batting-only purchase, stored as an int in "OnlyBatting_mode".
	/// </summary>
	private void setOnlyBattingInfo(JSON responseData)
	{
		if (responseData.ToString().Contains("OnlyBatting_Info"))
		{
			if (responseData.ContainsKey("OnlyBatting_Info"))
			{
				m_IsOnlyBattingPurchased = int.Parse((string)responseData["OnlyBatting_Info"]);
				PlayerPrefs.SetInt("OnlyBatting_mode", m_IsOnlyBattingPurchased);
			}
		}
		else
		{
			responseData.Add("OnlyBatting_Info", m_IsOnlyBattingPurchased.ToString());
			m_IsOnlyBattingPurchased = int.Parse((string)responseData["OnlyBatting_Info"]);
		}
	}
	
	/// <summary>
	/// Same pattern for ad removal, stored as an int in "remove_ads".
	/// </summary>
	private void setRemoveAdInfo(JSON responseData)
	{
		if (responseData.ToString().Contains("RemoveAds_Info"))
		{
			if (responseData.ContainsKey("RemoveAds_Info"))
			{
				m_IsRemoveAdPurchased = int.Parse((string)responseData["RemoveAds_Info"]);
				PlayerPrefs.SetInt("remove_ads", m_IsRemoveAdPurchased);
			}
		}
		else
		{
			responseData.Add("RemoveAds_Info", m_IsRemoveAdPurchased.ToString());
			m_IsRemoveAdPurchased = int.Parse((string)responseData["RemoveAds_Info"]);
		}
	}
	
	/// <summary>
	/// Same pattern for the 2-over quick match value, stored in "QuickMatchMode_2". The 5- and
	/// 20-over readers below match it with their own keys.
	/// </summary>
	private void setQuickMatch_Over2(JSON responseData)
	{
		if (responseData.ToString().Contains("QuickMatchOver_2"))
		{
			if (responseData.ContainsKey("QuickMatchOver_2"))
			{
				m_QuickMatch_Over_2 = int.Parse((string)responseData["QuickMatchOver_2"]);
				PlayerPrefs.SetInt("QuickMatchMode_2", m_QuickMatch_Over_2);
			}
		}
		else
		{
			responseData.Add("QuickMatchOver_2", m_QuickMatch_Over_2.ToString());
			m_QuickMatch_Over_2 = int.Parse((string)responseData["QuickMatchOver_2"]);
		}
	}
	
	private void setQuickMatch_Over5(JSON responseData)
	{
		if (responseData.ToString().Contains("QuickMatchOver_5"))
		{
			if (responseData.ContainsKey("QuickMatchOver_5"))
			{
				m_QuickMatch_Over_5 = int.Parse((string)responseData["QuickMatchOver_5"]);
				PlayerPrefs.SetInt("QuickMatchMode_5", m_QuickMatch_Over_5);
			}
		}
		else
		{
			responseData.Add("QuickMatchOver_5", m_QuickMatch_Over_5.ToString());
			m_QuickMatch_Over_5 = int.Parse((string)responseData["QuickMatchOver_5"]);
		}
	}
	
	private void setQuickMatch_Over20(JSON responseData)
	{
		if (responseData.ToString().Contains("QuickMatchOver_20"))
		{
			if (responseData.ContainsKey("QuickMatchOver_20"))
			{
				m_QuickMatch_Over_20 = int.Parse((string)responseData["QuickMatchOver_20"]);
				PlayerPrefs.SetInt("QuickMatchMode_20", m_QuickMatch_Over_20);
			}
		}
		else
		{
			responseData.Add("QuickMatchOver_20", m_QuickMatch_Over_20.ToString());
			m_QuickMatch_Over_20 = int.Parse((string)responseData["QuickMatchOver_20"]);
		}
	}
	
	/// <summary>
	/// Each "WorldCup_UserInfo" record gives team id, matches played, two ignored fields, cups won,
	/// and purchased as "true" or "false". When there are several records, later ones overwrite
	/// earlier ones, and empty fields leave the instance values alone.
	/// </summary>
	private void setWorldCupInfo(JSON responseData)
	{
		string WorldCup_UserInfo = string.Empty;
		
		if (responseData.ContainsKey("WorldCup_UserInfo"))
		{
			WorldCup_UserInfo = responseData["WorldCup_UserInfo"].ToString();

			string[] words = WorldCup_UserInfo.Replace("\"", string.Empty).Split(';');
			for (int wordCounter = 0; wordCounter < words.Length; wordCounter++) 
			{
				string[] word = words[wordCounter].Replace("\"", string.Empty).Split(',');
				int PlayerTeamID = -1;
				int UserNoOfMatchecsPlayed = 0;//Assuming no World Cup has been played so far
				for (int subCounter = 0; subCounter < word.Length; subCounter++) 
				{
					switch (subCounter)
					{
					case 0:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
						{
							PlayerTeamID = int.Parse(word[subCounter]);
							Instance.WorldCup_PlayerTeamID = PlayerTeamID;
						}
						break;
					case 1:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
						{
							UserNoOfMatchecsPlayed = int.Parse(word[subCounter]);
							Instance.m_UserNoOfMatchecsPlayed = UserNoOfMatchecsPlayed;
							
							// A non-zero UserNoOfMatchecPlayed in the debug settings replaces the
							// parsed match count.
							if ((int)CDebugSettings.Instance.UserNoOfMatchecPlayed != 0)
							{
								Instance.m_UserNoOfMatchecsPlayed = (int)CDebugSettings.Instance.UserNoOfMatchecPlayed;
							}
						}
						break;
					case 2:
						break;
					case 3:
						break;
					case 4:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
						{
							m_NoOfWorldCupWon = int.Parse(word[subCounter]);
						}
						break;
					case 5:
						if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
						{
							if (!word[subCounter].Equals(string.Empty) && word[subCounter] != null)
							{
								m_IsWorldCupPurchased = bool.Parse(word[subCounter]);
							}
							// The WorldCupUnlocked debug setting forces the purchase to true, but
							// only when the field is present and not empty.
							if (CDebugSettings.Instance.WorldCupUnlocked)
							{
								m_IsWorldCupPurchased = true;
							}
						}
						break;
					}
				}
			
			}
		}
	}
}
