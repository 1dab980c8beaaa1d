using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Module of the ball: its state machine and its flight. Bowled, it follows the bowling trajectory
/// point by point and tells the striker when it reaches him and the stumps when it gets there;
/// struck, it follows the predicted path of the shot; thrown, it flies to the keeper or the
/// stumps; held, it stays in the hands that hold it.
/// </summary>
public class CBallModuleHandler : CBaseModuleHandler
{
	#region Constants
	/// <summary>The striker plays at the ball once it is this close to his crease.</summary>
	private const float BAT_ZONE_DEPTH = 1f;
	public const float THROW_SPEED = 25f;
	private const float THROW_ARC_HEIGHT = 1.5f;
	private static readonly Vector3 DEAD_BALL_POSITION = new Vector3(-0.3f, 1f, -10.5f);
	private static readonly Vector3 HAND_OFFSET = new Vector3(0f, 1f, 0f);
	#endregion

	#region Fields & Properties
	private CGameplayFSM<CBallState.StateEvents, CBallState> m_BallFSM;
	private GameObject m_Ball;
	private Renderer m_BallRenderer;

	private CProjectileDataWithDirectionElevation m_BallBatHitData;
	private readonly CPredictProjectile m_PredictProjectile = new CPredictProjectile();
	private float m_fHitTime;

	private IEnumerator<KeyValuePair<float, CBallPositionNTime>> m_TrajectoryPoints;
	private bool m_bHasNextPoint;
	private bool m_bBatZoneReported;
	private bool m_bStumpsChecked;

	private Transform m_Holder;
	private Vector3 m_vecThrowStart;
	private Transform m_ThrowTarget;
	private float m_fThrowDuration;
	private bool m_bArrivedByThrow;

	public CGameplayFSM<CBallState.StateEvents, CBallState> BallFSM
	{
		get { return m_BallFSM; }
	}

	public GameObject Ball
	{
		get { return m_Ball; }
	}

	/// <summary>The shot the ball was struck with in this delivery.</summary>
	public CProjectileDataWithDirectionElevation BallBatHitData
	{
		get { return m_BallBatHitData; }
		set { m_BallBatHitData = value; }
	}
	#endregion

	#region Unit Implimentation
	public override void Initialize()
	{
		base.Initialize();
		m_BallFSM = new CGameplayFSM<CBallState.StateEvents, CBallState>("BallFSM");
		foreach (CBallState.StateEvents _event in System.Enum.GetValues(typeof(CBallState.StateEvents)))
		{
			m_BallFSM.AddTransition(new CBallState(this), _event);
		}
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		if (m_Ball != null)
		{
			m_BallFSM.GameUpdate(a_fDeltaTime);
		}
	}

	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		if (m_Ball != null)
		{
			m_BallFSM.LateGameUpdate(a_fDeltaTime);
		}
	}

	public override IEnumerator SetupAvatar()
	{
		if (m_Ball == null)
		{
			m_Ball = new GameObject("Ball");
			m_Ball.transform.parent = transform;
			m_BallRenderer = m_Ball.AddComponent<MeshRenderer>();
			m_Ball.AddComponent<SphereCollider>();
			ChangeStateTo(CBallState.StateEvents.Idle);
			OnBallDead();
		}
		yield return null;
	}

	public override IEnumerator SetupAvatarForNets()
	{
		return SetupAvatar();
	}

	public override void DestroyAvatar()
	{
		if (m_Ball != null)
		{
			Destroy(m_Ball);
		}
		m_Ball = null;
		m_BallRenderer = null;
	}
	#endregion

	#region States
	public void ChangeStateTo(CBallState.StateEvents a_StateEvent)
	{
		m_BallFSM.TransitionTo(a_StateEvent);
	}

	/// <summary>The ball is out of play: back in the bowler's hand and not shown.</summary>
	public void OnBallDead()
	{
		if (m_Ball == null)
		{
			return;
		}
		m_Ball.transform.position = DEAD_BALL_POSITION;
		m_BallRenderer.enabled = false;
		m_Holder = null;
	}

	/// <summary>The bowled ball is shown from the moment it leaves the hand.</summary>
	public void SetBallVisibilityData()
	{
		if (m_BallRenderer != null)
		{
			m_BallRenderer.enabled = true;
		}
	}

	/// <summary>
	/// Where the bowled ball pitches. When the player bowls, the accuracy marker shows it (where the
	/// ball really lands, against the marker he placed).
	/// </summary>
	public void SetBallTargetPosition(Vector3 a_vecTarget)
	{
		CMarkerAdjustment _accuracyMarker = CGameFSM.Instance.GetSecondMarkerObject();
		if (_accuracyMarker != null)
		{
			_accuracyMarker.transform.position = a_vecTarget;
		}
	}

	/// <summary>The bat met the ball: from now it follows the path of the shot.</summary>
	public void BallHit()
	{
		CGameSettings.m_bBallHit = true;
		CGameSettings.m_bIsShotHit = true;
		m_fHitTime = Time.timeSinceLevelLoad;
		m_PredictProjectile.SetPredictionParameters(m_BallBatHitData);
		ChangeStateTo(CBallState.StateEvents.ThirdProjectile);
	}

	/// <summary>A fielder has the ball; it stays in his hands until he throws it.</summary>
	public void HoldBy(Transform a_Holder, CBallState.StateEvents a_StateEvent)
	{
		m_Holder = a_Holder;
		m_bArrivedByThrow = false;
		ChangeStateTo(a_StateEvent);
		FollowHolder();
	}

	public void FollowHolder()
	{
		if (m_Holder != null)
		{
			m_Ball.transform.position = m_Holder.position + HAND_OFFSET;
		}
	}
	#endregion

	#region Bowled flight
	/// <summary>The ball sets off along the trajectory from its first point.</summary>
	public void BeginBowledFlight()
	{
		m_bBatZoneReported = false;
		m_bStumpsChecked = false;
		m_Holder = null;
		m_TrajectoryPoints = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.BowlingTrajectoryPointsEnumerator;
		m_bHasNextPoint = m_TrajectoryPoints != null && m_TrajectoryPoints.MoveNext();
		SetBallVisibilityData();
		UpdateBowledFlight();
	}

	/// <summary>
	/// Moves the ball to the last trajectory point it has reached by now, then lets the striker play
	/// at it and checks whether it hits his stumps.
	/// </summary>
	public void UpdateBowledFlight()
	{
		float _time = Time.timeSinceLevelLoad - CGameSettings.m_TimeBallDetachedFromBowlerHand;
		while (m_bHasNextPoint && m_TrajectoryPoints.Current.Key <= _time)
		{
			m_Ball.transform.position = m_TrajectoryPoints.Current.Value.m_position;
			m_bHasNextPoint = m_TrajectoryPoints.MoveNext();
		}
		Vector3 _position = m_Ball.transform.position;

		if (!m_bBatZoneReported && _position.z >= CBatsmanModuleHandler.STRIKER_CREASE.z - BAT_ZONE_DEPTH)
		{
			m_bBatZoneReported = true;
			CGameFSM.Instance.BallInBatZone();
			if (m_BallFSM.CurrentState.m_stateEvent != CBallState.StateEvents.BowlingProjectile)
			{
				return;
			}
		}

		CStumps _stumps = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps;
		if (!m_bStumpsChecked && _stumps != null && _position.z >= _stumps.transform.position.z)
		{
			m_bStumpsChecked = true;
			if (!CGameSettings.m_bBallHit && _stumps.IsBallHittingStumps(_position))
			{
				CGameFSM.Instance.OnStumpsBowledState();
			}
		}
	}
	#endregion

	#region Struck flight
	/// <summary>The struck ball flies on. In the nets no one fields it: its delivery is over where it first lands.</summary>
	public void UpdateShotFlight()
	{
		Vector3 _position = m_PredictProjectile.GetBallPositionByTime(Time.timeSinceLevelLoad - m_fHitTime);
		m_Ball.transform.position = _position;
		if (!CGameSettings.IsFirstBounce && _position.y <= 0.01f)
		{
			CGameSettings.IsFirstBounce = true;
			if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets)
			{
				CGameModuleHandler.Instance.SetGameReadyForReset(false);
			}
		}
	}
	#endregion

	#region Throw
	/// <summary>The ball is thrown from where it is to a_Target, at throwing speed.</summary>
	public void ThrowTo(Transform a_Target)
	{
		m_Holder = null;
		m_ThrowTarget = a_Target;
		m_vecThrowStart = m_Ball.transform.position;
		m_fThrowDuration = Mathf.Max(0.1f, Vector3.Distance(m_vecThrowStart, a_Target.position) / THROW_SPEED);
		ChangeStateTo(CBallState.StateEvents.Throw);
	}

	public float ThrowDuration
	{
		get { return m_fThrowDuration; }
	}

	public void UpdateThrow(float a_fTimeInState)
	{
		if (m_ThrowTarget == null)
		{
			return;
		}
		float _t = Mathf.Clamp01(a_fTimeInState / m_fThrowDuration);
		Vector3 _position = Vector3.Lerp(m_vecThrowStart, m_ThrowTarget.position, _t);
		_position.y += THROW_ARC_HEIGHT * 4f * _t * (1f - _t);
		m_Ball.transform.position = _position;
		if (_t >= 1f)
		{
			OnThrowArrived();
		}
	}

	/// <summary>
	/// The throw arrived. At the keeper he takes it and, if a batsman is short of the striker's
	/// crease, breaks the stumps; at the non-striker's end the fielding side's stumping takes it.
	/// </summary>
	private void OnThrowArrived()
	{
		CWicketKeeperModuleHandler _keeperModule = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance;
		if (_keeperModule.WicketKeeper != null && m_ThrowTarget.IsChildOf(_keeperModule.WicketKeeper.transform))
		{
			_keeperModule.WicketKeeper.AnimEventCatchTheThrow();
			m_Holder = m_ThrowTarget;
			m_bArrivedByThrow = true;
			_keeperModule.TryRunOutAtStrikerEnd();
		}
		else
		{
			// Dead where it struck; the non-striker's end stumping was timed for this moment.
			m_Holder = null;
			ChangeStateTo(CBallState.StateEvents.BallStumpsDirectHitState);
		}
	}
	#endregion

	#region Keeper
	/// <summary>
	/// In the keeper's gloves after a shot, a miss or a throw, the ball is dead once neither batsman
	/// is running. A plain take of an unplayed ball ends by the keeper's own stumping event.
	/// </summary>
	public void UpdateInKeeperHands()
	{
		if (!(CGameSettings.m_bBallHit || m_bArrivedByThrow || CGameSettings.m_bWicketkeeperMissTheBall))
		{
			return;
		}
		if (!CGameModuleHandler.Instance.BatsmanModuleHandler.IsAnyBatsmanRunning)
		{
			CGameModuleHandler.Instance.SetGameReadyForReset(false);
		}
	}

	/// <summary>The keeper took the ball in his gloves.</summary>
	public void GiveToWicketKeeper(Transform a_Hands)
	{
		m_Holder = a_Hands;
		ChangeStateTo(CBallState.StateEvents.WicketKeeperInHandState);
	}
	#endregion

	#region Reset
	public void ResetForNextBall()
	{
		m_BallBatHitData = null;
		m_bArrivedByThrow = false;
		m_ThrowTarget = null;
		ChangeStateTo(CBallState.StateEvents.Idle);
		OnBallDead();
	}

	public void CleanUp()
	{
		ResetForNextBall();
	}
	#endregion
}
