/*
 * Runs every scene change behind an additive loading screen. SwitchLevel stores the from and to
 * scenes and starts one coroutine chosen by that pair. Each coroutine loads the loading scene,
 * destroys the old scene's objects by tag, unloads unused assets, loads the target scenes
 * additively, readies the UI pages and advances the progress bar through Percentage against the
 * steps total it set first. aOp holds the latest AsyncOperation, which CSceneLoadingLine reads
 * every frame. The splash route also starts an App42 login, and every route except the splash one
 * ends in DeletionOfLoadingScene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

/// <summary>
/// Singleton MonoBehaviour that is also the App42 callback for its own user-service calls, so login
/// and cache-reset replies come back to OnSuccess and OnException.
/// </summary>
public class CSceneLoadingHandler : MBSingleton<CSceneLoadingHandler>,  App42CallBack {

	private const string BANNER_KEY = "YOUR_BANNER_AD_UNIT_ID";

	/// <summary>
	/// Scene being left. Its enum name doubles as the tag of the root object the coroutines
	/// destroy. Both scene fields return to None in DeletionOfLoadingScene.
	/// </summary>
	private CGameSettings.EGameScenes m_currentScene = CGameSettings.EGameScenes.None;
	/// <summary>
	/// Target scene. The splash route casts it to int and loads that build index, so its enum
	/// values must line up with the build indices.
	/// </summary>
	private CGameSettings.EGameScenes m_newScene = CGameSettings.EGameScenes.None;

	/// <summary>
	/// Set true by SwitchLevel and cleared only by DeletionOfLoadingScene. A pair that SwitchLevel
	/// does not route starts nothing and leaves it true.
	/// </summary>
	public bool IsSceneSwitching;
	
	[HideInInspector]
	public UIProgressBar progressBar;

	/// <summary>
	/// Overwritten by each load and unload step, so it always points at the latest operation.
	/// CSceneLoadingLine polls its progress.
	/// </summary>
	public AsyncOperation aOp;
	
	private UILabel progressBarPer;
	
	/// <summary>
	/// Denominator for Percentage. Each route sets it before its first Percentage call, so with
	/// steps 6 a call with 3 shows 50%.
	/// </summary>
	private float steps;

	public static CGameState.StateEvents _WdsTransitionState = CGameState.StateEvents.EVENTS_WDS_FIXTURES_STATE;
	
	private UserService userService;
	
	/// <summary>
	/// Sets up App42 and tries a silent login. Authentication runs only when a saved id and
	/// password exist, no issue was stored from the last login, and the network is online. The
	/// reply arrives through OnSuccess or OnException rather than here, and this coroutine ends
	/// after one frame.
	/// </summary>
	IEnumerator loginuser()
	{
		
		App42API.Initialize("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");
		userService = App42API.BuildUserService();

		Singleton<ShephzMACalls>.Instance.EnableShepzMAEventService();

		string loginId       = PlayerPrefs.GetString("loginId", string.Empty),
		       loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty),
		       issueOnLastLogin = PlayerPrefs.GetString("issueOnLastLogin", string.Empty);

		if( !string.IsNullOrEmpty( loginId ) && 
		    string.IsNullOrEmpty( issueOnLastLogin ) && 
		    !string.IsNullOrEmpty( loginPassword ) &&
		    Singleton<NetworkManager>.Instance.IsOnline )
		{
			userService.AuthenticateWithAdditionalData( loginId, loginPassword, this );
		}
		yield return null;
	}


    #region App42 Callbacks
    /// <summary>
    /// Receives replies from both AuthenticateWithAdditionalData and UpdateForceClearCache, and
    /// casts the response to User in both cases. When the user carries the force-clear flag, all
    /// local data is wiped and the flag is then reset on the server for the same id.
    /// </summary>
    public void OnSuccess(object response)
    {
        var _user = (User)response;
        if (_user.GetForceClearCache())
        {
 			// Read before DeleteAll, because DeleteAll would erase the login id that the reset
 			// call below needs.
 			string playerId = PlayerPrefs.GetString ("loginId", string.Empty);
            PlayerPrefs.DeleteAll();
            SerializedSave.DeleteAllFile();
            Caching.CleanCache();

            // Directory.GetFiles without a search option lists only the top level, so files inside
            // subfolders of persistentDataPath are not deleted.
            foreach (var _file in Directory.GetFiles(Application.persistentDataPath ))
            {
                File.Delete(_file);
            }


			// Passes this object as the callback, so the reply to the reset comes back into
			// OnSuccess.
			userService.UpdateForceClearCache (playerId, false, this);
        }
    }

    /// <summary>
    /// Errors from the login or the reset call are dropped and nothing retries.
    /// </summary>
    public void OnException(Exception e)
    {
    }
    #endregion
    
    /// <summary>
    /// Loads a build index additively and publishes the operation in aOp so the progress line
    /// follows it. A caller that yields on this coroutine resumes only once the load is done.
    /// </summary>
    IEnumerator LoadLevelByWaiting(int SceneId)
	{
		aOp = Application.LoadLevelAdditiveAsync(SceneId);
		
		DebugUtils.Log (SceneId);
		while (!aOp.isDone)
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// The fields reset at once, but the coroutine destroys the loading scene a frame later. For
	/// that frame IsSceneSwitching is already false while the loading screen is still present.
	/// </summary>
	public void DeletionOfLoadingScene ()
	{
		StartCoroutine(DeletionOfLoading());
		m_newScene = CGameSettings.EGameScenes.None;
		m_currentScene = CGameSettings.EGameScenes.None;
		
		IsSceneSwitching = false;
	}
	
	/// <summary>
	/// Destroys the object tagged with the LoadingScene name, then waits past two frame ends so the
	/// destroyed object is really gone before UnloadUnusedAssets runs. The assets it referenced can
	/// then be freed.
	/// </summary>
	IEnumerator DeletionOfLoading()
	{
		yield return null;
		Destroy(GameObject.FindGameObjectWithTag( CGameSettings.EGameScenes.LoadingScene.ToString() ));
		yield return null;

		yield return new WaitForEndOfFrame ();

		yield return new WaitForEndOfFrame ();

		aOp = Resources.UnloadUnusedAssets ();
		while (!aOp.isDone)
			yield return null;
	}

	/// <summary>
	/// None to BaseScene runs the splash loader. MenuSceneUI to GameSceneUI starts a match, and
	/// GameSceneUI to itself starts the second inning. GameSceneUI to EmptyScene returns to the
	/// menu, and GameSceneUI to GameScene_00 restarts.
	/// </summary>
	public void SwitchLevel(CGameSettings.EGameScenes aFromScene, CGameSettings.EGameScenes aToScene)
	{
		IsSceneSwitching = true;
		m_currentScene = aFromScene;
		m_newScene = aToScene;

		switch (m_newScene) 
		{
			case CGameSettings.EGameScenes.BaseScene:
				if( m_currentScene == CGameSettings.EGameScenes.None)
				{
					// On this branch the banner is keyed by the from-scene name, which is None.
					CAdsManager.m_Instance.CreateBanner (BANNER_KEY, aFromScene.ToString());
		     	  	StartCoroutine (BaseSceneLoaderFromSplash ());
				}
				break;
			case CGameSettings.EGameScenes.GameSceneUI:
				switch (m_currentScene)
				{
					case CGameSettings.EGameScenes.MenuSceneUI:
				StartCoroutine (GameFromMainMenu ());
						break;
					case CGameSettings.EGameScenes.GameSceneUI:
				StartCoroutine (GameSecondInning ());
						break;
				}
				break;
			case CGameSettings.EGameScenes.EmptyScene:
				if( m_currentScene == CGameSettings.EGameScenes.GameSceneUI)
					StartCoroutine(MainMenuFromGame ());
				break;
			case CGameSettings.EGameScenes.GameScene_00:
				if( m_currentScene == CGameSettings.EGameScenes.GameSceneUI)
					StartCoroutine (RestartGame ());
				break;
		}
	}

	/// <summary>
	/// Starts the second inning. steps is 6 and the last call is Percentage(6), so the bar ends at
	/// 100%.
	/// </summary>
	IEnumerator GameSecondInning()
	{
		CAdsManager.m_Instance.CreateBanner (BANNER_KEY, CGameFSM.Instance.CurrentState.m_stateEvent.ToString ());
		steps = 6f;
		float a_startTime = Time.realtimeSinceStartup;
		DebugUtils.Log ("1 test GameSecondInning : "+(Time.realtimeSinceStartup-a_startTime));
		yield return StartCoroutine (AddLoadingScene ());
		
		// Started without waiting. It polls each frame for the SCENE_LOADING object and then fills
		// progressBar and progressBarPer.
		StartCoroutine (GetProgressBarObject ());
		
		DebugUtils.Log ("2 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		Percentage (2);
		yield return new WaitForEndOfFrame ();
		
		// The FSM moves to gameplay first. The game scene itself is loaded later by
		// CLoadingState.LoadGameScene, and AfterLoadingComplete runs only after that load
		// finishes.
		CGameFSM.Instance.TransitionTo (CGameState.StateEvents.GAMEPLAY_STATE,true);
		Percentage (3);
		yield return null;
		
		DebugUtils.Log ("3 test : "+(Time.realtimeSinceStartup-a_startTime));

		yield return null;
		Percentage (4);
		
		CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();
		yield return null;
		
		DebugUtils.Log ("4 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		Percentage (5);
		CLoadingState _state = CGameFSM.Instance.GetStateByTransitionEvent<CLoadingState> (CGameState.StateEvents.LOADING_STATE);
		yield return StartCoroutine (_state.LoadGameScene ());
		Percentage (6);

		DebugUtils.Log ("5 test : "+(Time.realtimeSinceStartup-a_startTime));
		_state.AfterLoadingComplete ();
		yield return null;
		
		DebugUtils.Log ("6 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		DeletionOfLoadingScene();
		
		DebugUtils.Log ("7 test : "+(Time.realtimeSinceStartup-a_startTime));
		CAdsManager.m_Instance.DestroyBanner ();
	}

	IEnumerator AddLoadingScene()
	{
		// The build index depends on whether the current resolution is 16:9. Callers wait until it
		// is fully loaded before searching for its objects.
		aOp = Application.LoadLevelAdditiveAsync( CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 3 : 8 );
		while (!aOp.isDone)
			yield return null;
	}

	/// <summary>
	/// Returns from a match to the menu. It clears the UI root, then destroys the old scene root,
	/// the GameScene object and every GameController and AvatarController object, each one frame
	/// apart. Next it unloads assets, loads the menu scene chosen by resolution, readies the pages
	/// and lets TestGameEndReason pick the next state. steps is 10 and Percentage(10) ends the bar
	/// at 100%.
	/// </summary>
	IEnumerator MainMenuFromGame()
	{
		CAdsManager.m_Instance.CreateBanner (BANNER_KEY, CGameFSM.Instance.CurrentState.m_stateEvent.ToString ());
		float a_startTime = Time.realtimeSinceStartup;
		steps = 10f;
		DebugUtils.Log ("1 test MainMenuFromGame : "+(Time.realtimeSinceStartup-a_startTime));
		yield return StartCoroutine (AddLoadingScene ());
		
		StartCoroutine (GetProgressBarObject ());

		CGameFSM.Instance.UIRoot = null;
		
		DebugUtils.Log ("2 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		Percentage (2);
		yield return null;
		Destroy(GameObject.FindGameObjectWithTag (m_currentScene.ToString ()));
		
		
		DebugUtils.Log ("3 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		Percentage (3);
		yield return null;

		Destroy(GameObject.FindGameObjectWithTag ("GameScene"));
		
		DebugUtils.Log ("4 test : "+(Time.realtimeSinceStartup-a_startTime));

		yield return null;
		// FindGameObjectsWithTag returns an empty array when no object has the tag, so the loop
		// then does nothing.
		GameObject[] aObjLst = GameObject.FindGameObjectsWithTag ("GameController");
		for (int i=0; i<aObjLst.Length; i++) {
			Destroy (aObjLst [i]);
		}
		Percentage (5);
		
		DebugUtils.Log ("5 test : "+(Time.realtimeSinceStartup-a_startTime));
				
		yield return null;
		aObjLst = GameObject.FindGameObjectsWithTag ("AvatarController");
		for (int i=0; i<aObjLst.Length; i++) {
			Destroy (aObjLst [i]);
		}
		Percentage (6);
		
		DebugUtils.Log ("6 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		yield return null;

		DebugUtils.Log ("7 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		aOp = Resources.UnloadUnusedAssets ();
		
		DebugUtils.Log ("8 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		while (!aOp.isDone)
			yield return null;
		
		Percentage (7);
		
		DebugUtils.Log ("9 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return StartCoroutine (LoadLevelByWaiting (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 4 : 6));
		
		DebugUtils.Log ("10 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return new WaitForEndOfFrame ();
		CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();
		yield return new WaitForEndOfFrame ();
		Percentage (10);
		
		DebugUtils.Log ("11 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return  StartCoroutine (CObjectBehaviourSingleton<CUIManager>.Instance.ReadyInstantiationForAllPages () );
		yield return new WaitForEndOfFrame ();
		DebugUtils.Log ("12 test : "+(Time.realtimeSinceStartup-a_startTime));
		// Runs after ReadyInstantiationForAllPages has finished, so the state it enters finds the
		// pages already instantiated.
		TestGameEndReason ();
		DeletionOfLoadingScene ();
		
		DebugUtils.Log ("13 test : "+(Time.realtimeSinceStartup-a_startTime));
		CAdsManager.m_Instance.DestroyBanner ();
	}

	/// <summary>
	/// Polls once per frame until an object named SCENE_LOADING exists and never gives up. The bar
	/// must be that object's first child, and the label must sit at TextPanel/Percentage.
	/// </summary>
	IEnumerator GetProgressBarObject()
	{
		var sceneLoading=  GameObject.Find ("SCENE_LOADING");
		while(sceneLoading == null )
		{
			yield return null;
			sceneLoading = GameObject.Find ("SCENE_LOADING");
		}
		progressBar = sceneLoading.transform.GetChild (0).GetComponent<UIProgressBar>();
		progressBarPer = sceneLoading.transform.FindChild ("TextPanel").FindChild ("Percentage").GetComponent<UILabel>();
		
        DebugUtils.Log(progressBar.name);
	}
	
	/// <summary>
	/// Sets the bar to value divided by steps, and sets the label to that percent rounded up to a
	/// multiple of 5. With steps 6 and value 2, 0.333 gives 33 and the label shows 35%, while an
	/// exact 30 stays 30%. With data "GameFromMainMenu" and FTUE status Start, the bar is pinned at
	/// 100%.
	/// </summary>
	private void Percentage(int value, string data = "")
	{
		if (data == "GameFromMainMenu" && CUserProfileRC.Instance.GetFTUEStatus () == CFTUEManager.eFTUEStatus.Start) {
			progressBar.value = 1;
			progressBarPer.text = 100.ToString()+"%";
			return;
		}
		progressBar.value = (float)value/steps;
		int a_val=(int)(progressBar.value*100);
		// Adds the gap to the next multiple of 5. For 33, 33 % 5 is 3, so 2 is added.
		if (a_val%5 != 0) {
			a_val = a_val+(5-a_val%5);
			
		}
		progressBarPer.text = a_val.ToString()+"%";
	}
		
	/// <summary>
	/// steps is 9 and the last call is Percentage(9), which is 100%. The login starts once the
	/// loading scene is in and runs alongside the rest. Two loads follow: first the build index
	/// chosen by resolution, then the index equal to m_newScene's numeric value. This route does
	/// not call DeletionOfLoadingScene.
	/// </summary>
	IEnumerator BaseSceneLoaderFromSplash() {
		steps = 9f;
		float a_startTime = Time.realtimeSinceStartup;
		DebugUtils.Log ("1 test BaseSceneLoaderFromSplash : "+(Time.realtimeSinceStartup-a_startTime));
		yield return StartCoroutine (AddLoadingScene ());
		StartCoroutine(loginuser());
		StartCoroutine (GetProgressBarObject ());

		Percentage (1);
		
		DebugUtils.Log ("2 test : "+(Time.realtimeSinceStartup-a_startTime));
		 
		yield return new WaitForEndOfFrame ();


		// m_currentScene is None on this route, so the tag searched for is the string of None.
		Destroy(GameObject.FindGameObjectWithTag (m_currentScene.ToString()));
		yield return null;
		
		DebugUtils.Log ("3 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return new WaitForEndOfFrame ();
		
		yield return new WaitForEndOfFrame ();
		
		aOp = Resources.UnloadUnusedAssets ();
		
		DebugUtils.Log ("4 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		while (!aOp.isDone)
		{
			DebugUtils.Log ("434234 test : "+(Time.realtimeSinceStartup-a_startTime));
			yield return null;
		}
		
		DebugUtils.Log ("5 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return StartCoroutine (LoadLevelByWaiting (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 4 : 6));
		
		DebugUtils.Log ("6 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return new WaitForEndOfFrame ();
		CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();
		yield return new WaitForEndOfFrame ();
		Percentage (2);
		
		DebugUtils.Log ("7 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		DebugUtils.Log ("wats the new scene......? "+ m_newScene);
		// The enum value is used directly as the build index.
		yield return StartCoroutine (LoadLevelByWaiting ((int)m_newScene));
		DebugUtils.Log ("8 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		yield return  StartCoroutine (CObjectBehaviourSingleton<CUIManager>.Instance.ReadyInstantiationForAllPages () );
		yield return null;
		Percentage (9);
		
		DebugUtils.Log ("9 test : "+(Time.realtimeSinceStartup-a_startTime));
	}

	/// <summary>
	/// steps is 13. Every Percentage call passes "GameFromMainMenu", so while FTUE status is Start
	/// the bar stays at 100% throughout. Otherwise it climbs from 2 to 9, then jumps to 11 and 13.
	/// </summary>
	IEnumerator GameFromMainMenu()
	{
		CAdsManager.m_Instance.CreateBanner (BANNER_KEY, CGameFSM.Instance.CurrentState.m_stateEvent.ToString ());
		steps = 13f;
		float a_startTime = Time.realtimeSinceStartup;
		DebugUtils.Log ("1 test GameFromMainMenu : "+(Time.realtimeSinceStartup-a_startTime));
		yield return StartCoroutine (AddLoadingScene ());
		
		StartCoroutine (GetProgressBarObject ());
		
		DebugUtils.Log ("2 test : "+(Time.realtimeSinceStartup-a_startTime));

		yield return new WaitForEndOfFrame ();
		
		Percentage (2,"GameFromMainMenu");
		// GoToNets selects the nets menu over home team selection. It is then cleared, so a later
		// plain match goes to team selection.
		CGameFSM.Instance.TransitionTo(GoToNets ? CGameState.StateEvents.NETS_MAIN_MENU_STATE : CGameState.StateEvents.HOME_TEAM_SELECTION_STATE ,true);
		GoToNets = false;


		CGameFSM.Instance.UIRoot = null;
		DebugUtils.Log ("3 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		yield return null;
		yield return null;

		Percentage (3,"GameFromMainMenu");
		DebugUtils.Log ("4 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		Destroy(GameObject.FindGameObjectWithTag (m_currentScene.ToString ()));
		yield return null;
		DebugUtils.Log ("5 test : "+(Time.realtimeSinceStartup-a_startTime));

		Percentage (4,"GameFromMainMenu");
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
        // Image assets are released first so they are no longer referenced when UnloadUnusedAssets
        // runs.
        Singleton<AssetBundleManager>.Instance.ReleaseImageAssets();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        aOp = Resources.UnloadUnusedAssets();
        Percentage(5, "GameFromMainMenu");
		DebugUtils.Log ("6 test : "+(Time.realtimeSinceStartup-a_startTime));
		while (!aOp.isDone)
			yield return null;
		
		Percentage (6, "GameFromMainMenu");
		
		DebugUtils.Log ("7 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		// Uses a different pair of resolution-chosen build indices from the menu routes.
		yield return StartCoroutine (LoadLevelByWaiting (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 5 : 7));
		
		Percentage (7, "GameFromMainMenu");
		DebugUtils.Log ("8 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return null;
		CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();
		yield return null;
		Percentage (8, "GameFromMainMenu");
		
		DebugUtils.Log ("9 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		
		CLoadingState _state = CGameFSM.Instance.GetStateByTransitionEvent<CLoadingState> (CGameState.StateEvents.LOADING_STATE);
		yield return StartCoroutine (_state.LoadGameScene ());
		Percentage (9, "GameFromMainMenu");
		
		DebugUtils.Log ("10 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return  StartCoroutine (CObjectBehaviourSingleton<CUIManager>.Instance.ReadyInstantiationForAllPages () );
		
		Percentage (11, "GameFromMainMenu");
		
		yield return null;
		Percentage (13, "GameFromMainMenu");
		
		DebugUtils.Log ("11 test : "+(Time.realtimeSinceStartup-a_startTime));
		_state.AfterLoadingComplete ();
		
		yield return null;
		DeletionOfLoadingScene ();
		
		DebugUtils.Log ("13 test : "+(Time.realtimeSinceStartup-a_startTime));
		CAdsManager.m_Instance.DestroyBanner ();
	}


	/// <summary>
	/// Picks the state to enter after returning from a match. Store and ManageTeam make no
	/// transition. World Tour and World Cup go to the results state with profile updating on,
	/// unless the match was force-quit. Only Batting goes to its tournament map when a favourite
	/// team id is saved. GetInt yields 0 for a missing key, which sends it to the main menu
	/// instead. Any other mode goes to quick-match team selection once FTUE is complete and the
	/// mode is not Nets; otherwise it goes to the main menu.
	/// </summary>
	void TestGameEndReason()
	{
		switch (CGameFSM.Instance.CurrentGameMode) 
		{
		case CGameFSM.EGameMode.Store:
		case CGameFSM.EGameMode.ManageTeam:
			break;
		case CGameFSM.EGameMode.WorldTour:
			if( CGameSettings.GameForceQuit )
			{
				// Only the force-quit World Tour path removes the BG_Filler page before showing
				// the map.
				CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (CUIPage.EUIPageId.BG_Filler);
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE, false);
			}
			else
			{
				CGameFSM.Instance.GetStateByTransitionEvent<CWorldTourProgressionResultsState>( CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE ).SetUpdateProfileAtWorldTour( true );
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
			}
			break;
		case CGameFSM.EGameMode.WorldCup :
			if( CGameSettings.GameForceQuit )
			{
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.MAINMENU_STATE, false);
			}
			else
			{
				CGameFSM.Instance.GetStateByTransitionEvent<CWorldTourProgressionResultsState>( CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE ).SetUpdateProfileAtWorldTour( true );
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
			}
			break;
		case CGameFSM.EGameMode.OnlyBatting:
			if( PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId") == 0 )
			{
				CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
			}
			else
			{
				CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.OnlyBatting;
				CGameFSM.Instance.TransitionTo(CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE, false );
			}
			break;
		default:
			if(CGameFSM.Instance.FTUEManager.GetStatus () == CFTUEManager.eFTUEStatus.Complete 
           	&& CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Nets )
			{
				CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.QuickMatch;
				CGameFSM.Instance.TransitionTo(CGameState.StateEvents.TEAMSELECTION_STATE, false );
			}
			else
			{
				CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
			}
			break;
		}
	}

	/// <summary>
	/// Set by SwitchToNets, then read and cleared inside GameFromMainMenu.
	/// </summary>
	bool GoToNets;

	/// <summary>
	/// The second inning routes GameSceneUI to itself, which runs GameSecondInning. Any other
	/// inning routes from MenuSceneUI, which runs GameFromMainMenu.
	/// </summary>
	public void SwitchToGamePlay()
	{
		IsSceneSwitching = true;

		if( CGameSettings.ECurrentInning ==  CGameSettings.EMatchInnings.SecondInning)
		{
			SwitchLevel( CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.GameSceneUI );
		}
		else
		{
			SwitchLevel( CGameSettings.EGameScenes.MenuSceneUI, CGameSettings.EGameScenes.GameSceneUI );
		}
	}

	/// <summary>
	/// Takes the same route as a normal match. The GoToNets flag tells GameFromMainMenu to enter
	/// the nets menu state.
	/// </summary>
	public void SwitchToNets()
	{
		IsSceneSwitching = true;
		GoToNets = true;

		SwitchLevel( CGameSettings.EGameScenes.MenuSceneUI, CGameSettings.EGameScenes.GameSceneUI );
	}

	void Log(string a_text)
	{
		DebugUtils.Log (a_text);
	}
	
	/// <summary>
	/// Tears down the match the same way MainMenuFromGame does and reloads the resolution-chosen
	/// build index. Once the pages are ready it waits one second, removes the banner and triggers
	/// the match for the stored user and opponent team ids. It waits another second before removing
	/// the loading scene. Progress goes from 4 straight to 6.
	/// </summary>
	IEnumerator RestartGame()
	{
		CAdsManager.m_Instance.CreateBanner (BANNER_KEY, CGameFSM.Instance.CurrentState.m_stateEvent.ToString ());
		float a_startTime = Time.realtimeSinceStartup;
		steps = 10f;
		Log("----------1 test RestartGame : "+(Time.realtimeSinceStartup-a_startTime));
		yield return StartCoroutine (AddLoadingScene ());
		
		StartCoroutine (GetProgressBarObject ());
		
		CGameFSM.Instance.UIRoot = null;
		
		Percentage (2);
		
		Log("2 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return null;
		
		Destroy(GameObject.FindGameObjectWithTag (m_currentScene.ToString ()));
		
		Percentage (3);
		
		Log("3 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return null;
		
		Destroy(GameObject.FindGameObjectWithTag ("GameScene"));
		
		Log("4 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		yield return null;
		GameObject[] aObjLst = GameObject.FindGameObjectsWithTag ("GameController");
		for (int i=0; i<aObjLst.Length; i++) {
			Destroy (aObjLst [i]);
		}
		Percentage (4);
		
		Log("5 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		yield return null;
		aObjLst = GameObject.FindGameObjectsWithTag ("AvatarController");
		for (int i=0; i<aObjLst.Length; i++) {
			Destroy (aObjLst [i]);
		}
		Percentage (6);
		
		Log("6 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		yield return null;

		Log("7 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		aOp = Resources.UnloadUnusedAssets ();
		
		Percentage (7);
		
		Log("8 test : "+(Time.realtimeSinceStartup-a_startTime));
		
		while (!aOp.isDone)
			yield return null;
		
		Percentage (8);
		
		Log("9 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return StartCoroutine (LoadLevelByWaiting (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 4 : 6));
		
		Log("10 test : "+(Time.realtimeSinceStartup-a_startTime));
				
		yield return new WaitForEndOfFrame ();
		CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();
		yield return new WaitForEndOfFrame ();
		Percentage (9);
		
		Log("11 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return  StartCoroutine (CObjectBehaviourSingleton<CUIManager>.Instance.ReadyInstantiationForAllPages () );
		yield return new WaitForEndOfFrame ();
		Log("12 test : "+(Time.realtimeSinceStartup-a_startTime));
		yield return new WaitForSeconds(1.0f);
		CAdsManager.m_Instance.DestroyBanner ();
		Percentage (10);


		MBSingleton<CEventsManager>.Instance.TriggerMatch( CDataWDS.m_UserTeamId, CDataWDS.m_opponentTeamId );
		
		yield return new WaitForSeconds(1.0f);
		
		MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene ();
	}

}
