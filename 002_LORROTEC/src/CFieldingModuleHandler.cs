using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LORROTEC;

/// <summary>
/// Module of the fielding side: the fielders (with the bowler and the keeper), their placings, the
/// fielding AI that decides who goes for a struck ball and how, and the fielding states that carry
/// it out: the chase, the catch or the pick-up, and the throw.
/// </summary>
public class CFieldingModuleHandler : CBaseModuleHandler
{
	#region Constants
	private const int FIELDERS_IN_THE_DEEP_AND_RING = 9;
	/// <summary>A dropped catch costs this long before the fielder gathers the ball, in seconds.</summary>
	private const float FUMBLE_TIME = 0.5f;
	#endregion

	#region Fields & Properties
	private CGameplayFSM<CFieldingState.StateEvents, CFieldingState> m_FieldingFSM;
	private CFieldingAI m_FieldingAI;
	private readonly List<CFielder> m_lstFielders = new List<CFielder>();
	private readonly List<CFielder> m_ListOfFielder = new List<CFielder>();
	private List<CFielder> m_lstAIFielders = new List<CFielder>();

	private CFieldingAIData m_FieldingAIData;
	private CFielder m_ChasingFielder;
	private CFielder m_BackupFielder;
	private bool m_bBallGathered;
	private bool m_bBallThrown;
	private float m_fGatherTime;
	private bool m_bBoundaryScored;
	private Transform m_ThrowTarget;

	/// <summary>
	/// The fielders the fielding AI considers, in order: the bowler, the nine others, the keeper last
	/// (so that taking the keeper off leaves the others' indices as they are).
	/// </summary>
	public List<CFielder> ListOfFielder
	{
		get { return m_ListOfFielder; }
	}

	/// <summary>
	/// The outcome of the last fielding AI run. Before any run (as in the nets, which have no
	/// fielders) it says the ball is where it is now.
	/// </summary>
	public CFieldingAIData FieldingAIData
	{
		get
		{
			if (m_FieldingAIData != null)
			{
				return m_FieldingAIData;
			}
			GameObject _ball = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball;
			Vector3 _position = _ball != null ? _ball.transform.position : Vector3.zero;
			return new CFieldingAIData(_position, 0f, 0, false, new SortedList(), BOUNDARY_RUN_TYPE.NONE, false, false, 0f, false, false, false, true);
		}
	}

	/// <summary>Where the fielder who has the ball throws it.</summary>
	public Transform ThrowTargetTransform
	{
		get { return m_ThrowTarget; }
	}
	#endregion

	#region Unit Implimentation
	public override void Initialize()
	{
		base.Initialize();
		ModuleHandlerType = EModuleHandler.FieldingModule;
		m_FieldingFSM = new CGameplayFSM<CFieldingState.StateEvents, CFieldingState>("FieldingFSM");
		foreach (CFieldingState.StateEvents _event in System.Enum.GetValues(typeof(CFieldingState.StateEvents)))
		{
			m_FieldingFSM.AddTransition(new CFieldingState(this), _event);
		}
		m_FieldingAI = GetComponent<CFieldingAI>();
		if (m_FieldingAI == null)
		{
			m_FieldingAI = gameObject.AddComponent<CFieldingAI>();
		}
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		foreach (CFielder _fielder in m_lstFielders)
		{
			_fielder.GameUpdate(a_fDeltaTime);
		}
		m_FieldingFSM.GameUpdate(a_fDeltaTime);
	}

	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		foreach (CFielder _fielder in m_lstFielders)
		{
			_fielder.LateGameUpdate(a_fDeltaTime);
		}
		m_FieldingFSM.LateGameUpdate(a_fDeltaTime);
	}

	/// <summary>The nine fielders besides the bowler and the keeper. The nets have none.</summary>
	public override IEnumerator SetupAvatar()
	{
		if (m_lstFielders.Count == 0)
		{
			for (int i = 0; i < FIELDERS_IN_THE_DEEP_AND_RING; i++)
			{
				GameObject _avatar = new GameObject("Fielder" + (i + 1));
				_avatar.transform.parent = transform;
				m_lstFielders.Add(_avatar.AddComponent<CFielder>());
				m_lstFielders[m_lstFielders.Count - 1].DoStart();
			}
		}
		yield return null;
	}

	public override void DestroyAvatar()
	{
		foreach (CFielder _fielder in m_lstFielders)
		{
			if (_fielder != null)
			{
				Destroy(_fielder.gameObject);
			}
		}
		m_lstFielders.Clear();
		m_ListOfFielder.Clear();
		m_lstAIFielders.Clear();
	}

	/// <summary>Bowler first, the nine, keeper last.</summary>
	private void RebuildFielderList()
	{
		m_ListOfFielder.Clear();
		CBowler _bowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
		CWicketKeeper _keeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper;
		if (_bowler != null)
		{
			m_ListOfFielder.Add(_bowler);
		}
		m_ListOfFielder.AddRange(m_lstFielders);
		if (_keeper != null)
		{
			m_ListOfFielder.Add(_keeper);
		}
	}
	#endregion

	#region Team and placings
	/// <summary>
	/// Puts the fielding side's players on the avatars: the best catcher outside the bowling order
	/// keeps wicket, the first bowler has the ball, the rest field; all in the side's dress.
	/// </summary>
	public void ApplyFieldingTeam()
	{
		RebuildFielderList();
		CBowlingModuleHandler _bowling = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance;
		List<CIGModelPlayer> _players = new List<CIGModelPlayer>(_bowling.BowlingTeamPlayers);
		if (_players.Count == 0)
		{
			DebugUtils.Warning("CFieldingModuleHandler :: ApplyFieldingTeam() no fielding side");
			return;
		}
		CIGModelPlayer _keeperPlayer = _players.Where(aPlayer => !_bowling.BowlingOrder.Contains(aPlayer)).DefaultIfEmpty(_players[_players.Count - 1])
			.OrderByDescending(aPlayer => (float)aPlayer.PlayerFielding.Catching).First();
		_players.Remove(_keeperPlayer);
		CIGModelPlayer _firstBowler = _bowling.BowlingOrder.Count > 0 ? _bowling.BowlingOrder[0] : _players[0];
		_players.Remove(_firstBowler);

		string _dress = _bowling.BowlingTeam != null ? _bowling.BowlingTeam.m_strDressName : string.Empty;
		CWicketKeeper _keeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper;
		if (_keeper != null)
		{
			_keeper.SetPlayer(_keeperPlayer);
			_keeper.MakeFielderPlayer(_dress, _keeperPlayer.m_eBowlingTier, true);
		}
		if (_bowling.Bowler != null)
		{
			_bowling.Bowler.SetPlayer(_firstBowler);
			_bowling.Bowler.MakeFielderPlayer(_dress, _firstBowler.m_eBowlingTier, false);
		}
		for (int i = 0; i < m_lstFielders.Count; i++)
		{
			CIGModelPlayer _player = i < _players.Count ? _players[i] : null;
			m_lstFielders[i].SetPlayer(_player);
			if (_player != null)
			{
				m_lstFielders[i].MakeFielderPlayer(_dress, _player.m_eBowlingTier, false);
			}
		}
	}

	/// <summary>The new bowler takes the ball: he and the last bowler swap places in the field.</summary>
	public void GiveBallTo(CIGModelPlayer a_Bowler)
	{
		CBowler _bowlerAvatar = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
		if (_bowlerAvatar == null || _bowlerAvatar.IGPlayer == a_Bowler)
		{
			return;
		}
		CFielder _holder = m_lstFielders.FirstOrDefault(aFielder => aFielder.IGPlayer == a_Bowler);
		CIGModelPlayer _lastBowler = _bowlerAvatar.IGPlayer;
		_bowlerAvatar.SetPlayer(a_Bowler);
		if (_holder != null)
		{
			_holder.SetPlayer(_lastBowler);
		}
	}

	/// <summary>
	/// The nine take their placings: the power play field in the power play overs, the normal field
	/// after; mirrored for a left-handed striker.
	/// </summary>
	public void ChangeFieldingPositions()
	{
		Vector3[] _positions = CMatchScoreManager.GetMatchScoreManagerInstance().IsPowerPlay ? CFieldingSetting.m_PowerPlayFieldPositions : CFieldingSetting.m_NormalFieldPositions;
		CBatsman _striker = CGameModuleHandler.Instance.BatsmanModuleHandler.Striker;
		float _mirror = _striker != null && _striker.IsLeftHanded ? -1f : 1f;
		for (int i = 0; i < m_lstFielders.Count && i < _positions.Length; i++)
		{
			Vector3 _position = _positions[i];
			m_lstFielders[i].FieldingPosition = new Vector3(_position.x * _mirror, _position.y, _position.z);
		}
	}

	public void RemoveWicketKeeperFromFielderList()
	{
		CWicketKeeper _keeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper;
		m_ListOfFielder.Remove(_keeper);
	}
	#endregion

	#region Fielding AI
	/// <summary>
	/// Runs the fielding AI on a struck ball (or on one the keeper missed), which picks the fielder
	/// and the fielding state. It needs fielders: the nets have none.
	/// </summary>
	public void StartFieldingAI(CProjectileDataWithDirectionElevation a_shot, bool a_bWicketKeeperMissed)
	{
		if (m_ListOfFielder.Count == 0 || m_lstFielders.Count == 0)
		{
			DebugUtils.Log("CFieldingModuleHandler :: StartFieldingAI() no fielders on the ground");
			return;
		}
		m_lstAIFielders = new List<CFielder>(m_ListOfFielder);
		if (!a_bWicketKeeperMissed)
		{
			CFieldingSetting.m_AICalculationTime = Time.timeSinceLevelLoad;
		}
		m_FieldingAI.StartAICalculations(a_shot, 0f, a_bWicketKeeperMissed);
	}

	public void ChangeStateTo(CFieldingState.StateEvents a_StateEvent)
	{
		m_FieldingFSM.TransitionTo(a_StateEvent);
	}

	/// <summary>The fielding AI's choice: the state, and what it found (fielder, point, time).</summary>
	public void ChangeStateTo(CFieldingState.StateEvents a_StateEvent, CFieldingAIData a_FieldingAIData)
	{
		m_FieldingAIData = a_FieldingAIData;
		CGameModuleHandler.Instance.BatsmanModuleHandler.DecideAIRuns(a_FieldingAIData);
		ChangeStateTo(a_StateEvent);
	}

	public void SendFieldersToIdleStateAfterMissBall()
	{
		ChangeStateTo(CFieldingState.StateEvents.FielderIdleState);
	}

	private CFielder GetAIFielder(int a_iFielderID)
	{
		return a_iFielderID >= 0 && a_iFielderID < m_lstAIFielders.Count ? m_lstAIFielders[a_iFielderID] : null;
	}
	#endregion

	#region Fielding states
	/// <summary>
	/// The chosen fielder runs to meet the ball where and when the AI found he can (a straight catch
	/// he waits for where he is); the next nearest backs him up.
	/// </summary>
	public void BeginFielding(CFieldingState a_State)
	{
		m_bBallGathered = false;
		m_bBallThrown = false;
		m_ChasingFielder = GetAIFielder(m_FieldingAIData.FielderID);
		m_BackupFielder = m_FieldingAIData.NearestFieldersList.Count > 0 ? GetAIFielder((int)m_FieldingAIData.NearestFieldersList.GetByIndex(0)) : null;
		if (m_ChasingFielder == null)
		{
			return;
		}
		m_ChasingFielder.LookAtBall = false;
		DebugUtils.Log("CFieldingModuleHandler :: BeginFielding() " + m_ChasingFielder.name + " goes after the ball");
		if (a_State.m_stateEvent == CFieldingState.StateEvents.FielderCatchingState)
		{
			m_ChasingFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_catch);
		}
		else
		{
			float _distance = Vector3.Distance(m_ChasingFielder.transform.position, m_FieldingAIData.CollisionPoint);
			float _speed = m_FieldingAIData.CollisionTime > 0f ? Mathf.Max(m_ChasingFielder.m_RunningSpeed, _distance / m_FieldingAIData.CollisionTime) : m_ChasingFielder.m_RunningSpeed;
			m_ChasingFielder.RunTo(m_FieldingAIData.CollisionPoint, _speed);
			m_ChasingFielder.PlayAnimation(a_State.m_stateEvent == CFieldingState.StateEvents.FielderSkidRunState ? CAnimationEnums.FielderAnimation.fielder_skid
				: a_State.m_stateEvent == CFieldingState.StateEvents.FielderJumpCatchState ? CAnimationEnums.FielderAnimation.fielder_jump_catch
				: a_State.m_stateEvent == CFieldingState.StateEvents.FielderRunCatchState ? CAnimationEnums.FielderAnimation.fielder_run_catch
				: CAnimationEnums.FielderAnimation.fielder_run);
		}
		if (m_BackupFielder != null && m_BackupFielder != m_ChasingFielder)
		{
			m_BackupFielder.RunTo(m_FieldingAIData.CollisionPoint, 0f);
			m_BackupFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run);
		}
	}

	/// <summary>
	/// At the moment the fielder meets the ball: a catch is held (or dropped, by the catching
	/// roll), otherwise he gathers the ball; after the pick-up he throws it in.
	/// </summary>
	public void UpdateFielding(CFieldingState a_State, float a_fTimeInState)
	{
		if (m_ChasingFielder == null || m_bBallThrown)
		{
			return;
		}
		if (!m_bBallGathered)
		{
			if (a_fTimeInState < m_FieldingAIData.CollisionTime)
			{
				return;
			}
			m_bBallGathered = true;
			m_fGatherTime = a_fTimeInState;
			m_ChasingFielder.StopRunning();
			if (a_State.IsCatchingState && CGameSettings.m_bBallHit)
			{
				if (m_FieldingAIData.IsGonnaCatchAfterProbability)
				{
					OnBallCaught();
					return;
				}
				// Dropped: it takes a moment to gather the ball from the ground.
				m_fGatherTime += FUMBLE_TIME;
				DebugUtils.Log("CFieldingModuleHandler :: UpdateFielding() catch dropped by " + m_ChasingFielder.name);
			}
			GatherBall();
			return;
		}
		if (a_fTimeInState >= m_fGatherTime + CFieldingSetting.m_UniformPickAnimationTime)
		{
			m_bBallThrown = true;
			ThrowBall();
		}
	}

	private void GatherBall()
	{
		CBallModuleHandler _ballModule = CObjectBehaviourSingleton<CBallModuleHandler>.Instance;
		CWicketKeeper _keeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper;
		if (m_ChasingFielder == _keeper)
		{
			// The keeper gathers a ball he missed: it is in his gloves, nothing to throw.
			CGameFSM.Instance.OnWicketKeeperCollectMissedBallState();
			_ballModule.GiveToWicketKeeper(_keeper.HandTransform != null ? _keeper.HandTransform : _keeper.transform);
			m_bBallThrown = true;
			return;
		}
		_ballModule.HoldBy(m_ChasingFielder.transform, CBallState.StateEvents.FielderInHandState);
		m_ChasingFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_pick_and_throw);
	}

	private void ThrowBall()
	{
		CGameFSM.Instance.setThrowPosition(m_ChasingFielder);
		Transform _target = CGameFSM.Instance.getThrowTargetTransform();
		DebugUtils.Log("CFieldingModuleHandler :: ThrowBall() " + m_ChasingFielder.name + " throws it in");
		CBallModuleHandler _ballModule = CObjectBehaviourSingleton<CBallModuleHandler>.Instance;
		_ballModule.ThrowTo(_target);
		CStumps _nonStrikerStumps = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps;
		if (_nonStrikerStumps != null && _target == _nonStrikerStumps.transform)
		{
			Invoke("StumpNonStrikerEnd", _ballModule.ThrowDuration);
		}
		m_ChasingFielder.LookAtBall = true;
	}

	/// <summary>Caught: the striker is out, the fielding side celebrates and the delivery is over.</summary>
	private void OnBallCaught()
	{
		m_bBallThrown = true;
		m_ChasingFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_catch);
		CObjectBehaviourSingleton<CBallModuleHandler>.Instance.HoldBy(m_ChasingFielder.transform, CBallState.StateEvents.FielderInHandState);
		CGameModuleHandler.Instance.BatsmanModuleHandler.OnStrikerCaught();
		foreach (CFielder _fielder in m_lstFielders)
		{
			if (_fielder != m_ChasingFielder)
			{
				_fielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_celebration);
			}
		}
		CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperCelebrationState);
		CGameModuleHandler.Instance.TriggerTimingPopup();
		CGameModuleHandler.Instance.SetGameReadyForReset(false);
		DebugUtils.Log("CFieldingModuleHandler :: caught by " + m_ChasingFielder.name);
	}

	/// <summary>
	/// Throws go to the keeper, unless a batsman is running to the non-striker's end and the fielder
	/// is nearer those stumps: then he goes for the direct hit there.
	/// </summary>
	public void SetThrowPosition(CFielder a_Fielder)
	{
		CWicketKeeper _keeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper;
		Transform _keeperHands = _keeper.HandTransform != null ? _keeper.HandTransform : _keeper.transform;
		m_ThrowTarget = _keeperHands;
		CStumps _nonStrikerStumps = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps;
		CBatsman _runner = CGameModuleHandler.Instance.BatsmanModuleHandler.GetBatsmanShortOfCrease(false);
		if (_runner != null && _nonStrikerStumps != null)
		{
			float _toStumps = Vector3.Distance(a_Fielder.transform.position, _nonStrikerStumps.transform.position);
			float _toKeeper = Vector3.Distance(a_Fielder.transform.position, _keeperHands.position);
			if (_toStumps < _toKeeper)
			{
				m_ThrowTarget = _nonStrikerStumps.transform;
			}
		}
	}

	/// <summary>The throw hits the stumps at the non-striker's end.</summary>
	private void StumpNonStrikerEnd()
	{
		CGameFSM.Instance.OnDirectHitState(false);
	}

	public void CancelNonStrikerStumpingInvokes()
	{
		CancelInvoke("StumpNonStrikerEnd");
	}

	/// <summary>The nearest outfielder chases the ball to where it crosses the rope.</summary>
	public void BeginBoundaryChase()
	{
		m_bBoundaryScored = false;
		if (m_FieldingAIData.NearestFieldersList.Count == 0)
		{
			return;
		}
		m_ChasingFielder = GetAIFielder((int)m_FieldingAIData.NearestFieldersList.GetByIndex(0));
		if (m_ChasingFielder != null)
		{
			m_ChasingFielder.LookAtBall = false;
			m_ChasingFielder.RunTo(m_FieldingAIData.CollisionPoint, 0f);
			m_ChasingFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run);
		}
	}

	/// <summary>When the ball reaches the rope, four (it bounced) or six (it did not).</summary>
	public void UpdateBoundaryChase(float a_fTimeInState)
	{
		if (m_bBoundaryScored || a_fTimeInState < m_FieldingAIData.CollisionTime)
		{
			return;
		}
		m_bBoundaryScored = true;
		if (m_ChasingFielder != null)
		{
			m_ChasingFielder.StopRunning();
		}
		CGameModuleHandler.Instance.BatsmanModuleHandler.BoundaryRuns = m_FieldingAIData.IsSix ? 6 : 4;
		DebugUtils.Log("CFieldingModuleHandler :: boundary, " + (m_FieldingAIData.IsSix ? "six" : "four"));
		CGameModuleHandler.Instance.TriggerTimingPopup();
		CGameModuleHandler.Instance.SetGameReadyForReset(false);
	}
	#endregion

	#region Animations
	/// <summary>Every fielder plays a_Anim; a_bStop also halts any who are running.</summary>
	public void PlayAllFielders(CAnimationEnums.FielderAnimation a_Anim, bool a_bStop)
	{
		foreach (CFielder _fielder in m_lstFielders)
		{
			if (a_bStop)
			{
				_fielder.StopRunning();
			}
			_fielder.LookAtBall = true;
			_fielder.PlayAnimation(a_Anim);
		}
	}

	/// <summary>The fielders at a_FielderIDs in the fielder list play a_Anim at a_fSpeed.</summary>
	public void PlayFielderAnimation(CAnimationEnums.FielderAnimation a_Anim, List<int> a_FielderIDs, float a_fSpeed)
	{
		foreach (int _id in a_FielderIDs)
		{
			if (_id >= 0 && _id < m_ListOfFielder.Count)
			{
				m_ListOfFielder[_id].PlayAnimation(a_Anim, a_fSpeed);
			}
		}
	}

	public void PlayFielderAnimationInAnimator(int a_iHash, List<int> a_FielderIDs)
	{
		foreach (int _id in a_FielderIDs)
		{
			if (_id >= 0 && _id < m_ListOfFielder.Count)
			{
				m_ListOfFielder[_id].PlayAnimationInAnimator(a_iHash);
			}
		}
	}

	public void StopFieldersLookAtBall()
	{
		foreach (CFielder _fielder in m_ListOfFielder)
		{
			_fielder.LookAtBall = false;
		}
	}
	#endregion

	#region Reset
	/// <summary>Everyone back to his placing, the keeper back in the list, for the next ball.</summary>
	public void ResetForNextBall()
	{
		CancelNonStrikerStumpingInvokes();
		m_FieldingAIData = null;
		m_ChasingFielder = null;
		m_BackupFielder = null;
		m_ThrowTarget = null;
		CFieldingSetting.m_IsFieldingAiCalculationDone = false;
		RebuildFielderList();
		foreach (CFielder _fielder in m_lstFielders)
		{
			_fielder.ReturnToFieldingPosition();
		}
		ChangeStateTo(CFieldingState.StateEvents.FielderIdleState);
	}

	public void CleanUp()
	{
		CancelNonStrikerStumpingInvokes();
		m_FieldingAIData = null;
		ChangeStateTo(CFieldingState.StateEvents.FielderIdleState);
	}
	#endregion
}
