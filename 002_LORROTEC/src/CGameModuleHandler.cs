using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

/// <summary>
/// Hub of the gameplay modules. Each module (in-game flow, batsmen, fielders, bowler, ball, camera,
/// stumps, keeper) adds itself here in Awake; CGameFSM drives the updates through GameUpdate,
/// FixGameUpdate and LateGameUpdate, and reaches the modules through the calls below, which hand
/// each request to the module that owns it. It also runs the end of every delivery: scoring it,
/// resetting the actors and choosing what the match does next.
/// </summary>
public class CGameModuleHandler : CObjectBehaviour
{
	#region Instance
	private static CGameModuleHandler s_Instance;

	/// <summary>
	/// The live handler of the loaded scenes. Once its scene is unloaded it keeps the last one, which
	/// compares equal to null as a destroyed object does, so the modules destroyed with it can still
	/// take themselves off its list.
	/// </summary>
	public static CGameModuleHandler Instance
	{
		get
		{
			if (s_Instance == null)
			{
				CGameModuleHandler _found = FindObjectOfType<CGameModuleHandler>();
				if (_found != null)
				{
					s_Instance = _found;
				}
			}
			return s_Instance;
		}
	}
	#endregion

	#region Fields & Properties
	private readonly List<CBaseModuleHandler> m_ListOfModuleHandlers = new List<CBaseModuleHandler>();
	private bool m_bAvatarsReady = false;
	/// <summary>An over ended with the player bowling: he chooses the next over's bowler before its first ball.</summary>
	private bool m_bBowlerSelectionPending;

	public CInGameModuleHandler InGameModuleHandler
	{
		get { return GetModuleHandler<CInGameModuleHandler>(); }
	}

	public CBatsmanModuleHandler BatsmanModuleHandler
	{
		get { return GetModuleHandler<CBatsmanModuleHandler>(); }
	}

	public CFieldingModuleHandler FieldingModuleHandler
	{
		get { return GetModuleHandler<CFieldingModuleHandler>(); }
	}

	public CBowlingModuleHandler BowlingModuleHandler
	{
		get { return GetModuleHandler<CBowlingModuleHandler>(); }
	}

	public CBallModuleHandler BallModuleHandler
	{
		get { return GetModuleHandler<CBallModuleHandler>(); }
	}

	public CCameraModuleHandler CameraModuleHandler
	{
		get { return GetModuleHandler<CCameraModuleHandler>(); }
	}

	public CStumpsModuleHandler StumpsModuleHandler
	{
		get { return GetModuleHandler<CStumpsModuleHandler>(); }
	}

	public CWicketKeeperModuleHandler WicketKeeperModuleHandler
	{
		get { return GetModuleHandler<CWicketKeeperModuleHandler>(); }
	}

	public CMatchScoreManager MatchScoreManager
	{
		get { return CMatchScoreManager.GetMatchScoreManagerInstance(); }
	}
	#endregion

	#region Unit Implimentation
	private void Awake()
	{
		s_Instance = this;
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		// A copy, because a module may be destroyed (and leave the list) during its update.
		foreach (CBaseModuleHandler _module in m_ListOfModuleHandlers.ToArray())
		{
			if (_module != null)
			{
				_module.GameUpdate(a_fDeltaTime);
			}
		}
	}

	protected override void OnFixGameUpdate(float a_fDeltaTime)
	{
		base.OnFixGameUpdate(a_fDeltaTime);
		foreach (CBaseModuleHandler _module in m_ListOfModuleHandlers.ToArray())
		{
			if (_module != null)
			{
				_module.FixGameUpdate(a_fDeltaTime);
			}
		}
	}

	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		foreach (CBaseModuleHandler _module in m_ListOfModuleHandlers.ToArray())
		{
			if (_module != null)
			{
				_module.LateGameUpdate(a_fDeltaTime);
			}
		}
	}
	#endregion

	#region Module list
	public void AddModuleHandlerToList(CBaseModuleHandler a_ModuleHandler)
	{
		if (a_ModuleHandler != null && !m_ListOfModuleHandlers.Contains(a_ModuleHandler))
		{
			m_ListOfModuleHandlers.Add(a_ModuleHandler);
		}
	}

	public void RemoveModuleHandlerFromList(CBaseModuleHandler a_ModuleHandler)
	{
		m_ListOfModuleHandlers.Remove(a_ModuleHandler);
	}

	private T GetModuleHandler<T>() where T : CBaseModuleHandler
	{
		for (int i = 0; i < m_ListOfModuleHandlers.Count; i++)
		{
			T _module = m_ListOfModuleHandlers[i] as T;
			if (_module != null)
			{
				return _module;
			}
		}
		return null;
	}
	#endregion

	#region Avatars
	/// <summary>
	/// Builds the avatars of every module (the nets variant in Nets mode). The modules build them in
	/// the first step of their coroutine, so they exist when this returns.
	/// </summary>
	public void SetupAllAvatar()
	{
		if (m_bAvatarsReady)
		{
			return;
		}
		bool _bNets = CGameFSM.Instance != null && CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets;
		foreach (CBaseModuleHandler _module in m_ListOfModuleHandlers.ToArray())
		{
			StartCoroutine(_bNets ? _module.SetupAvatarForNets() : _module.SetupAvatar());
		}
		m_bAvatarsReady = true;
		DebugUtils.Log("CGameModuleHandler :: SetupAllAvatar() avatars built" + (_bNets ? " for nets" : string.Empty));
	}

	public void DestroyAllAvatar()
	{
		foreach (CBaseModuleHandler _module in m_ListOfModuleHandlers.ToArray())
		{
			_module.DestroyAvatar();
		}
		m_bAvatarsReady = false;
	}

	/// <summary>
	/// Gets an innings under way: the avatars exist, the fielding side wears its players, the
	/// openers walk in and the fielders take their positions.
	/// </summary>
	public void PrepareInnings()
	{
		SetupAllAvatar();
		MatchScoreManager.StartInnings();
		FieldingModuleHandler.ApplyFieldingTeam();
		BowlingModuleHandler.ChangeToNewBowler();
		BatsmanModuleHandler.AssignOpeners();
		ChangeFieldingPositions();
		CameraStateCheck();
	}

	/// <summary>Puts every module, and the delivery's flags, back to their state before the first match.</summary>
	public void CleanUpAfterMatch()
	{
		InGameModuleHandler.CleanUp();
		BatsmanModuleHandler.CleanUp();
		BowlingModuleHandler.CleanUp();
		BallModuleHandler.CleanUp();
		FieldingModuleHandler.CleanUp();
		WicketKeeperModuleHandler.CleanUp();
		StumpsModuleHandler.CleanUp();
		CameraModuleHandler.CleanUp();
		CFieldingSetting.m_IsFieldingAiCalculationDone = false;
		ResetDeliveryFlags();
		CGameFSM.Instance.DeleteBowlingMarker();
		CGameFSM.Instance.UnLoadRunningControlPage();
	}
	#endregion

	#region In game flow
	internal void InGameChangeStateTo(CInGameState.StateEvents a_StateEvent)
	{
		InGameModuleHandler.ChangeStateTo(a_StateEvent);
	}

	/// <summary>
	/// The delivery is over: the in-game flow waits before the next ball (a_bResetNow skips the
	/// wait). Later calls for the same delivery are ignored.
	/// </summary>
	public void SetGameReadyForReset(bool a_bResetNow)
	{
		InGameModuleHandler.SetGameReadyForReset(a_bResetNow);
	}

	/// <summary>Sends play to the batting controls when the player bats, else to the bowling controls (to the bowler choice first when the player's over has ended).</summary>
	internal void CheckBattingOrBowling()
	{
		if (m_bBowlerSelectionPending)
		{
			m_bBowlerSelectionPending = false;
			InGameChangeStateTo(CInGameState.StateEvents.BowlingSelectionState);
		}
		else if (CGameSettings.IsPlayerBatting)
		{
			InGameChangeStateTo(CInGameState.StateEvents.BattingControlState);
		}
		else
		{
			InGameChangeStateTo(CInGameState.StateEvents.BowlingControlState);
		}
	}

	/// <summary>Play starts after the innings entry: HUD, pause button, field, then the controls.</summary>
	internal void GamePlayStartHandler()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
		CGameFSM.Instance.ShowPauseButton();
		ChangeFieldingPositions();
		CheckBattingOrBowling();
	}

	/// <summary>Shows how the shot was timed, when the player is the one batting.</summary>
	public void TriggerTimingPopup()
	{
		if (CGameSettings.IsPlayerBatting)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.INLINE_TIMING_FEEDBACK_PAGE);
		}
	}

	/// <summary>
	/// Called when the score has changed (after a delivery, when a new batsman comes in): the HUD, when
	/// it is up, shows the innings as runs/wickets (overs.balls).
	/// </summary>
	public void UpdateScore()
	{
		CInGameScoreHudPage _hud = CObjectBehaviourSingleton<CUIManager>.Instance == null ? null :
			CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
		CMatchScoreManager.CInningsScore _innings = MatchScoreManager.CurrentInnings;
		if (_hud != null && _innings != null)
		{
			_hud.SetScore(_innings.m_iRuns + "/" + _innings.m_iWickets + " (" + CMatchScoreManager.GetOvers(_innings.m_iLegalBalls) + ")");
		}
	}

	/// <summary>
	/// Ends the delivery: scores it, puts the actors back for the next ball and moves the match on
	/// (score card at the end of the innings, batsman exit after a wicket, bowler choice at the end
	/// of an over, otherwise the next ball).
	/// </summary>
	internal void ResetForNextBall()
	{
		CBatsmanModuleHandler _batsmen = BatsmanModuleHandler;
		CBowlingModuleHandler _bowling = BowlingModuleHandler;

		// A ball the striker reached with the bat is no wide.
		bool _bWide = _bowling.IsWideBall && !CGameSettings.m_bBallHit;
		bool _bWicket = _batsmen.IsAnyBatsmanOut;
		MatchScoreManager.AddDelivery(_batsmen.DeliveryRuns, _bWide ? 1 : 0, !_bWide, _bWicket);
		MatchScoreManager.AddFigures(_batsmen.Striker.IGPlayer, _bowling.Bowler.IGPlayer, _batsmen.DeliveryRuns, _bWide ? 1 : 0, !_bWide, _bWicket && !_batsmen.IsRunOut);
		UpdateScore();

		// Batsmen who ran an odd number of runs now stand at the other ends.
		_batsmen.ResolveEndsAfterDelivery();

		BatsmanModuleHandler.ResetForNextBall();
		BowlingModuleHandler.ResetForNextBall();
		BallModuleHandler.ResetForNextBall();
		FieldingModuleHandler.ResetForNextBall();
		WicketKeeperModuleHandler.ResetForNextBall();
		StumpsModuleHandler.ResetForNextBall();
		CameraModuleHandler.CameraStateCheck();
		ResetDeliveryFlags();
		CGameFSM.Instance.DeleteBowlingMarker();
		CGameFSM.Instance.UnLoadRunningControlPage();

		// The nets have no innings and no overs to end: one batsman faces one bowler ball after ball.
		bool _bNets = CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets;
		if (!_bNets && MatchScoreManager.IsInningsOver(_batsmen.BattingTeamSize))
		{
			bool _bMatchOver = CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning
				|| CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting;
			if (_bMatchOver)
			{
				CAdsManager.m_Instance.LoadMatchCompleteInterstatial();
				CAdsManager.m_Instance.ShowMatchCompleteInterstatial();
			}
			InGameChangeStateTo(_bMatchOver ? CInGameState.StateEvents.ResultState : CInGameState.StateEvents.ScoreState);
			return;
		}

		bool _bOverComplete = !_bNets && !_bWide && MatchScoreManager.IsOverComplete;
		if (_bOverComplete)
		{
			CAdsManager.m_Instance.LoadOverCompleteInterstatial();
			CAdsManager.m_Instance.ShowOverCompleteInterstatial();
			// A new over comes from the other end, so the batsmen's roles swap (a new batsman takes the out one's place).
			_batsmen.SwapStrikerAndNonStriker();
			if (CGameSettings.IsPlayerBatting)
			{
				ChangeToNewBowler();
			}
		}

		// The player picks the new over's bowler before its first ball (once the new batsman is in, after a wicket).
		m_bBowlerSelectionPending = _bOverComplete && !CGameSettings.IsPlayerBatting;
		if (_bWicket)
		{
			InGameChangeStateTo(CInGameState.StateEvents.BatsmanExit);
			return;
		}

		CheckBattingOrBowling();
	}

	private void ResetDeliveryFlags()
	{
		CGameSettings.m_bBallHit = false;
		CGameSettings.m_bBallBodyHit = false;
		CGameSettings.m_bIsShotHit = false;
		CGameSettings.m_bShotAnimationPlayed = false;
		CGameSettings.m_bWicketkeeperMissTheBall = false;
		CGameSettings.m_bOnWKStumped = false;
		CGameSettings.IsFirstBounce = false;
		CGameSettings.BallCanBeHit = true;
		CGameSettings.m_bBatsmanRunningStarted = false;
		CGameSettings.m_bBatsmanCrossOverDone = false;
		CGameSettings.m_bCancelTheRunNow = false;
		CGameSettings.m_bStrikerARunCompleted = false;
		CGameSettings.m_bNonStrikerARunCompleted = false;
		CGameSettings.m_bStrikerConsecutiveRun = false;
		CGameSettings.m_bNonStrikerConsecutiveRun = false;
		CGameSettings.m_bQueueContinuousRun = false;
	}
	#endregion

	#region Batsmen
	internal CBatsman GetStriker()
	{
		return BatsmanModuleHandler.Striker;
	}

	internal CBatsman GetNonStriker()
	{
		return BatsmanModuleHandler.NonStriker;
	}

	internal void AssignStrikerAndNonStriker(int a_FirstIndex, int a_SecondIndex, bool a_bAutoAssign)
	{
		BatsmanModuleHandler.AssignStrikerAndNonStriker(a_FirstIndex, a_SecondIndex, a_bAutoAssign);
	}

	public void SetDefaultResourceForBatsman()
	{
		BatsmanModuleHandler.SetDefaultResourceForBatsman();
	}

	internal void StrikerChangeStateTo(CStrikerState.StateEvents a_StateEvent)
	{
		BatsmanModuleHandler.m_StrikerFSM.TransitionTo(a_StateEvent);
	}

	internal void NonStrikerChangeStateTo(CNonStrikerState.StateEvents a_StateEvent)
	{
		BatsmanModuleHandler.m_NonStrikerFSM.TransitionTo(a_StateEvent);
	}

	internal CStrikerState.StateEvents GetStrikerFSMCurrentState()
	{
		return BatsmanModuleHandler.StrikerStateEvent;
	}

	internal CNonStrikerState.StateEvents GetNonStrikerFSMCurrentState()
	{
		return BatsmanModuleHandler.NonStrikerStateEvent;
	}

	internal void OnBatsmanEntry()
	{
		BatsmanModuleHandler.OnBatsmanEntry();
	}

	internal void ChangeStateForBatsmanEntry()
	{
		BatsmanModuleHandler.ChangeStateForBatsmanEntry();
	}

	internal void OnBatsmanExit()
	{
		BatsmanModuleHandler.OnBatsmanExit();
	}

	internal void ChangeStateForBatsmanExit()
	{
		BatsmanModuleHandler.ChangeStateForBatsmanExit();
	}

	internal void OnBatsmanGameEntry()
	{
		BatsmanModuleHandler.OnBatsmanGameEntry();
	}

	internal void OnBatsmanReadyEvent()
	{
		BatsmanModuleHandler.OnBatsmanReadyEvent();
	}

	internal void OnNonStrikerEntry()
	{
		BatsmanModuleHandler.OnNonStrikerEntry();
	}

	internal void OnStrikerNoneStateInitialization()
	{
		BatsmanModuleHandler.OnStrikerNoneStateInitialization();
	}

	internal void OnNonStrikerNoneStateInitialization()
	{
		BatsmanModuleHandler.OnNonStrikerNoneStateInitialization();
	}

	internal void OnNonStrikerIdleStateInitialization()
	{
		BatsmanModuleHandler.OnNonStrikerIdleStateInitialization();
	}

	internal void OnNonStrikerRunAlertStateInitialization()
	{
		BatsmanModuleHandler.OnNonStrikerRunAlertStateInitialization();
	}

	internal void OnNonStrikerRunReadyToRunStateInitialization()
	{
		BatsmanModuleHandler.OnNonStrikerRunReadyToRunStateInitialization();
	}

	internal void OnNonStrikerRunReturnToCreaseStateInitialization()
	{
		BatsmanModuleHandler.OnNonStrikerRunReturnToCreaseStateInitialization();
	}

	internal void CheckIfBatsmanRunOutOrNot(bool a_IsStriker)
	{
		BatsmanModuleHandler.CheckIfBatsmanRunOutOrNot(a_IsStriker);
	}
	#endregion

	#region Batting
	internal void OnShotTappedForBatting(Vector3 a_vDirectionalSwipe)
	{
		BatsmanModuleHandler.OnShotTappedForBatting(a_vDirectionalSwipe);
	}

	internal void BallInBatZone()
	{
		BatsmanModuleHandler.BallInBatZone();
	}

	internal void ChangeBatsmanAttributesOnTiming(float a_DifferenceInTiming)
	{
		BatsmanModuleHandler.ChangeBatsmanAttributesOnTiming(a_DifferenceInTiming);
	}

	internal void SetShotTiming()
	{
		BatsmanModuleHandler.SetShotTiming();
	}

	internal void SetGroundShot(bool a_isGrounded)
	{
		BatsmanModuleHandler.SetGroundShot(a_isGrounded);
	}

	internal void LoadBattingAttributesIfTweaked()
	{
		BatsmanModuleHandler.LoadBattingAttributesIfTweaked();
	}

	internal float GetStrikerStrength()
	{
		return BatsmanModuleHandler.Striker.m_currentShotData.m_fStrength;
	}

	internal float GetStrikerElevationAngle()
	{
		return BatsmanModuleHandler.Striker.m_currentShotData.m_fElevation;
	}

	internal float GetStrikerTimingPercentage()
	{
		return BatsmanModuleHandler.Striker.m_currentShotData.m_fTimingPercentage;
	}

	internal void InitiateBattingAIShots()
	{
		BatsmanModuleHandler.InitiateBattingAIShots();
	}

	internal void SetBatsmanAIShotAttribute(float a_Strength, float a_Elevation)
	{
		BatsmanModuleHandler.SetBatsmanAIShotAttribute(a_Strength, a_Elevation);
	}

	internal void SetBallBatHitdata(CProjectileDataWithDirectionElevation a_shot)
	{
		BallModuleHandler.BallBatHitData = a_shot;
	}

	internal CProjectileDataWithDirectionElevation GetBallBatHitdata()
	{
		return BallModuleHandler.BallBatHitData;
	}
	#endregion

	#region Bowling and ball
	internal void ChangeToNewBowler()
	{
		BowlingModuleHandler.ChangeToNewBowler();
	}

	internal void SetBowlingTrajectoryPositions(Dictionary<float, CBallPositionNTime> a_list)
	{
		BowlingModuleHandler.SetBowlingTrajectoryPositions(a_list);
	}

	internal Vector3 GetBallPositionAsPerBatingGrid(float a_ZPos)
	{
		return BowlingModuleHandler.GetBallPositionAsPerBatingGrid(a_ZPos);
	}

	internal void SetBallTargetPosition()
	{
		BallModuleHandler.SetBallTargetPosition(BowlingModuleHandler.PitchingPoint);
	}

	internal void CheckIfWideBall()
	{
		BowlingModuleHandler.CheckIfWideBall();
	}

	internal Vector3 GetVelocityAfterBounce(Vector3 a_startPos, Vector3 a_endPos, Vector3 a_initialVeclocity, float a_friction, float a_restitution)
	{
		return CPredictProjectile.GetVelocityAfterBounce(a_startPos, a_endPos, a_initialVeclocity, a_friction, a_restitution);
	}
	#endregion

	#region Camera
	internal void CameraStateCheck()
	{
		CameraModuleHandler.CameraStateCheck();
	}

	internal void CameraBallBatHit(CCameraBallHitData a_BallHitData)
	{
		CameraModuleHandler.CameraBallBatHit(a_BallHitData);
	}
	#endregion

	#region Fielding
	internal List<CFielder> GetFieldersList()
	{
		return FieldingModuleHandler.ListOfFielder;
	}

	public void RemoveWicketKeeperFromFielderList()
	{
		FieldingModuleHandler.RemoveWicketKeeperFromFielderList();
	}

	internal void ChangeFieldingPositions()
	{
		FieldingModuleHandler.ChangeFieldingPositions();
	}

	internal void FieldingChangeStateTo(CFieldingState.StateEvents a_StateEvent)
	{
		FieldingModuleHandler.ChangeStateTo(a_StateEvent);
	}

	internal void FieldingChangeStateTo(CFieldingState.StateEvents a_StateEvent, CFieldingAIData a_FieldingAIData)
	{
		FieldingModuleHandler.ChangeStateTo(a_StateEvent, a_FieldingAIData);
	}

	internal CFieldingAIData GetFieldingAIData()
	{
		return FieldingModuleHandler.FieldingAIData;
	}

	internal void GetBallValuesInSimulationForFieldingAI(CProjectileDataWithDirectionElevation a_shot)
	{
		FieldingModuleHandler.StartFieldingAI(a_shot, false);
	}

	internal void GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall()
	{
		FieldingModuleHandler.StartFieldingAI(null, true);
	}

	internal void PlayFielderAnimation(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs)
	{
		FieldingModuleHandler.PlayFielderAnimation(a_FielderAnimation, a_FielderIDs, 1f);
	}

	internal void PlayFielderAnimationWithSpeed(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs, float a_Speed)
	{
		FieldingModuleHandler.PlayFielderAnimation(a_FielderAnimation, a_FielderIDs, a_Speed);
	}

	internal void PlayFielderAnimationInAnimator(int a_hashvalue, List<int> a_FielderIDs)
	{
		FieldingModuleHandler.PlayFielderAnimationInAnimator(a_hashvalue, a_FielderIDs);
	}

	internal void StopFieldersLookAtBall()
	{
		FieldingModuleHandler.StopFieldersLookAtBall();
	}

	public void setThrowPosition(CFielder a_Fielder)
	{
		FieldingModuleHandler.SetThrowPosition(a_Fielder);
	}

	public Transform getThrowTargetTransform()
	{
		return FieldingModuleHandler.ThrowTargetTransform;
	}
	#endregion
}
