/*
 * Runs the in-match part of the game state machine: most methods pass match events to
 * ModuleHandler or to singleton module handlers and switch the fielding, bowling, wicketkeeper,
 * camera, striker and non-striker state machines. For each delivery, SetBowlingTrajectoryPositions
 * stores the trajectory and then works out where the wicketkeeper should stand. The static
 * CGameSettings flags are the shared state that links the dismissal, feedback and running-control
 * methods. The two marker fields are created lazily and destroyed together. Pause and resume swap
 * Time.timeScale and the control pages, and running taps are read against the parity of the
 * provisional runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public partial class CGameFSM : CFSM
{
	/// <summary>
	/// Shows the ball speed, plays the keeper's catch animation and sends the non-striker back to
	/// the crease.
	/// </summary>
	internal void OnWicketKeeperCollectMissedBallState()
	{
		SetBallSpeedDisplay();
		CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimation(CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_CatchAnimation.m_Animation);
		NonStrikerChangeStateTo(CNonStrikerState.StateEvents.ReturnToCrease);
	}

    internal void PlayFielderAnimation(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs)
    {
        ModuleHandler.PlayFielderAnimation(a_FielderAnimation, a_FielderIDs);
    }

	internal void PlayFielderAnimationWithSpeed(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs, float a_Speed)
	{
		ModuleHandler.PlayFielderAnimationWithSpeed(a_FielderAnimation, a_FielderIDs, a_Speed);
	}

	internal void PlayFielderAnimationInAnimator(int a_hashvalue, List<int> a_FielderIDs)
	{
		ModuleHandler.PlayFielderAnimationInAnimator(a_hashvalue, a_FielderIDs);
	}

	/// <summary>
	/// Read-only; the backing field is set elsewhere in the partial class.
	/// </summary>
	public bool ShowAds
	{
		get
		{
			return m_ShowAds;

		}
	}

    public bool EnableFacebookPlugin
    {
        get
        {
            return m_EnableFacebookPlugin;
        }
        set
        {
            m_EnableFacebookPlugin=value;
        }
    }

	internal void OnBatsmanReadyEvent()
	{
		ModuleHandler.OnBatsmanReadyEvent();
	}

	internal Vector3 GetVelocityAfterBounce(Vector3 a_startPos, Vector3 a_endPos, Vector3 a_initialVeclocity, float a_friction = 0.2f,float a_restitution = 0.7f)
	{
		return ModuleHandler.GetVelocityAfterBounce(a_startPos, a_endPos, a_initialVeclocity, a_friction, a_restitution);
	}

	/// <summary>
	/// Takes the points keyed by time for one delivery; the steps after the store all depend on
	/// this delivery's data being in place.
	/// </summary>
	internal void SetBowlingTrajectoryPositions(Dictionary<float, CBallPositionNTime> a_list)
	{
		ModuleHandler.SetBowlingTrajectoryPositions(a_list);
		// Builds a fresh enumerator over the stored points so the per-frame stepping starts on the
		// new delivery and not on the previous one.
		ModuleHandler.BowlingModuleHandler.BowlingTrajectoryPointsEnumerator = ModuleHandler.BowlingModuleHandler.GetBowlingTrajectoryPointsList().GetEnumerator();
		// Reset puts the enumerator before the first point, so the first MoveNext yields the first
		// trajectory point.
		ModuleHandler.BowlingModuleHandler.BowlingTrajectoryPointsEnumerator.Reset();
		// Runs after the trajectory is stored; moving these calls above the store would compute
		// the target, keeper values and wide check from stale data.
		SetBallTargetPosition();
		// Calculate Wicketkeeper Values
		CalculateWicketkeeperAIValues();
		GetStriker().SetGridAndRegionCalculations(true);
		//set ball visibility in immideate update
		CObjectBehaviourSingleton<CBallModuleHandler>.Instance.SetBallVisibilityData();
		ModuleHandler.CheckIfWideBall();
	}

	/// <summary>
	/// Has no effect when no wicketkeeper is present. Otherwise it samples the ball at the keeper's
	/// z position and turns that into a grid cell.
	/// </summary>
	private void CalculateWicketkeeperAIValues()
	{
		if (CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper == null)
			return;
		Vector3 ballPositionAsPerBatingGrid = ModuleHandler.GetBallPositionAsPerBatingGrid(CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform.position.z);
		CalculateWicketkeeperGrid(ballPositionAsPerBatingGrid);
	}

	/// <summary>
	/// Builds the keeper grid code as a height band ("H1" to "H3") plus a side digit ("1" or "2").
	/// It also sets CGameSettings.m_eWKSideMovement, m_bWicketkeeperMissTheBall and the keeper's
	/// m_vPositionToMove.
	/// </summary>
	private void CalculateWicketkeeperGrid(Vector3 a_BallPos)
	{
		float fGridLowerSpacingX = 0.637f;
		float fGridHeight = 0.552f;
		float fGridSpacingZ = -0.94f;
		// Spin bowlers use the tighter defaults; any bowler type whose name does not contain
		// "spin" uses the wider spacings and taller bands.
		if (!CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.PlayerBowlerType.ToString().ToLower().Contains("spin"))
		{
			fGridLowerSpacingX = 1.253f;
			fGridHeight = 0.836f;
			fGridSpacingZ = -1.876f;
		}
		string sGrid = string.Empty;
		Vector3 vWickeKeeperChestPos = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform.position;
		CGameSettings.m_eWKSideMovement = CGameSettings.EWicketkeeperMovement.DoNotMove;

		// The bands are height multiples. With the spin height of 0.552, H1 is (1.104, 1.656], H2
		// is (0.552, 1.104] and H3 is (-0.2, 0.552]. A ball outside all three bands leaves sGrid
		// empty, so m_Grid becomes just "1" or "2".
		if (a_BallPos.y <= (fGridHeight * 3) && a_BallPos.y > (fGridHeight * 2)) 			// "H1";
				sGrid = "H1";
		else if (a_BallPos.y <= (fGridHeight * 2) && a_BallPos.y > (fGridHeight)) 			// "H2";
			sGrid = "H2";
		else if (a_BallPos.y <= (fGridHeight) && a_BallPos.y > -0.2f) 						//"H3";
			sGrid = "H3";

		// A temporary child of the keeper turns the local x offset into a world position, so the
		// grid's left edge follows the keeper's rotation and scale. The child's own 0.3 scale does
		// not affect its position.
		GameObject zObject = new GameObject();
		zObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		zObject.transform.parent = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform;

		zObject.transform.localPosition = Vector3.zero;
		// The offset is the negated spacing, so it is 0.94 for spin and 1.876 otherwise.
		zObject.transform.localPosition = new Vector3(-(fGridSpacingZ), 0, 0);
		Vector3 vGridStumpsPosition_Middle = zObject.transform.position;
		// The helper object is needed only to read that one world position.
		Destroy(zObject);

		// Ball left of the grid edge: the keeper misses the ball and shifts by the overshoot. With
		// the edge at x 1.0 and the ball at 0.6, the move target is the chest x minus 0.4.
		if (a_BallPos.x < vGridStumpsPosition_Middle.x)	// Left border and forward
		{
			CGameSettings.m_bWicketkeeperMissTheBall = true;
			CGameSettings.m_eWKSideMovement = CGameSettings.EWicketkeeperMovement.RightSideMovement;
			CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_vPositionToMove = new Vector3(vWickeKeeperChestPos.x - (Mathf.Abs(vGridStumpsPosition_Middle.x - a_BallPos.x)), vWickeKeeperChestPos.y, vWickeKeeperChestPos.z);
			sGrid += "1";
		}
		else if (a_BallPos.x > (vGridStumpsPosition_Middle.x + (fGridLowerSpacingX * 3)))	// Right border and forward
		{
			CGameSettings.m_bWicketkeeperMissTheBall = true;
			CGameSettings.m_eWKSideMovement = CGameSettings.EWicketkeeperMovement.LeftSideMovement;
			CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_vPositionToMove = new Vector3(vWickeKeeperChestPos.x + (Math.Abs(a_BallPos.x - (vGridStumpsPosition_Middle.x + (fGridLowerSpacingX * 3)))), vWickeKeeperChestPos.y, vWickeKeeperChestPos.z);
			sGrid += "2";
		}
		else {
			CGameSettings.m_bWicketkeeperMissTheBall = false;
			CGameSettings.m_eWKSideMovement = CGameSettings.EWicketkeeperMovement.DoNotMove;

			if (a_BallPos.x >= vGridStumpsPosition_Middle.x)	// inside the grid
			{
				if (a_BallPos.x < vWickeKeeperChestPos.x)
					sGrid += "1";
				else if (a_BallPos.x >= vWickeKeeperChestPos.x)
					sGrid += "2";
				else
					sGrid += "1";
			}
		}
		// The string is written even when it is empty, which happens for a ball outside every band
		// and exactly on the grid edge test.
		CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_Grid = sGrid;
	}

	internal void SetBallTargetPosition()
	{
		ModuleHandler.SetBallTargetPosition();
	}

	internal Vector3 GetBallPositionAsPerBatingGrid(float a_ZPos)
	{
		return ModuleHandler.GetBallPositionAsPerBatingGrid(a_ZPos);
	}

	/// <summary>
	/// Runs once the bowling input is finished. It shows the accuracy tutorial card only until its
	/// shown flag is set, then moves the game, bowler, fielders, optional camera and keeper into
	/// their delivery states.
	/// </summary>
	internal void BowlingInputDone()
	{
        if (!MBSingleton<FTUECardManager>.Instance.m_FTUE_Bowler_Accuracy_Shown)
        {
            MBSingleton<FTUECardManager>.Instance.FTUEBowlerAccuracy();
        }
		InGameChangeStateTo(CInGameState.StateEvents.BowlingNoBallControlState);
		CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.ChangeStateTo(CBowlingState.EStateEvents.BowlingRunupState);
        FieldingChangeStateTo(CFieldingState.StateEvents.FielderAlertState);
		// The camera follows the bowler only when in-game camera switching is enabled.
		if(CCameraSetting.m_SwitchInGameCamera)
            CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraBowlerFollowState);
		CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperAlertState);

		LoadBattingAttributesIfTweaked();
	}

	internal void InitiateBattingAIShots()
	{
		ModuleHandler.InitiateBattingAIShots();
	}

    /// <summary>
    /// Adds the container page first and points its zoom animation at InvokeDeleteAchievementEffect
    /// on this object. It then puts the achievement page under that container and writes a_text
    /// into the first UILabel found below the container.
    /// </summary>
    public void ShowAchivementEffects(CUIPage.EUIPageId a_achievementType, string a_text)
    {
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.AchievementObject, null);
		CZoomInBounceAnimation zoomAnimator = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.AchievementObject).gameObject.GetComponent<CZoomInBounceAnimation>();
        if (zoomAnimator != null) {
            zoomAnimator.SetTargetCallback(this.gameObject, "InvokeDeleteAchievementEffect");
        }
			
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(a_achievementType, null);
		// The page object is kept so the delete callback can find and remove the same page later.
		achievementPageObject = GameUIManager.GetPageByEnum(a_achievementType).gameObject;
		achievementPageObject.transform.parent = zoomAnimator.gameObject.transform;
				
        if (zoomAnimator.gameObject != null) {
			UILabel labeltext = zoomAnimator.gameObject.GetComponentInChildren<UILabel>();
			if (labeltext != null) {
				labeltext.text = a_text;
			}
        }
	}

	/// <summary>
	/// Removes the container page and then the achievement page. That page is found by parsing its
	/// GameObject name as an EUIPageId, so the page object's name must match an enum member.
	/// </summary>
	public void InvokeDeleteAchievementEffect(string a_arg)
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.AchievementObject);
		if (achievementPageObject != null)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUtilities.ConvertStringToEnum<CUIPage.EUIPageId>(achievementPageObject.name));
		}
	}

	internal void SetBatsmanAIShotAttribute(float a_Strength, float a_Elevation)
	{
		ModuleHandler.SetBatsmanAIShotAttribute(a_Strength, a_Elevation);
	}

	/// <summary>
	/// Loads the prefabs once and reuses them on later calls. The accuracy marker is made only
	/// while the user is bowling and has its Animator removed. Only the main marker is returned.
	/// </summary>
	public GameObject LoadBowlingMarker()
	{
		if (m_markerObject == null)
		{
			m_markerObject = (GameObject)Instantiate(Resources.Load("Prefabs/MARKER"));
		}

		if(m_markerObject_BasedOnAccuracy == null && !CGameSettings.IsPlayerBatting)
		{
			m_markerObject_BasedOnAccuracy = (GameObject)Instantiate(Resources.Load("Prefabs/MARKER_ACCURACY"));
			Animator m_tempAnimator = m_markerObject_BasedOnAccuracy.GetComponent<Animator>();
			if (m_tempAnimator != null)
			{
				Destroy(m_tempAnimator);
			}

		}

		return m_markerObject;
	}

	/// <summary>
	/// Call only after LoadBowlingMarker; it reads the main marker's field with no null check.
	/// </summary>
	public CMarkerAdjustment GetMarkerObject()
	{
		return m_markerObject.GetComponent<CMarkerAdjustment>();
	}

	/// <summary>
	/// Returns null when no accuracy marker exists, for example when it was never created because
	/// the player was batting.
	/// </summary>
	public CMarkerAdjustment GetSecondMarkerObject()
	{
		if(m_markerObject_BasedOnAccuracy == null)
			return null;
		
		return m_markerObject_BasedOnAccuracy.GetComponent<CMarkerAdjustment>();
	}

	/// <summary>
	/// Both markers follow a_IsActive, except that the accuracy marker is always hidden while the
	/// player is batting.
	/// </summary>
	public void SetEnableBallMarker(bool a_IsActive)
	{
		if (m_markerObject != null)
		{
			NGUITools.SetActiveSelf(m_markerObject, a_IsActive);
		}

		if (m_markerObject_BasedOnAccuracy != null)
		{
			NGUITools.SetActiveSelf(m_markerObject_BasedOnAccuracy, a_IsActive);
			if(CGameSettings.IsPlayerBatting)
			{
				NGUITools.SetActiveSelf(m_markerObject_BasedOnAccuracy, false);
			}
		}
	}

	/// <summary>
	/// CMarkerAdjustment is re-enabled before the destroy. Nulling both fields lets the next
	/// LoadBowlingMarker create new markers at once, even though Unity's Destroy takes effect only
	/// at the end of the frame.
	/// </summary>
	public void DeleteBowlingMarker()
	{
		if (m_markerObject != null)
		{
			CMarkerAdjustment markerAdjustment = m_markerObject.GetComponent<CMarkerAdjustment>();
			if (markerAdjustment != null)
			{
				markerAdjustment.enabled = true;
			}

			Destroy(m_markerObject);
			m_markerObject = null;
		}

		if(m_markerObject_BasedOnAccuracy != null)
		{
			Destroy(m_markerObject_BasedOnAccuracy);
			m_markerObject_BasedOnAccuracy = null;
		}
	}

	/// <summary>
	/// Fetched from CMatchScoreManager on every access rather than cached.
	/// </summary>
	public CMatchScoreManager MatchScoreManager
	{
		get
		{
			return CMatchScoreManager.GetMatchScoreManagerInstance();
		}
	}

	/// <summary>
	/// Compares by reference, so it is true only for the exact object held as the user's match
	/// data.
	/// </summary>
	public bool IsUserTeam(CMatchDataVO a_TeamData)
	{
		if(a_TeamData == MatchScoreManager.m_UserMatchData)
		{
			return true;
		}

		return false; 
	}

	/// <summary>
	/// Handles the ball hitting the striker's stumps. In Nets mode it only gives feedback and the
	/// timing popup, then returns before any wicket logic.
	/// </summary>
	internal void OnStumpsBowledState()
	{
		CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.PlayAnimation(CAnimationEnums.StumpsAnimation.Bowled, true);
		CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.BallStumpsBowledState);
		PlayBallHitStumpsSound(CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position);
		if (CurrentGameMode == CGameFSM.EGameMode.Nets)
		{
			ProcessInlineFeedback();
			ModuleHandler.TriggerTimingPopup();
			// The Nets path goes through CGameModuleHandler.Instance, while the match path further
			// down uses ModuleHandler.
			CGameModuleHandler.Instance.SetGameReadyForReset(false);
			return;
		}

		// When this check returns true, the striker is out bowled. When it returns false, BOWLED
		// is only kept as a temporary wicket type.
		if (Instance.CheckNoBallOrFreeBall())
		{
			GetStriker().m_IsBatsmanOut = true;
			CGameSettings.WicketType = CGameSettings.EWicketType.BOWLED;
			// The handle is stored so the delayed state change can be referenced later.
			m_ShowStrikerOut = StartCoroutine(ShowStrikerOut());
			CGameSettings.BallCanBeHit = false;
			ProcessInlineFeedback();
			CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperCelebrationState);
		}
		else
			CGameSettings.TempWicketType = CGameSettings.EWicketType.BOWLED;

		// On a free hit or no ball, pending stumping invokes against the non-striker are cancelled
		// and the fielders slow down.
		if(CGameSettings.m_bIsFreeHit || CGameSettings.m_EBallType == CGameSettings.EBallType.NO_BALL)
		{
			ModuleHandler.FieldingModuleHandler.CancelNonStrikerStumpingInvokes();
			ModuleHandler.FieldingModuleHandler.ChangeStateTo(CFieldingState.StateEvents.FielderSlowDownState);
		}
		ModuleHandler.TriggerTimingPopup();
		ModuleHandler.SetGameReadyForReset(false);

	}

    /// <summary>
    /// Sets the timing feedback to Missed when the ball and the shot were in different regions.
    /// Lucky feedback survives only for Perfect, Fair or Good shot selection, and
    /// SetLuckyUnluckyFeedback then turns a Lucky value into None.
    /// </summary>
    private void ProcessInlineFeedback()
    {
        if (!CGameSettings.BallAndShotInSameRegion)
        {
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Missed;
        }

        switch (CGameSettings.InlineFeedback)
        {
            case CGameSettings.EInlineFeedback.Perfect_Shot_Selection:
            case CGameSettings.EInlineFeedback.Fair_Shot_Selection:
            case CGameSettings.EInlineFeedback.Good_Shot_Selection:
                break;
            default:
                CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;
                break;
        }
        SetLuckyUnluckyFeedback();
    }

	/// <summary>
	/// Waits one scaled second, so it stalls while the game is paused with timeScale 0. It then
	/// moves the non-striker and the striker into their run-out states.
	/// </summary>
	private IEnumerator ShowStrikerOut()
	{
		yield return new WaitForSeconds(1.0f);
		ModuleHandler.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.OtherGotRunOut);
		ModuleHandler.StrikerChangeStateTo(CStrikerState.StateEvents.Runout);
	}

	public void SetLuckyUnluckyFeedback()
	{
		if(CGameSettings.LuckyFeedback == CGameSettings.EIsLuckyFeedback.Lucky)
		{
			CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;
		}
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so it gives 0 to 9. Values 0–3 play the
    /// first clip (40%), 4–6 the second (30%) and 7–9 the third (30%).
    /// </summary>
    public void PlayBallHitStumpsSound(Vector3 a_StumpsPos)
    {
        int soundToPlay = UnityEngine.Random.Range(0, 10);
        if (soundToPlay <= 3)
        {
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowled_out_01, a_StumpsPos);
        }
        else if (soundToPlay <= 6)
        {
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowled_out_02, a_StumpsPos);
        }
        else
        {
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowled_out_03, a_StumpsPos);
        }
    }

	/// <summary>
	/// Animates whichever stumps were hit and runs the run-out check for that end; a_IsStriker
	/// selects both the stumps and the batsman checked. It then blocks the game reset, stops the
	/// fielders tracking the ball and puts the ball into its direct-hit state.
	/// </summary>
	internal void OnDirectHitState(bool a_IsStriker = true)
	{
		CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperRelaxIdleState);
		if (a_IsStriker)
		{
			CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.PlayAnimation(CAnimationEnums.StumpsAnimation.DirectHit, a_IsStriker);
		}
		else
		{
			CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.PlayAnimation(CAnimationEnums.StumpsAnimation.DirectHit, a_IsStriker);
		}
		ModuleHandler.CheckIfBatsmanRunOutOrNot(a_IsStriker);
		DebugUtils.Log("----------------3", DebugHighlight.IMPORTANT, DebugCategory.ALL);
		ModuleHandler.SetGameReadyForReset(false);
		ModuleHandler.StopFieldersLookAtBall();
		CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.BallStumpsDirectHitState);		
	}

	/// <summary>
	/// Fetched lazily and cached on first access.
	/// </summary>
	public CGameSoundManager SoundManager { 
        get {
            if (m_SoundManager == null)
            {
                m_SoundManager = CGameSoundManager.GetSoundManagerInstance();
            }
            return m_SoundManager; 
        } }

    public void OnOptionsButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
    }

    public void OnSimulateButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
    }

    public void OnReplayButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        // The score state is entered first, then the score card's next button is disabled. The
        // cast assumes the page registered under SCORE_CARD_PAGE is a CScorePage.
        InGameChangeStateTo(CInGameState.StateEvents.ScoreState);
		CScorePage scorePage = (CScorePage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.SCORE_CARD_PAGE);
		scorePage.ActiveNextButton(false);
    }

    public void OnQuitToMenuButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        PlayScreenTransitionSound();
        p_SoundManagerInstance.StopSound(SoundType.sfx_cricket_inGame_crowd_01_lp);
    }

    public void OnQuitToGameButtonClicked()
    {
        // Restores normal time, since OnPauseButtonClicked sets timeScale to 0, before the quit
        // runs.
        Time.timeScale = 1;
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        Instance.OnGameQuit();
    }

	/// <summary>
	/// Nets mode never gets a running-control page; the unload below skips Nets for the same
	/// reason.
	/// </summary>
	internal void LoadRunningControlPage()
	{
		if (CurrentGameMode!= CGameFSM.EGameMode.Nets)
		{
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE, null);
		}
	}

	internal void UnLoadRunningControlPage()
	{
		if (CurrentGameMode != CGameFSM.EGameMode.Nets)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE);
		}
	}


	/// <summary>
	/// Undoes OnPauseButtonClicked. It restores timeScale 1 and returns to the batting or bowling
	/// control state according to who is batting, then shows the score HUD again.
	/// </summary>
	internal void OnResumeButtonClicked()
    {
		PauseGame = false;
		Time.timeScale = 1f;
		if (CGameSettings.IsPlayerBatting)
		{
			InGameChangeStateTo(CInGameState.StateEvents.BattingControlState);
		}
		else
		{
			InGameChangeStateTo(CInGameState.StateEvents.BowlingControlState);
		}

        // Enable HUD Back
        CInGameScoreHudPage pausePage = (CInGameScoreHudPage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
        if (pausePage != null)
        {
            pausePage.gameObject.SetActive(true);
			pausePage.OnGameResumed();
        }

        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
    }

    internal void OnPauseButtonClicked()
    {
        PauseGame = true;
        // A timeScale of 0 freezes physics and scaled-time waits, such as the WaitForSeconds
        // coroutines here, until resume.
        Time.timeScale = 0.0f;
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);

		// While batting, the batting and running controls are removed along with the pause button.
		// While bowling, only the pause button is removed.
		if (CGameSettings.IsPlayerBatting)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BATTING_CONTROL_PAGE);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PAUSE_BUTTON);
		}
		else
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PAUSE_BUTTON);
		}

        // Disable HUD
        CInGameScoreHudPage pausePage = (CInGameScoreHudPage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
        if (pausePage != null)
        {
            pausePage.gameObject.SetActive(false);
            pausePage.OnGamePaused();
        }
        InGameChangeStateTo(CInGameState.StateEvents.PauseState);
    }

	/// <summary>
	/// Assigns the two chosen batsmen by index and then starts the batsman entry.
	/// </summary>
	internal void BattingSelectionNextButtonClicked(int a_FirstIndex, int a_SecondIndex)
    {
        PlayScreenTransitionSound();
        ModuleHandler.AssignStrikerAndNonStriker(a_FirstIndex, a_SecondIndex, false);
		InGameChangeStateTo(CInGameState.StateEvents.BatsmanEntry);

    }

	internal CStrikerState.StateEvents GetStrikerFSMCurrentState()
	{
		return ModuleHandler.GetStrikerFSMCurrentState();
	}

	internal CNonStrikerState.StateEvents GetNonStrikerFSMCurrentState()
	{
		return ModuleHandler.GetNonStrikerFSMCurrentState();
	}

    internal void QuickMatchNetsButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1f, 1f);
        PlayScreenTransitionSound();
		TransitionTo(CGameState.StateEvents.PRACTICE_NETS_SETTINGS_PAGE_STATE, false);
    }

    public CUserInventory UserInventory
    {
        get
        {
            return Singleton<CUserInventory>.Instance;
        }
    }

	public CMasterTables MasterTables
	{
		get
		{
			return Singleton<CMasterTables>.Instance;
		}
	}

	/// <summary>
	/// Up and down taps mean opposite things depending on the parity of the provisional runs. On an
	/// even count, Up starts a run. On an odd count, it queues another run if either batsman is
	/// completing one, sets the consecutive-run flags after the crossover, or cancels a run in
	/// progress. Any tap after a cancel is ignored.
	/// </summary>
	internal void UpRunningControlClicked()
	{
		if (CGameSettings.m_bCancelTheRunNow)
			return;
		// Tutorial steps are cleared before the run logic. On the second first-run step, the
		// prompt returns after 0.3 s through FTUEShowForCancelRun with the collider back on.
		if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingFirstRun, CFTUEManager.eFTUEStateStatus.Executing))
		{
			FTUEManager.EventRaiseForRemoval();
			(GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).DisableCollider();
		}
		else if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingFirstRunSecondTime, CFTUEManager.eFTUEStateStatus.Executing))
		{
			FTUEManager.EventRaiseForRemoval();
			(GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).DisableCollider();
			StartCoroutine(FTUEShowForCancelRun());
		}

		if (ModuleHandler.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
		{
			// Once the batsmen have crossed, a start tap on an even count does nothing.
			if (CGameSettings.m_bBatsmanCrossOverDone)
				return;
			CGameSettings.m_bBatsmanRunningStarted = true;
			StrikerChangeStateTo(CStrikerState.StateEvents.Run);
			NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Run);
		}
		else
		{
			// A tap while either batsman is finishing a run is stored as a queued run and not
			// acted on at once.
			if (GetStrikerFSMCurrentState() == CStrikerState.StateEvents.CompleteRun || GetNonStrikerFSMCurrentState() == CNonStrikerState.StateEvents.CompleteRun)
			{
				SetQueuedRunning();
				return;
			}

			if (CGameSettings.m_bBatsmanCrossOverDone)
			{
				CGameSettings.m_bStrikerConsecutiveRun = true;
				CGameSettings.m_bNonStrikerConsecutiveRun = true;
				return;
			}

			if (CGameSettings.m_bBatsmanRunningStarted && !CGameSettings.m_bCancelTheRunNow)
			{
				CGameSettings.m_bCancelTheRunNow = true;
				StrikerChangeStateTo(CStrikerState.StateEvents.CancelRun);
				NonStrikerChangeStateTo(CNonStrikerState.StateEvents.CancelRun);
			}
		}
	}

	private void SetQueuedRunning()
	{
		CGameSettings.m_bQueueContinuousRun = true;
	}

	/// <summary>
	/// Mirrors UpRunningControlClicked with the parity swapped. Example: at 0 provisional runs, Up
	/// starts the run and Down cancels it once running has begun. At 1 provisional run, Down starts
	/// the next run only if the batsmen have not crossed and either one has completed a run.
	/// </summary>
	internal void DownRunningControlClicked()
	{
		if (CGameSettings.m_bCancelTheRunNow)
			return;
		if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingSecondRun, CFTUEManager.eFTUEStateStatus.Executing))
		{
			FTUEManager.EventRaiseForRemoval();
			(GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).DisableCollider();
		}
		if (ModuleHandler.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
		{
			if (GetStrikerFSMCurrentState() == CStrikerState.StateEvents.CompleteRun || GetNonStrikerFSMCurrentState() == CNonStrikerState.StateEvents.CompleteRun)
			{
				SetQueuedRunning();
				return;
			}

			if (CGameSettings.m_bBatsmanCrossOverDone)
			{
				CGameSettings.m_bStrikerConsecutiveRun = true;
				CGameSettings.m_bNonStrikerConsecutiveRun = true;
			}
			else if (CGameSettings.m_bBatsmanRunningStarted && !CGameSettings.m_bCancelTheRunNow)
			{
				CGameSettings.m_bCancelTheRunNow = true;
				StrikerChangeStateTo(CStrikerState.StateEvents.CancelRun);
				NonStrikerChangeStateTo(CNonStrikerState.StateEvents.CancelRun);
				// The cancel-run tutorial step is cleared only when a cancel actually happens.
				if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingCancelRun, CFTUEManager.eFTUEStateStatus.Executing))
				{
					FTUEManager.EventRaiseForRemoval();
					(GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).DisableCollider();
				}
			}
		}
		else
		{
			if (!CGameSettings.m_bBatsmanCrossOverDone)
			{
				if (CGameSettings.m_bStrikerARunCompleted || CGameSettings.m_bNonStrikerARunCompleted)
				{
					CGameSettings.m_bBatsmanRunningStarted = true;
					StrikerChangeStateTo(CStrikerState.StateEvents.Run);
					NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Run);
				}
			}
		}
	}

	/// <summary>
	/// Uses scaled time like the other coroutines; it shows the tutorial prompt again and
	/// re-enables the running-control collider.
	/// </summary>
	private IEnumerator FTUEShowForCancelRun()
	{
		yield return new WaitForSeconds(0.3f);
		FTUEManager.EventRaiseForShow();
		(GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).EnableCollider();
	}

    /// <summary>
    /// Stops the last sound started through this overload before playing the new one, so the event
    /// sounds from this path do not overlap. The positional overload does not update lastplayed.
    /// </summary>
    public void PlayIngameEventSounds(SoundType soundToPlay)
    {
		p_SoundManagerInstance.StopSound(lastplayed);
		lastplayed = soundToPlay;
		p_SoundManagerInstance.PlaySound(soundToPlay, 1.0f, 1.0f);

		Debug.Log("----PLAY SOUND-----" + soundToPlay);
    }

    public void PlayIngameEventSounds(SoundType soundToPlay, Vector3 a_AudioSourcePos)
    {
        p_SoundManagerInstance.PlaySound(soundToPlay, a_AudioSourcePos);
    }

	internal void setThrowPosition(CFielder a_Fielder)
	{
		CGameModuleHandler.Instance.setThrowPosition(a_Fielder);
	}

	internal Transform getThrowTargetTransform()
	{
		return CGameModuleHandler.Instance.getThrowTargetTransform();
	}

    public void PlayScreenTransitionSound()
    {

    }

    /// <summary>
    /// Stores the teams and stadium, then sets the ball limit. The debug one-ball setting gives its
    /// own count; otherwise the limit is overs × BALLS_PER_OVER, so 5 overs is 5 × BALLS_PER_OVER.
    /// The flow then moves to the toss.
    /// </summary>
    public void TeamSelectionNextButtonClicked(int a_UserTeamID, int a_OppentTeamID, int a_StadiumId, COvers a_OversCout)
    {
		UserTeamID = a_UserTeamID;
		OppositionTeamID = a_OppentTeamID;

		CGameSettings.CurrentStadiumID = a_StadiumId;

		// Called after the IDs are stored, since the team setup is based on the selected teams.
		MatchScoreManager.InitialiseTeams();

        if (CDebugSettings.Instance.m_bOneBallOver)
        {
            CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
        }
        else
        {
            CGameSettings.MaxBallToLoopAGame = CMatchScoreManager.BALLS_PER_OVER * a_OversCout.m_NumberOfOver;
        }
        CGameSettings.PowerPlayOvers = a_OversCout.m_PowerPlayOver;

        TransitionTo(CGameState.StateEvents.TOSS_STATE, false);
    }

    public void TeamSelectionBackButtonClicked()
    {
        SoundManager.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.QUICKMATCH_MAIN_MENU_STATE, false);
    }

	/// <summary>
	/// The user's current bowler id is written before ChangeToNewBowler runs, so the switch uses
	/// the chosen bowler. The bowler and keeper then return to idle and the batting side and camera
	/// are re-checked.
	/// </summary>
	internal void OnBowlerSelectionByUser(int aId)
	{
        ModuleHandler.MatchScoreManager.m_UserMatchData.m_CurrentBowlerId = aId;
        ModuleHandler.ChangeToNewBowler();
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.ChangeStateTo(CBowlingState.EStateEvents.BowlingIdleState);
        ModuleHandler.CheckBattingOrBowling();
        ModuleHandler.CameraStateCheck();
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperIdleState);
        PlayScreenTransitionSound();
	}

	public void OnBowlingSelectionNext()
	{
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
		PlayScreenTransitionSound();
	}

	/// <summary>
	/// Plays the button sound and returns to the main menu.
	/// </summary>
	public void OnSettingsButtonBack()
	{
		PlayScreenTransitionSound();
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
		ChangeStateToMainMenu();
	}


    public void OnSettingsFaceBookButtonClick()
    {
    }
}
