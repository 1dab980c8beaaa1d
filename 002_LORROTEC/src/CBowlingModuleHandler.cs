using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Module of the bowler: who bowls (the bowling order of the fielding side), his run-up and
/// release, and the trajectory of the bowled ball, which the ball, the keeper, the striker and the
/// fielding AI all read.
/// </summary>
public class CBowlingModuleHandler : CBaseModuleHandler
{
	#region Constants
	public const float RUNUP_TIME = 2f;
	public const float FOLLOW_THROUGH_TIME = 1.2f;
	private const float AI_BOWL_DELAY = 1.5f;
	private static readonly Vector3 DELIVERY_STRIDE = new Vector3(-0.3f, 0f, -10.5f);
	private const float RELEASE_HEIGHT = 2.1f;
	private const float RELEASE_Z = -9.5f;
	private const float FOLLOW_THROUGH_DISTANCE = 4f;

	private const float TRAJECTORY_STEP = 0.02f;
	/// <summary>How long the ball is followed after it pitches (on past a keeper who misses it).</summary>
	private const float TRAJECTORY_AFTER_PITCH = 5f;
	private const float PITCH_FRICTION = 0.1f;
	private const float PITCH_RESTITUTION = 0.6f;
	private const float WIDE_LINE = 0.9f;
	private const int BOWLERS_IN_ORDER = 5;

	/// <summary>Where the ball may pitch: across the pitch and from the bowler's end to the striker's.</summary>
	public const float PITCH_HALF_WIDTH = 1.5f;
	public const float PITCH_NEAREST_Z = -2f;
	public const float PITCH_FURTHEST_Z = 8f;
	#endregion

	#region Fields & Properties
	private CGameplayFSM<CBowlingState.EStateEvents, CBowlingState> m_BowlingFSM;
	private CBowler m_Bowler;

	private Dictionary<float, CBallPositionNTime> m_dictTrajectory = new Dictionary<float, CBallPositionNTime>();
	private List<CBallPositionNTime> m_lstTrajectory = new List<CBallPositionNTime>();
	private IEnumerator<KeyValuePair<float, CBallPositionNTime>> m_TrajectoryEnumerator;
	private Vector3 m_vecPitchingPoint;
	private Vector3 m_vecBowlingTarget = new Vector3(0f, 0f, 4f);
	private bool m_bIsWideBall;

	private CMatchDataVO m_BowlingTeam;
	private readonly List<CIGModelPlayer> m_lstBowlingTeam = new List<CIGModelPlayer>();
	private readonly List<CIGModelPlayer> m_lstBowlingOrder = new List<CIGModelPlayer>();
	private int m_iBowlerIndex = -1;
	private int m_iLastBowlerID = -1;

	private bool m_bAIDeliveryPending;
	private float m_fAIDeliveryTimer;

	public CBowler Bowler
	{
		get { return m_Bowler; }
	}

	public CBowlingState.EStateEvents CurrentStateEvent
	{
		get { return m_BowlingFSM.CurrentState != null ? m_BowlingFSM.CurrentState.m_stateEvent : CBowlingState.EStateEvents.BowlingIdleState; }
	}

	/// <summary>From the moment the bowler is due to run in until the ball is reset for the next one.</summary>
	public bool IsDeliveryInProgress
	{
		get { return m_bAIDeliveryPending || CurrentStateEvent != CBowlingState.EStateEvents.BowlingIdleState; }
	}

	public IEnumerator<KeyValuePair<float, CBallPositionNTime>> BowlingTrajectoryPointsEnumerator
	{
		get { return m_TrajectoryEnumerator; }
		set { m_TrajectoryEnumerator = value; }
	}

	/// <summary>Where the ball bowled pitches.</summary>
	public Vector3 PitchingPoint
	{
		get { return m_vecPitchingPoint; }
	}

	public bool IsWideBall
	{
		get { return m_bIsWideBall; }
	}

	/// <summary>All players of the fielding side, in the order of its team data.</summary>
	public List<CIGModelPlayer> BowlingTeamPlayers
	{
		get { return m_lstBowlingTeam; }
	}

	/// <summary>The fielding side's bowlers, best first.</summary>
	public List<CIGModelPlayer> BowlingOrder
	{
		get { return m_lstBowlingOrder; }
	}

	public CMatchDataVO BowlingTeam
	{
		get { return m_BowlingTeam; }
	}
	#endregion

	#region Unit Implimentation
	public override void Initialize()
	{
		base.Initialize();
		m_BowlingFSM = new CGameplayFSM<CBowlingState.EStateEvents, CBowlingState>("BowlingFSM");
		foreach (CBowlingState.EStateEvents _event in System.Enum.GetValues(typeof(CBowlingState.EStateEvents)))
		{
			m_BowlingFSM.AddTransition(new CBowlingState(this), _event);
		}
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		if (m_Bowler == null)
		{
			return;
		}
		m_Bowler.GameUpdate(a_fDeltaTime);
		m_BowlingFSM.GameUpdate(a_fDeltaTime);

		if (m_bAIDeliveryPending)
		{
			m_fAIDeliveryTimer += a_fDeltaTime;
			if (m_fAIDeliveryTimer >= AI_BOWL_DELAY)
			{
				m_bAIDeliveryPending = false;
				StartAIDelivery();
			}
		}
	}

	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		if (m_Bowler != null)
		{
			m_Bowler.LateGameUpdate(a_fDeltaTime);
		}
	}

	public override IEnumerator SetupAvatar()
	{
		if (m_Bowler == null)
		{
			GameObject _avatar = new GameObject("Bowler");
			_avatar.transform.parent = transform;
			m_Bowler = _avatar.AddComponent<CBowler>();
			m_Bowler.DoStart();
			OnBowlerIdle();
		}
		yield return null;
	}

	/// <summary>In the nets the bowler is the first of the bowling style chosen in the nets settings, with the hand and tier chosen there, and bowls every ball.</summary>
	public override IEnumerator SetupAvatarForNets()
	{
		IEnumerator _setup = SetupAvatar();
		_setup.MoveNext();
		CIGModelPlayer _netsBowler = CGameFSM.Instance.GetBowlerModelForNets();
		m_BowlingTeam = null;
		m_lstBowlingTeam.Clear();
		m_lstBowlingOrder.Clear();
		if (_netsBowler != null)
		{
			_netsBowler = _netsBowler.ForNets(CGameFSM.Instance.m_NetsBowlerHanded, CGameFSM.Instance.m_NetsBowlerTier);
			m_lstBowlingTeam.Add(_netsBowler);
			m_lstBowlingOrder.Add(_netsBowler);
		}
		yield return null;
	}

	public override void DestroyAvatar()
	{
		if (m_Bowler != null)
		{
			Destroy(m_Bowler.gameObject);
		}
		m_Bowler = null;
	}
	#endregion

	#region States
	public void ChangeStateTo(CBowlingState.EStateEvents a_StateEvent)
	{
		m_BowlingFSM.TransitionTo(a_StateEvent);
	}

	/// <summary>Between deliveries the bowler waits beside the umpire.</summary>
	public void OnBowlerIdle()
	{
		if (m_Bowler == null)
		{
			return;
		}
		m_Bowler.StopRunning();
		CGameFSM.Instance.KeepBowlerAwayFromUmpire();
		m_Bowler.transform.rotation = Quaternion.LookRotation(Vector3.forward);
		m_Bowler.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_idle);
	}

	/// <summary>The bowler runs in to his delivery stride; the non-striker backs up.</summary>
	public void StartRunup()
	{
		// From the run-up until the ball is dead the game cannot be paused.
		CGameFSM.Instance.isBowlerbowlling = true;
		float _distance = Vector3.Distance(m_Bowler.transform.position, DELIVERY_STRIDE);
		m_Bowler.RunTo(DELIVERY_STRIDE, _distance / RUNUP_TIME);
		m_Bowler.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run);
		CGameFSM.Instance.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.RunAlert);
		// When the player bowls, the ball goes where the marker was placed.
		if (!CGameSettings.IsPlayerBatting)
		{
			GameObject _marker = CGameFSM.Instance.LoadBowlingMarker();
			if (_marker != null)
			{
				m_vecBowlingTarget = CMarkerAdjustment.ClampToPitch(_marker.transform.position);
			}
		}
	}

	public void StartFollowThrough()
	{
		m_Bowler.RunTo(m_Bowler.transform.position + Vector3.forward * FOLLOW_THROUGH_DISTANCE, FOLLOW_THROUGH_DISTANCE / FOLLOW_THROUGH_TIME);
	}

	public void EndFollowThrough()
	{
		if (m_Bowler.IsRunning)
		{
			m_Bowler.StopRunning();
			m_Bowler.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_alert);
		}
	}

	/// <summary>The player bats: the computer will bowl once the batsman has had a moment.</summary>
	public void PrepareAIDelivery()
	{
		if (CGameSettings.IsPlayerBatting && !IsDeliveryInProgress)
		{
			m_bAIDeliveryPending = true;
			m_fAIDeliveryTimer = 0f;
		}
	}

	/// <summary>
	/// The computer's delivery: it aims at a good length on off stump (fuller for a spinner) and
	/// runs in, with the field, camera and keeper set as for the player's deliveries.
	/// </summary>
	private void StartAIDelivery()
	{
		bool _bSpinner = IsSpinner(m_Bowler.IGPlayer);
		m_vecBowlingTarget = new Vector3(-0.2f, 0f, _bSpinner ? 6f : 4.5f);
		ChangeStateTo(CBowlingState.EStateEvents.BowlingRunupState);
		CGameFSM.Instance.FieldingChangeStateTo(CFieldingState.StateEvents.FielderAlertState);
		if (CCameraSetting.m_SwitchInGameCamera)
		{
			CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraBowlerFollowState);
		}
		CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperAlertState);
	}

	/// <summary>
	/// The ball leaves the hand: where it really pitches (the aim spread by the bowler's accuracy),
	/// its whole path, and the ball set flying along it. The computer batsman then picks his shot.
	/// </summary>
	public void ReleaseBall()
	{
		float _accuracy = m_Bowler.IGPlayer != null ? Mathf.Clamp01((float)m_Bowler.IGPlayer.PlayerBowling.Accuracy / 100f) : 0.5f;
		float _spread = Mathf.Lerp(0.6f, 0.1f, _accuracy);
		Vector3 _pitching = CMarkerAdjustment.ClampToPitch(m_vecBowlingTarget + new Vector3(Random.Range(-_spread, _spread), 0f, Random.Range(-_spread, _spread) * 2f));
		DebugUtils.Log("CBowlingModuleHandler :: ReleaseBall() pitches at " + _pitching);

		m_bIsWideBall = false;
		CGameSettings.m_TimeBallDetachedFromBowlerHand = Time.timeSinceLevelLoad;
		CGameFSM.Instance.SetBowlingTrajectoryPositions(BuildTrajectory(_pitching));
		CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.BowlingProjectile);
		if (!CGameSettings.IsPlayerBatting)
		{
			CGameFSM.Instance.InitiateBattingAIShots();
		}
	}
	#endregion

	#region Trajectory
	/// <summary>
	/// The path of a ball released from the bowler's hand that pitches at a_vecPitching: a flight
	/// at the bowler's pace, the bounce off the pitch (with turn for a spinner) and on to rest.
	/// The keys are the times since release.
	/// </summary>
	private Dictionary<float, CBallPositionNTime> BuildTrajectory(Vector3 a_vecPitching)
	{
		Dictionary<float, CBallPositionNTime> _trajectory = new Dictionary<float, CBallPositionNTime>();
		Vector3 _release = new Vector3(DELIVERY_STRIDE.x + 0.2f, RELEASE_HEIGHT, RELEASE_Z);
		float _speed = GetBowlingSpeed();

		Vector3 _ground = new Vector3(a_vecPitching.x - _release.x, 0f, a_vecPitching.z - _release.z);
		float _flightTime = _ground.magnitude / _speed;
		float _upward = (0.5f * CPredictProjectile.GRAVITY * _flightTime * _flightTime - _release.y) / _flightTime;
		Vector3 _velocity = _ground.normalized * _speed + Vector3.up * _upward;

		int _step = 0;
		for (float _time = 0f; _time < _flightTime; _time = ++_step * TRAJECTORY_STEP)
		{
			_trajectory[_time] = new CBallPositionNTime(CPredictProjectile.GetFlightPosition(_release, _velocity, _time), _time);
		}

		Vector3 _afterBounce = CPredictProjectile.GetVelocityAfterBounce(_release, a_vecPitching, _velocity, PITCH_FRICTION, PITCH_RESTITUTION);
		_afterBounce.x += GetTurn();
		float _horizontal = new Vector3(_afterBounce.x, 0f, _afterBounce.z).magnitude;
		CProjectileDataWithDirectionElevation _afterPitch = new CProjectileDataWithDirectionElevation(
			new Vector3(a_vecPitching.x, 0f, a_vecPitching.z),
			new Vector2(_afterBounce.x, _afterBounce.z),
			Mathf.Atan2(_afterBounce.y, _horizontal) * Mathf.Rad2Deg,
			_afterBounce.magnitude,
			true);
		CPredictProjectile _prediction = new CPredictProjectile();
		_prediction.SetPredictionParameters(_afterPitch);
		for (float _time = _step * TRAJECTORY_STEP; _time <= _flightTime + TRAJECTORY_AFTER_PITCH; _time = ++_step * TRAJECTORY_STEP)
		{
			_trajectory[_time] = new CBallPositionNTime(_prediction.GetBallPositionByTime(_time - _flightTime), _time);
		}
		return _trajectory;
	}

	/// <summary>Release speed in m/s: by bowler type, and within it by his speed attribute.</summary>
	private float GetBowlingSpeed()
	{
		CIGModelPlayer _player = m_Bowler.IGPlayer;
		float _attribute = _player != null ? Mathf.Clamp01((float)_player.PlayerBowling.Speed / 100f) : 0.5f;
		float _kmph;
		if (IsSpinner(_player))
		{
			_kmph = Mathf.Lerp(75f, 92f, _attribute);
		}
		else if (_player != null && _player.PlayerBowlerType.ToString().StartsWith("Medium"))
		{
			_kmph = Mathf.Lerp(112f, 130f, _attribute);
		}
		else
		{
			_kmph = Mathf.Lerp(128f, 150f, _attribute);
		}
		return _kmph / 3.6f;
	}

	/// <summary>
	/// Sideways pace the ball picks up off the pitch: turn for a spinner (off spin from the
	/// right-arm and leg spin from the left-arm go towards +x), a little seam either way for pace.
	/// </summary>
	private float GetTurn()
	{
		CIGModelPlayer _player = m_Bowler.IGPlayer;
		if (_player == null)
		{
			return 0f;
		}
		float _ability = Mathf.Clamp01((float)_player.PlayerBowling.Ability / 100f);
		switch (_player.PlayerBowlerType)
		{
			case CIGModelPlayer.EBowlerType.OffSpin_RH:
			case CIGModelPlayer.EBowlerType.LegSpin_LH:
				return Mathf.Lerp(0.5f, 1.5f, _ability);
			case CIGModelPlayer.EBowlerType.OffSpin_LH:
			case CIGModelPlayer.EBowlerType.LegSpin_RH:
				return -Mathf.Lerp(0.5f, 1.5f, _ability);
			default:
				return Random.Range(-0.3f, 0.3f) * _ability;
		}
	}

	public static bool IsSpinner(CIGModelPlayer a_Player)
	{
		return a_Player != null && a_Player.PlayerBowlerType.ToString().ToLower().Contains("spin");
	}

	public void SetBowlingTrajectoryPositions(Dictionary<float, CBallPositionNTime> a_list)
	{
		m_dictTrajectory = a_list ?? new Dictionary<float, CBallPositionNTime>();
		m_lstTrajectory = m_dictTrajectory.Values.OrderBy(aPoint => aPoint.m_time).ToList();
		m_vecPitchingPoint = GetPitchingPoint();
	}

	public Dictionary<float, CBallPositionNTime> GetBowlingTrajectoryPointsList()
	{
		return m_dictTrajectory;
	}

	/// <summary>The first point where the ball touches the pitch.</summary>
	private Vector3 GetPitchingPoint()
	{
		foreach (CBallPositionNTime _point in m_lstTrajectory)
		{
			if (_point.m_position.y <= 0.001f)
			{
				return _point.m_position;
			}
		}
		return m_lstTrajectory.Count > 0 ? m_lstTrajectory[m_lstTrajectory.Count - 1].m_position : Vector3.zero;
	}

	/// <summary>
	/// Where the bowled ball is a_fTime seconds after release, between the two nearest points of
	/// the path; after the last point it stays there.
	/// </summary>
	public CBallPositionNTime GetBallPointInTrajectoryForTime(float a_fTime)
	{
		if (m_lstTrajectory.Count == 0)
		{
			return new CBallPositionNTime(Vector3.zero, a_fTime);
		}
		if (a_fTime <= m_lstTrajectory[0].m_time)
		{
			return new CBallPositionNTime(m_lstTrajectory[0].m_position, a_fTime);
		}
		for (int i = 1; i < m_lstTrajectory.Count; i++)
		{
			CBallPositionNTime _next = m_lstTrajectory[i];
			if (_next.m_time >= a_fTime)
			{
				CBallPositionNTime _previous = m_lstTrajectory[i - 1];
				float _t = Mathf.InverseLerp(_previous.m_time, _next.m_time, a_fTime);
				return new CBallPositionNTime(Vector3.Lerp(_previous.m_position, _next.m_position, _t), a_fTime);
			}
		}
		return new CBallPositionNTime(m_lstTrajectory[m_lstTrajectory.Count - 1].m_position, a_fTime);
	}

	/// <summary>Time since release at which the ball first reaches a_fZ on its way down the pitch.</summary>
	public float GetBallTimeAtZ(float a_fZ)
	{
		int _index = GetCrossingIndex(a_fZ);
		if (_index < 0)
		{
			return m_lstTrajectory.Count > 0 ? m_lstTrajectory[m_lstTrajectory.Count - 1].m_time : 0f;
		}
		CBallPositionNTime _previous = m_lstTrajectory[_index - 1];
		CBallPositionNTime _next = m_lstTrajectory[_index];
		float _t = Mathf.InverseLerp(_previous.m_position.z, _next.m_position.z, a_fZ);
		return Mathf.Lerp(_previous.m_time, _next.m_time, _t);
	}

	/// <summary>Where the bowled ball is when it first reaches a_ZPos on its way down the pitch.</summary>
	public Vector3 GetBallPositionAsPerBatingGrid(float a_ZPos)
	{
		int _index = GetCrossingIndex(a_ZPos);
		if (_index < 0)
		{
			return m_lstTrajectory.Count > 0 ? m_lstTrajectory[m_lstTrajectory.Count - 1].m_position : Vector3.zero;
		}
		CBallPositionNTime _previous = m_lstTrajectory[_index - 1];
		CBallPositionNTime _next = m_lstTrajectory[_index];
		float _t = Mathf.InverseLerp(_previous.m_position.z, _next.m_position.z, a_ZPos);
		return Vector3.Lerp(_previous.m_position, _next.m_position, _t);
	}

	/// <summary>Index of the first point at or beyond a_fZ, -1 when the ball never gets there.</summary>
	private int GetCrossingIndex(float a_fZ)
	{
		for (int i = 1; i < m_lstTrajectory.Count; i++)
		{
			if (m_lstTrajectory[i - 1].m_position.z < a_fZ && m_lstTrajectory[i].m_position.z >= a_fZ)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>A ball passing the striker's crease wider than the wide line is a wide.</summary>
	public void CheckIfWideBall()
	{
		Vector3 _atCrease = GetBallPositionAsPerBatingGrid(CBatsmanModuleHandler.STRIKER_CREASE.z);
		m_bIsWideBall = Mathf.Abs(_atCrease.x - CBatsmanModuleHandler.STRIKER_CREASE.x) > WIDE_LINE;
		if (m_bIsWideBall)
		{
			DebugUtils.Log("CBowlingModuleHandler :: CheckIfWideBall() wide, " + _atCrease.x + " across at the crease");
		}
	}
	#endregion

	#region Bowlers
	/// <summary>
	/// The fielding side of the innings, and its bowlers ordered by bowling (speed, accuracy and
	/// ability together); the best five share the overs.
	/// </summary>
	public void SortTeamByBowlingData(CMatchDataVO a_TeamData)
	{
		m_BowlingTeam = a_TeamData;
		m_lstBowlingTeam.Clear();
		m_lstBowlingOrder.Clear();
		m_iBowlerIndex = -1;
		m_iLastBowlerID = -1;
		if (a_TeamData == null || a_TeamData.m_TeamData == null)
		{
			DebugUtils.Warning("CBowlingModuleHandler :: SortTeamByBowlingData() no team data");
			return;
		}
		m_lstBowlingTeam.AddRange(a_TeamData.m_TeamData.Select(aPlayer => aPlayer.ModelPlayer).Where(aPlayer => aPlayer != null));
		m_lstBowlingOrder.AddRange(m_lstBowlingTeam
			.OrderByDescending(aPlayer => (float)aPlayer.PlayerBowling.Speed + (float)aPlayer.PlayerBowling.Accuracy + (float)aPlayer.PlayerBowling.Ability)
			.Take(BOWLERS_IN_ORDER));
	}

	/// <summary>
	/// Gives the ball to the next bowler: the one the player chose when the player's side fields,
	/// otherwise the next in the bowling order who did not bowl the last over.
	/// </summary>
	public void ChangeToNewBowler()
	{
		CIGModelPlayer _next = null;
		if (!CGameSettings.IsPlayerBatting && m_BowlingTeam != null)
		{
			int _chosenID = m_BowlingTeam.m_CurrentBowlerId;
			_next = m_lstBowlingTeam.FirstOrDefault(aPlayer => aPlayer.m_iID == _chosenID);
		}
		if (_next == null && m_lstBowlingOrder.Count > 0)
		{
			for (int i = 0; i < m_lstBowlingOrder.Count; i++)
			{
				m_iBowlerIndex = (m_iBowlerIndex + 1) % m_lstBowlingOrder.Count;
				if (m_lstBowlingOrder[m_iBowlerIndex].m_iID != m_iLastBowlerID || m_lstBowlingOrder.Count == 1)
				{
					break;
				}
			}
			_next = m_lstBowlingOrder[m_iBowlerIndex];
		}
		if (_next == null)
		{
			DebugUtils.Warning("CBowlingModuleHandler :: ChangeToNewBowler() no bowler");
			return;
		}
		m_iLastBowlerID = _next.m_iID;
		if (m_BowlingTeam != null)
		{
			m_BowlingTeam.m_CurrentBowlerId = _next.m_iID;
		}
		CGameModuleHandler.Instance.FieldingModuleHandler.GiveBallTo(_next);
		DebugUtils.Log("CBowlingModuleHandler :: ChangeToNewBowler() " + _next.m_strPlayerName + " (" + _next.PlayerBowlerType + ")");
	}
	#endregion

	#region Reset
	public void ResetForNextBall()
	{
		CGameFSM.Instance.isBowlerbowlling = false;
		m_bAIDeliveryPending = false;
		m_bIsWideBall = false;
		ChangeStateTo(CBowlingState.EStateEvents.BowlingIdleState);
	}

	public void CleanUp()
	{
		ResetForNextBall();
		m_dictTrajectory = new Dictionary<float, CBallPositionNTime>();
		m_lstTrajectory.Clear();
		m_TrajectoryEnumerator = null;
		m_BowlingTeam = null;
		m_lstBowlingTeam.Clear();
		m_lstBowlingOrder.Clear();
	}
	#endregion
}
