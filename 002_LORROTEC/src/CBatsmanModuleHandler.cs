using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LORROTEC;

/// <summary>
/// Module of the batting side in the middle: the two batsmen and their state machines, the batting
/// order, the shots (the player's taps and the computer's choices, timed against the ball) and the
/// runs between the wickets.
/// </summary>
public class CBatsmanModuleHandler : CBaseModuleHandler
{
	#region Constants
	public static readonly Vector3 STRIKER_CREASE = new Vector3(0f, 0f, 8.84f);
	public static readonly Vector3 NON_STRIKER_CREASE = new Vector3(0.8f, 0f, -8.84f);
	public static readonly Vector3 PAVILION = new Vector3(35f, 0f, 45f);

	private const float ENTRY_TIME = 4f;
	private const float EXIT_TIME = 3f;
	private const float BACKING_UP_DISTANCE = 1f;
	private const float RETURN_TO_CREASE_TIME = 0.6f;
	private const float MIN_RUNNING_SPEED = 5f;
	private const float MAX_RUNNING_SPEED = 8f;
	/// <summary>A batsman further than this from his crease is out of his ground.</summary>
	private const float CREASE_TOLERANCE = 0.5f;
	private const float MIN_SHOT_SPEED = 15f;
	private const float MAX_SHOT_SPEED = 40f;
	private const float GROUND_SHOT_ELEVATION = 3f;
	private const float MIN_LOFT_ELEVATION = 12f;
	private const float MAX_LOFT_ELEVATION = 40f;
	private const float MIN_TIMING_WINDOW = 0.15f;
	private const float ABILITY_TIMING_WINDOW = 0.15f;
	/// <summary>How far across from where he stands a batsman can reach the ball with the bat.</summary>
	private const float BAT_REACH = 1.3f;
	/// <summary>Degrees a mistimed shot turns from the asked direction, per second early or late.</summary>
	private const float MISTIMING_TURN = 120f;
	/// <summary>The time the computer wants in hand when it completes a run before the ball is back.</summary>
	private const float AI_SAFETY_MARGIN = 0.4f;
	/// <summary>A non-striker ready to run goes back to his crease if no run starts within this time.</summary>
	public const float READY_TO_RUN_TIME = 0.5f;
	private const int AI_MAX_RUNS = 3;
	#endregion

	#region Fields & Properties
	public CGameplayFSM<CStrikerState.StateEvents, CStrikerState> m_StrikerFSM;
	public CGameplayFSM<CNonStrikerState.StateEvents, CNonStrikerState> m_NonStrikerFSM;

	/// <summary>Runs completed between the wickets in this delivery.</summary>
	public int m_ProvisionalRuns;

	private CBatsman m_Striker;
	private CBatsman m_NonStriker;

	private CMatchDataVO m_BattingTeam;
	private readonly List<CIGModelPlayer> m_lstBattingOrder = new List<CIGModelPlayer>();
	private readonly HashSet<int> m_setBattedIds = new HashSet<int>();

	private float m_fRunningTime;
	private bool m_bStrikerLegDone;
	private bool m_bNonStrikerLegDone;
	private int m_iBoundaryRuns;
	private int m_iAIRunsPlanned;
	private bool m_bRunOut;
	private bool m_bNewBatsmanIsStriker = true;
	private bool m_bOutBatsmanIsStriker = true;

	private int m_iLoadedAttributesPlayerID = -1;
	private float m_fLoadedPower = -1f;
	private float m_fLoadedElevation = -1f;
	private float m_fBasePower;
	private float m_fBaseElevation;

	public CBatsman Striker
	{
		get { return m_Striker; }
	}

	public CBatsman NonStriker
	{
		get { return m_NonStriker; }
	}

	public CStrikerState.StateEvents StrikerStateEvent
	{
		get { return m_StrikerFSM.CurrentState != null ? m_StrikerFSM.CurrentState.m_stateEvent : CStrikerState.StateEvents.None; }
	}

	public CNonStrikerState.StateEvents NonStrikerStateEvent
	{
		get { return m_NonStrikerFSM.CurrentState != null ? m_NonStrikerFSM.CurrentState.m_stateEvent : CNonStrikerState.StateEvents.None; }
	}

	public int BattingTeamSize
	{
		get { return m_lstBattingOrder.Count; }
	}

	public bool IsAnyBatsmanOut
	{
		get { return (m_Striker != null && m_Striker.m_IsBatsmanOut) || (m_NonStriker != null && m_NonStriker.m_IsBatsmanOut); }
	}

	/// <summary>Whether the wicket of this delivery was a run out (no wicket of the bowler's).</summary>
	public bool IsRunOut
	{
		get { return m_bRunOut; }
	}

	/// <summary>4 or 6 when the ball reached the boundary in this delivery, else 0.</summary>
	public int BoundaryRuns
	{
		get { return m_iBoundaryRuns; }
		set { m_iBoundaryRuns = value; }
	}

	/// <summary>What the batsmen score off this delivery: a boundary replaces the runs they ran.</summary>
	public int DeliveryRuns
	{
		get { return m_iBoundaryRuns > 0 ? m_iBoundaryRuns : m_ProvisionalRuns; }
	}
	#endregion

	#region Unit Implimentation
	public override void Initialize()
	{
		base.Initialize();
		ModuleHandlerType = EModuleHandler.BatsmanModule;

		m_StrikerFSM = new CGameplayFSM<CStrikerState.StateEvents, CStrikerState>("StrikerFSM");
		foreach (CStrikerState.StateEvents _event in System.Enum.GetValues(typeof(CStrikerState.StateEvents)))
		{
			m_StrikerFSM.AddTransition(new CStrikerState(this), _event);
		}
		m_NonStrikerFSM = new CGameplayFSM<CNonStrikerState.StateEvents, CNonStrikerState>("NonStrikerFSM");
		foreach (CNonStrikerState.StateEvents _event in System.Enum.GetValues(typeof(CNonStrikerState.StateEvents)))
		{
			m_NonStrikerFSM.AddTransition(new CNonStrikerState(this), _event);
		}
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		if (m_Striker == null || m_NonStriker == null)
		{
			return;
		}
		m_StrikerFSM.GameUpdate(a_fDeltaTime);
		m_NonStrikerFSM.GameUpdate(a_fDeltaTime);
	}

	/// <summary>Builds the two batsmen, each with a bat and a body collider.</summary>
	public override IEnumerator SetupAvatar()
	{
		if (m_Striker == null)
		{
			m_Striker = CreateBatsman("Striker", true);
			m_NonStriker = CreateBatsman("NonStriker", false);
		}
		yield return null;
	}

	/// <summary>In the nets one batsman (the first of the players, with the hand and tier chosen in the nets settings) faces every ball.</summary>
	public override IEnumerator SetupAvatarForNets()
	{
		IEnumerator _setup = SetupAvatar();
		_setup.MoveNext();
		m_BattingTeam = null;
		m_lstBattingOrder.Clear();
		m_setBattedIds.Clear();
		CGameFSM _gameFSM = CGameFSM.Instance;
		m_lstBattingOrder.Add(_gameFSM.PlayerData.GetFirstBatsman().ForNets(_gameFSM.m_NetsBatsmanHanded, _gameFSM.m_NetsBatsmanTier));
		DebugUtils.Log("CBatsmanModuleHandler :: SetupAvatarForNets() " + m_lstBattingOrder[0].m_strPlayerName + " bats " + _gameFSM.m_NetsBatsmanHanded + "-handed");
		yield return null;
	}

	public override void DestroyAvatar()
	{
		if (m_Striker != null)
		{
			Destroy(m_Striker.gameObject);
		}
		if (m_NonStriker != null)
		{
			Destroy(m_NonStriker.gameObject);
		}
		m_Striker = null;
		m_NonStriker = null;
	}

	private CBatsman CreateBatsman(string a_strName, bool a_bAtStrikerEnd)
	{
		GameObject _avatar = new GameObject(a_strName);
		_avatar.transform.parent = transform;
		CBatsman _batsman = _avatar.AddComponent<CBatsman>();
		_avatar.AddComponent<Animator>();
		GameObject _bat = new GameObject("Bat");
		_bat.transform.parent = _avatar.transform;
		_bat.AddComponent<BoxCollider>();
		_avatar.AddComponent<CapsuleCollider>();
		_batsman.IsAtStrikerEnd = a_bAtStrikerEnd;
		PlaceAtCrease(_batsman);
		return _batsman;
	}
	#endregion

	#region Team and batting order
	/// <summary>
	/// The batting side of the innings, ordered by batting: the strongest batsmen (power and
	/// ability) go in first.
	/// </summary>
	public void SortTeamByBattingData(CMatchDataVO a_TeamData)
	{
		m_BattingTeam = a_TeamData;
		m_lstBattingOrder.Clear();
		m_setBattedIds.Clear();
		if (a_TeamData == null || a_TeamData.m_TeamData == null)
		{
			DebugUtils.Warning("CBatsmanModuleHandler :: SortTeamByBattingData() no team data");
			return;
		}
		IEnumerable<CIGModelPlayer> _players = a_TeamData.m_TeamData.Select(aPlayer => aPlayer.ModelPlayer).Where(aPlayer => aPlayer != null);
		m_lstBattingOrder.AddRange(_players.OrderByDescending(aPlayer => (float)aPlayer.PlayerBatting.Power + (float)aPlayer.PlayerBatting.Ability));
	}

	/// <summary>The first two in the order open the innings, both fresh at their ends.</summary>
	public void AssignOpeners()
	{
		m_setBattedIds.Clear();
		m_Striker.IGPlayer = null;
		m_NonStriker.IGPlayer = null;
		m_Striker.m_IsBatsmanOut = false;
		m_NonStriker.m_IsBatsmanOut = false;
		m_Striker.IsAtStrikerEnd = true;
		m_NonStriker.IsAtStrikerEnd = false;
		AssignStrikerAndNonStriker(0, 1, false);
		SetDefaultResourceForBatsman();
	}

	/// <summary>
	/// Fills the places of out (or absent) batsmen from the batting order: with a_bAutoAssign the
	/// next batsmen who have not batted, otherwise the order positions a_FirstIndex and then
	/// a_SecondIndex. The out flag stays on the refilled place, so the entry card can tell who
	/// came in.
	/// </summary>
	public void AssignStrikerAndNonStriker(int a_FirstIndex, int a_SecondIndex, bool a_bAutoAssign)
	{
		Queue<int> _picks = new Queue<int>();
		if (!a_bAutoAssign)
		{
			_picks.Enqueue(a_FirstIndex);
			_picks.Enqueue(a_SecondIndex);
		}
		foreach (CBatsman _batsman in new CBatsman[] { m_Striker, m_NonStriker })
		{
			if (_batsman.IGPlayer != null && !_batsman.m_IsBatsmanOut)
			{
				continue;
			}
			CIGModelPlayer _player = null;
			while (_player == null && _picks.Count > 0)
			{
				int _index = _picks.Dequeue();
				if (_index >= 0 && _index < m_lstBattingOrder.Count && !m_setBattedIds.Contains(m_lstBattingOrder[_index].m_iID))
				{
					_player = m_lstBattingOrder[_index];
				}
			}
			if (_player == null)
			{
				_player = m_lstBattingOrder.FirstOrDefault(aPlayer => !m_setBattedIds.Contains(aPlayer.m_iID));
			}
			if (_player == null)
			{
				DebugUtils.Log("CBatsmanModuleHandler :: AssignStrikerAndNonStriker() no batsman left to come in");
				continue;
			}
			m_setBattedIds.Add(_player.m_iID);
			_batsman.IGPlayer = _player;
		}
		m_iLoadedAttributesPlayerID = -1;
	}

	/// <summary>Both batsmen in the batting side's dress and their own tier.</summary>
	public void SetDefaultResourceForBatsman()
	{
		CAvatarController _controller = CAvatarController.GetAvatarController();
		string _dress = m_BattingTeam != null ? m_BattingTeam.m_strDressName : string.Empty;
		foreach (CBatsman _batsman in new CBatsman[] { m_Striker, m_NonStriker })
		{
			if (_batsman != null && _batsman.IGPlayer != null)
			{
				_controller.DressAvatar(_batsman.gameObject, _batsman.IGPlayer, _dress, _batsman.IGPlayer.BattingTier, false);
			}
		}
	}
	#endregion

	#region Entry and exit
	/// <summary>The openers walk in together.</summary>
	public void OnBatsmanGameEntry()
	{
		m_bNewBatsmanIsStriker = true;
		m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Entry);
		m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Entry);
	}

	/// <summary>Notes which place the new batsman takes: the one whose batsman was out.</summary>
	public void OnBatsmanEntry()
	{
		m_bNewBatsmanIsStriker = m_Striker.m_IsBatsmanOut || !m_NonStriker.m_IsBatsmanOut;
		DebugUtils.Log("CBatsmanModuleHandler :: OnBatsmanEntry() new batsman at the " + (m_bNewBatsmanIsStriker ? "striker's" : "non-striker's") + " end");
	}

	public void ChangeStateForBatsmanEntry()
	{
		if (m_bNewBatsmanIsStriker)
		{
			m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Entry);
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Idle);
		}
		else
		{
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Entry);
			m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Idle);
		}
	}

	/// <summary>The new non-striker starts his walk from the pavilion.</summary>
	public void OnNonStrikerEntry()
	{
		BeginWalkIn(m_NonStriker);
	}

	public void OnBatsmanExit()
	{
		m_bOutBatsmanIsStriker = m_Striker.m_IsBatsmanOut;
	}

	public void ChangeStateForBatsmanExit()
	{
		if (m_bOutBatsmanIsStriker)
		{
			m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Exit);
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Idle);
		}
		else
		{
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Exit);
			m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Idle);
		}
	}

	/// <summary>
	/// A batsman reached his crease after walking in. Once both stand there the new batsman's
	/// entry is over and play resumes.
	/// </summary>
	public void OnBatsmanReadyEvent()
	{
		if (!m_Striker.IsRunning)
		{
			m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Idle);
		}
		if (!m_NonStriker.IsRunning)
		{
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Idle);
		}
		CInGameState _inGameState = CInGameFSM.InGameFSM.GetCurrentState();
		if (!m_Striker.IsRunning && !m_NonStriker.IsRunning && _inGameState != null && _inGameState.m_stateEvent == CInGameState.StateEvents.BatsmanEntry)
		{
			CGameModuleHandler.Instance.CheckBattingOrBowling();
		}
	}

	/// <summary>
	/// The out batsman has left the field: the player picks the next batsman, or the computer sends
	/// in the next in its order. Nothing happens if the exit was already skipped.
	/// </summary>
	public void OnBatsmanExitCompleted()
	{
		CInGameState _inGameState = CInGameFSM.InGameFSM.GetCurrentState();
		if (_inGameState == null || _inGameState.m_stateEvent != CInGameState.StateEvents.BatsmanExit)
		{
			return;
		}
		if (CGameSettings.IsPlayerBatting)
		{
			CGameModuleHandler.Instance.InGameChangeStateTo(CInGameState.StateEvents.BattingSelectionState);
		}
		else
		{
			AssignStrikerAndNonStriker(0, 0, true);
			CGameModuleHandler.Instance.InGameChangeStateTo(CInGameState.StateEvents.BatsmanEntry);
		}
	}

	public void BeginWalkIn(CBatsman a_Batsman)
	{
		a_Batsman.transform.position = PAVILION;
		a_Batsman.StartRun(GetCreasePosition(a_Batsman.IsAtStrikerEnd), ENTRY_TIME);
		a_Batsman.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_walk_in);
	}

	public void BeginWalkOut(CBatsman a_Batsman)
	{
		a_Batsman.StartRun(PAVILION, EXIT_TIME);
		a_Batsman.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_walk_out);
	}
	#endregion

	#region Batsman states
	public Vector3 GetCreasePosition(bool a_bStrikerEnd)
	{
		return a_bStrikerEnd ? STRIKER_CREASE : NON_STRIKER_CREASE;
	}

	public void PlaceAtCrease(CBatsman a_Batsman)
	{
		a_Batsman.StopRun();
		a_Batsman.transform.position = GetCreasePosition(a_Batsman.IsAtStrikerEnd);
		// Both face down the pitch towards the other end.
		a_Batsman.transform.rotation = Quaternion.LookRotation(a_Batsman.IsAtStrikerEnd ? Vector3.back : Vector3.forward);
	}

	/// <summary>Both batsmen take their places for the next ball.</summary>
	public void ReadyForDelivery()
	{
		// The wicket of the last ball has been dealt with (the new batsman is in).
		m_Striker.m_IsBatsmanOut = false;
		m_NonStriker.m_IsBatsmanOut = false;
		LoadBattingAttributesIfTweaked();
		m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Idle);
		m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Idle);
	}

	public void OnStrikerNoneStateInitialization()
	{
		// After the avatars are gone (end of the match) there is nobody to reset.
		if (m_Striker == null)
		{
			return;
		}
		m_Striker.StopRun();
		m_Striker.m_currentShotData.Reset();
		m_Striker.EnableAllColliders();
		m_Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_idle);
	}

	public void OnNonStrikerNoneStateInitialization()
	{
		if (m_NonStriker == null)
		{
			return;
		}
		m_NonStriker.StopRun();
		m_NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_idle);
	}

	public void OnNonStrikerIdleStateInitialization()
	{
		PlaceAtCrease(m_NonStriker);
		m_NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.non_striker_idle);
	}

	/// <summary>As the bowler runs in, the non-striker backs up a step out of his crease.</summary>
	public void OnNonStrikerRunAlertStateInitialization()
	{
		Vector3 _towardsOtherEnd = m_NonStriker.IsAtStrikerEnd ? Vector3.back : Vector3.forward;
		m_NonStriker.transform.position = GetCreasePosition(m_NonStriker.IsAtStrikerEnd) + _towardsOtherEnd * BACKING_UP_DISTANCE;
		m_NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.non_striker_alert);
	}

	public void OnNonStrikerRunReadyToRunStateInitialization()
	{
		m_NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.non_striker_ready_to_run);
	}

	public void OnNonStrikerRunReturnToCreaseStateInitialization()
	{
		m_NonStriker.StartRun(GetCreasePosition(m_NonStriker.IsAtStrikerEnd), RETURN_TO_CREASE_TIME);
		m_NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_run_back);
	}
	#endregion

	#region Running between the wickets
	/// <summary>
	/// Time for one run: the pitch length at the speed of the slower of the two batsmen (5 to 8 m/s
	/// by their running attribute).
	/// </summary>
	public void CalculateRunningBetweenWicketsTime()
	{
		float _distance = Vector3.Distance(STRIKER_CREASE, NON_STRIKER_CREASE);
		float _speed = Mathf.Min(GetRunningSpeed(m_Striker), GetRunningSpeed(m_NonStriker));
		m_fRunningTime = _distance / _speed;
	}

	private float GetRunningSpeed(CBatsman a_Batsman)
	{
		if (a_Batsman == null || a_Batsman.IGPlayer == null)
		{
			return MIN_RUNNING_SPEED;
		}
		float _attribute = Mathf.Clamp01((float)a_Batsman.IGPlayer.PlayerFielding.RunningSpeed / 100f);
		return Mathf.Lerp(MIN_RUNNING_SPEED, MAX_RUNNING_SPEED, _attribute);
	}

	/// <summary>Both batsmen set off for a run.</summary>
	public void StartRunning()
	{
		CGameSettings.m_bBatsmanRunningStarted = true;
		m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Run);
		m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Run);
	}

	public void StartBatsmanRun(bool a_bIsStriker)
	{
		if (m_fRunningTime <= 0f)
		{
			CalculateRunningBetweenWicketsTime();
		}
		CBatsman _batsman = a_bIsStriker ? m_Striker : m_NonStriker;
		if (a_bIsStriker)
		{
			CGameSettings.m_bStrikerARunCompleted = false;
		}
		else
		{
			CGameSettings.m_bNonStrikerARunCompleted = false;
		}
		CGameSettings.m_bBatsmanCrossOverDone = false;
		_batsman.StartRun(GetCreasePosition(!_batsman.IsAtStrikerEnd), m_fRunningTime);
	}

	public void UpdateBatsmanRun(bool a_bIsStriker, float a_fDeltaTime)
	{
		CBatsman _batsman = a_bIsStriker ? m_Striker : m_NonStriker;
		bool _bArrived = _batsman.UpdateRun(a_fDeltaTime);
		if (_batsman.RunProgress >= 0.5f)
		{
			CGameSettings.m_bBatsmanCrossOverDone = true;
		}
		if (_bArrived)
		{
			CGameFSM.Instance.CheckForConsecutiveOrCompleteRun(a_bIsStriker);
		}
	}

	/// <summary>
	/// A batsman made his ground at the other end. When both have, the run counts. He runs on at
	/// once if another run was asked for (by the player, or planned by the computer), otherwise he
	/// stops there.
	/// </summary>
	public void CheckForConsecutiveOrCompleteRun(bool a_bIsStriker)
	{
		CBatsman _batsman = a_bIsStriker ? m_Striker : m_NonStriker;
		_batsman.IsAtStrikerEnd = !_batsman.IsAtStrikerEnd;

		bool _bConsecutive;
		if (a_bIsStriker)
		{
			m_bStrikerLegDone = true;
			CGameSettings.m_bStrikerARunCompleted = true;
			_bConsecutive = CGameSettings.m_bStrikerConsecutiveRun;
			CGameSettings.m_bStrikerConsecutiveRun = false;
		}
		else
		{
			m_bNonStrikerLegDone = true;
			CGameSettings.m_bNonStrikerARunCompleted = true;
			_bConsecutive = CGameSettings.m_bNonStrikerConsecutiveRun;
			CGameSettings.m_bNonStrikerConsecutiveRun = false;
		}
		if (!CGameSettings.IsPlayerBatting && m_ProvisionalRuns + 1 < m_iAIRunsPlanned)
		{
			_bConsecutive = true;
		}

		if (m_bStrikerLegDone && m_bNonStrikerLegDone)
		{
			m_ProvisionalRuns++;
			m_bStrikerLegDone = false;
			m_bNonStrikerLegDone = false;
			CGameSettings.m_bBatsmanCrossOverDone = false;
			DebugUtils.Log("CBatsmanModuleHandler :: run completed, " + m_ProvisionalRuns + " so far");
		}

		if (a_bIsStriker)
		{
			m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.CompleteRun);
			if (_bConsecutive)
			{
				m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Run);
			}
		}
		else
		{
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.CompleteRun);
			if (_bConsecutive)
			{
				m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Run);
			}
		}

		if (!m_Striker.IsRunning && !m_NonStriker.IsRunning)
		{
			CGameSettings.m_bBatsmanRunningStarted = false;
		}
	}

	/// <summary>A run queued while the batsmen were still completing the last one starts once both have.</summary>
	public void CheckQueuedRun()
	{
		if (CGameSettings.m_bQueueContinuousRun
			&& StrikerStateEvent == CStrikerState.StateEvents.CompleteRun
			&& NonStrikerStateEvent == CNonStrikerState.StateEvents.CompleteRun)
		{
			CGameSettings.m_bQueueContinuousRun = false;
			StartRunning();
		}
	}

	/// <summary>The batsman turns back to the crease he left, taking as long as he has run.</summary>
	public void StartCancelRun(bool a_bIsStriker)
	{
		CBatsman _batsman = a_bIsStriker ? m_Striker : m_NonStriker;
		float _timeOut = _batsman.RunProgress * m_fRunningTime;
		_batsman.StartRun(GetCreasePosition(_batsman.IsAtStrikerEnd), _timeOut);
		_batsman.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_run_back);
	}

	public void UpdateCancelRun(bool a_bIsStriker, float a_fDeltaTime)
	{
		CBatsman _batsman = a_bIsStriker ? m_Striker : m_NonStriker;
		if (!_batsman.UpdateRun(a_fDeltaTime))
		{
			return;
		}
		if (a_bIsStriker)
		{
			m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Idle);
		}
		else
		{
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Idle);
		}
		if (!m_Striker.IsRunning && !m_NonStriker.IsRunning)
		{
			CGameSettings.m_bCancelTheRunNow = false;
			CGameSettings.m_bBatsmanRunningStarted = false;
			CGameSettings.m_bBatsmanCrossOverDone = false;
		}
	}

	/// <summary>
	/// The computer, batting, decides how many runs to take once it sees where the ball goes: none
	/// for a boundary or a catch, else as many whole runs as fit in the time the fielders need.
	/// </summary>
	public void DecideAIRuns(CFieldingAIData a_FieldingAIData)
	{
		if (CGameSettings.IsPlayerBatting || a_FieldingAIData == null)
		{
			return;
		}
		if (a_FieldingAIData.IsFour || a_FieldingAIData.IsSix || a_FieldingAIData.ISBallCatched || a_FieldingAIData.IsJumpCatch)
		{
			m_iAIRunsPlanned = 0;
			return;
		}
		if (m_fRunningTime <= 0f)
		{
			CalculateRunningBetweenWicketsTime();
		}
		// The ball is back with the keeper after the fielder reaches it, picks it up and throws it.
		float _throwDistance = Vector3.Distance(a_FieldingAIData.CollisionPoint, CStumpsModuleHandler.STRIKER_STUMPS_POSITION);
		float _ballBackTime = a_FieldingAIData.CollisionTime + CFieldingSetting.m_UniformPickAnimationTime + _throwDistance / CBallModuleHandler.THROW_SPEED;
		m_iAIRunsPlanned = Mathf.Clamp(Mathf.FloorToInt((_ballBackTime - AI_SAFETY_MARGIN) / m_fRunningTime), 0, AI_MAX_RUNS);
		DebugUtils.Log("CBatsmanModuleHandler :: DecideAIRuns() " + m_iAIRunsPlanned + " (ball back after " + _ballBackTime + " s, a run takes " + m_fRunningTime + " s)");
		if (m_iAIRunsPlanned > 0)
		{
			StartRunning();
		}
		else if (NonStrikerStateEvent == CNonStrikerState.StateEvents.ReadyToRun)
		{
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.ReturnToCrease);
		}
	}

	/// <summary>
	/// The stumps were broken at one end (a_IsStriker: the striker's end). A batsman heading for
	/// that end, or standing out of his ground at it, is run out; the run in progress does not
	/// count.
	/// </summary>
	public void CheckIfBatsmanRunOutOrNot(bool a_IsStriker)
	{
		CBatsman _outBatsman = GetBatsmanShortOfCrease(a_IsStriker);
		if (_outBatsman == null)
		{
			DebugUtils.Log("CBatsmanModuleHandler :: CheckIfBatsmanRunOutOrNot() not out");
			return;
		}

		_outBatsman.m_IsBatsmanOut = true;
		m_bRunOut = true;
		// The wicket fell at this end, which is where the new batsman comes in.
		_outBatsman.IsAtStrikerEnd = a_IsStriker;
		m_Striker.StopRun();
		m_NonStriker.StopRun();
		CGameSettings.m_bBatsmanRunningStarted = false;
		if (_outBatsman == m_Striker)
		{
			m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Runout);
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.OtherGotRunOut);
		}
		else
		{
			m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.Runout);
			m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Idle);
		}
		DebugUtils.Log("CBatsmanModuleHandler :: CheckIfBatsmanRunOutOrNot() " + _outBatsman.name + " run out at the " + (a_IsStriker ? "striker's" : "non-striker's") + " end, " + m_ProvisionalRuns + " runs completed");
	}

	/// <summary>
	/// The batsman who would be run out if the stumps were broken at one end (a_bStrikerEnd: the
	/// striker's end): one running to that end or standing there, who is not yet in his ground.
	/// Null if none.
	/// </summary>
	public CBatsman GetBatsmanShortOfCrease(bool a_bStrikerEnd)
	{
		foreach (CBatsman _batsman in new CBatsman[] { m_Striker, m_NonStriker })
		{
			bool _bAtThatEnd = _batsman.IsRunning ? (_batsman.RunTarget.z > 0f) == a_bStrikerEnd : _batsman.IsAtStrikerEnd == a_bStrikerEnd;
			float _fromCrease = Mathf.Abs(_batsman.transform.position.z - GetCreasePosition(a_bStrikerEnd).z);
			if (_bAtThatEnd && _fromCrease > CREASE_TOLERANCE)
			{
				return _batsman;
			}
		}
		return null;
	}

	/// <summary>The striker is caught: nothing he ran counts.</summary>
	public void OnStrikerCaught()
	{
		m_Striker.m_IsBatsmanOut = true;
		m_ProvisionalRuns = 0;
		m_Striker.StopRun();
		m_NonStriker.StopRun();
		CGameSettings.m_bBatsmanRunningStarted = false;
		m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Runout);
		m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.OtherGotRunOut);
	}

	/// <summary>Whether either batsman is on his way between the creases.</summary>
	public bool IsAnyBatsmanRunning
	{
		get { return (m_Striker != null && m_Striker.IsRunning) || (m_NonStriker != null && m_NonStriker.IsRunning); }
	}
	#endregion

	#region Shots
	/// <summary>
	/// The player swiped for a shot: the batsman starts his swing now, in the swiped direction,
	/// with his power and (unless it is a ground shot) his loft.
	/// </summary>
	public void OnShotTappedForBatting(Vector3 a_vDirectionalSwipe)
	{
		CBatsmanShotData _shot = m_Striker.m_currentShotData;
		if (!CGameSettings.BallCanBeHit || _shot.m_bShotTapped)
		{
			return;
		}
		_shot.m_bShotTapped = true;
		_shot.m_fTapTime = Time.timeSinceLevelLoad;
		_shot.m_vecSwipeDirection = a_vDirectionalSwipe;
		float _swipe = a_vDirectionalSwipe.magnitude > 0f ? Mathf.Clamp(a_vDirectionalSwipe.magnitude, 0.5f, 1f) : 1f;
		_shot.m_fStrength = m_fBasePower * _swipe;
		_shot.m_fElevation = _shot.m_bIsGroundShot ? GROUND_SHOT_ELEVATION : m_fBaseElevation;
		m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Shot);
	}

	public void SetGroundShot(bool a_isGrounded)
	{
		CBatsmanShotData _shot = m_Striker.m_currentShotData;
		_shot.m_bIsGroundShot = a_isGrounded;
		_shot.m_fElevation = a_isGrounded ? GROUND_SHOT_ELEVATION : m_fBaseElevation;
	}

	/// <summary>
	/// Loads the striker's power and loft from his batting attributes, again whenever the striker
	/// changed or his attributes were tweaked since the last load.
	/// </summary>
	public void LoadBattingAttributesIfTweaked()
	{
		if (m_Striker == null || m_Striker.IGPlayer == null)
		{
			return;
		}
		float _power = m_Striker.BattingPower;
		float _elevation = m_Striker.BattingElevation;
		if (m_iLoadedAttributesPlayerID == m_Striker.IGPlayer.m_iID && _power == m_fLoadedPower && _elevation == m_fLoadedElevation)
		{
			return;
		}
		m_iLoadedAttributesPlayerID = m_Striker.IGPlayer.m_iID;
		m_fLoadedPower = _power;
		m_fLoadedElevation = _elevation;
		m_fBasePower = _power;
		m_fBaseElevation = Mathf.Lerp(MIN_LOFT_ELEVATION, MAX_LOFT_ELEVATION, _elevation);
		m_Striker.m_currentShotData.m_fStrength = m_fBasePower;
		m_Striker.m_currentShotData.m_fElevation = m_Striker.m_currentShotData.m_bIsGroundShot ? GROUND_SHOT_ELEVATION : m_fBaseElevation;
		DebugUtils.Log("CBatsmanModuleHandler :: LoadBattingAttributesIfTweaked() loaded for " + m_Striker.IGPlayer.m_strPlayerName);
	}

	/// <summary>The computer batting: whether and how it plays at the ball just bowled.</summary>
	public void InitiateBattingAIShots()
	{
		LoadBattingAttributesIfTweaked();
		CBatsmanShotData _shot = m_Striker.m_currentShotData;
		float _arrival = GetBallArrivalTime();
		// Out of reach he leaves it; an able batsman plays at more balls, and times them better.
		if (!IsBallInReach() || Random.value > 0.4f + 0.5f * m_Striker.BattingAbility)
		{
			DebugUtils.Log("CBatsmanModuleHandler :: InitiateBattingAIShots() leaves the ball");
			return;
		}
		float _strength = m_fBasePower * Random.Range(0.6f, 1f);
		bool _bLofted = Random.value < m_Striker.BattingElevation * 0.5f;
		CGameFSM.Instance.SetBatsmanAIShotAttribute(_strength, _bLofted ? m_fBaseElevation : GROUND_SHOT_ELEVATION);

		float _angle = Random.Range(-80f, 80f) * Mathf.Deg2Rad;
		_shot.m_vecSwipeDirection = new Vector3(Mathf.Sin(_angle), Mathf.Cos(_angle), 0f);
		float _error = Random.Range(-1f, 1f) * GetTimingWindow(m_Striker) * (1.2f - m_Striker.BattingAbility);
		_shot.m_bShotTapped = true;
		_shot.m_fTapTime = _arrival - _shot.SwingTime + _error;
		m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.Shot);
	}

	public void SetBatsmanAIShotAttribute(float a_Strength, float a_Elevation)
	{
		CBatsmanShotData _shot = m_Striker.m_currentShotData;
		_shot.m_fStrength = Mathf.Clamp01(a_Strength);
		_shot.m_fElevation = a_Elevation;
		_shot.m_bIsGroundShot = a_Elevation <= GROUND_SHOT_ELEVATION;
	}

	/// <summary>
	/// The ball reached the striker. A swing that meets it inside the timing window hits it: the
	/// shot flies, the fielders go after it and the batsmen get ready to run. Otherwise it goes on
	/// to the stumps or the keeper.
	/// </summary>
	public void BallInBatZone()
	{
		CBatsmanShotData _shot = m_Striker.m_currentShotData;
		if (!CGameSettings.BallCanBeHit || !_shot.m_bShotTapped)
		{
			return;
		}
		float _difference = _shot.m_fTapTime + _shot.SwingTime - GetBallArrivalTime();
		CGameFSM.Instance.ChangeBatsmanAttributesOnTiming(_difference);
		if (Mathf.Abs(_difference) > GetTimingWindow(m_Striker))
		{
			DebugUtils.Log("CBatsmanModuleHandler :: BallInBatZone() missed, " + _difference + " s out");
			return;
		}
		if (!IsBallInReach())
		{
			DebugUtils.Log("CBatsmanModuleHandler :: BallInBatZone() missed, out of reach");
			return;
		}

		CGameSettings.BallCanBeHit = false;
		CBallModuleHandler _ball = CObjectBehaviourSingleton<CBallModuleHandler>.Instance;
		Vector3 _start = _ball.Ball.transform.position;
		_start.y = Mathf.Max(_start.y, 0.3f);
		Vector2 _direction = GetShotGroundDirection(_shot.m_vecSwipeDirection);
		float _speed = Mathf.Lerp(MIN_SHOT_SPEED, MAX_SHOT_SPEED, _shot.m_fStrength);
		DebugUtils.Log("CBatsmanModuleHandler :: BallInBatZone() hit towards " + _direction);
		CProjectileDataWithDirectionElevation _projectile = new CProjectileDataWithDirectionElevation(_start, _direction, _shot.m_fElevation, _speed, _shot.m_bIsGroundShot);

		// The non-striker gets ready first: the fielding AI below may already set the batsmen running.
		m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.ReadyToRun);
		CGameFSM.Instance.SetBallBatHitData(_projectile);
		CGameFSM.Instance.BallHit();
		CFieldingSetting.m_AICalculationTime = Time.timeSinceLevelLoad;
		CGameFSM.Instance.GetBallValuesInSimulationForFieldingAI(_projectile);
		CGameFSM.Instance.CameraBallBatHit(new CCameraBallHitData(_projectile.InitialVelocity.normalized, _speed, !_shot.m_bIsGroundShot));
		CGameFSM.Instance.HandleOtherMiscCalculations();

		if (CGameSettings.IsPlayerBatting)
		{
			CGameSettings.m_bShotAnimationPlayed = true;
			CGameFSM.Instance.LoadRunningControlPage();
		}
	}

	/// <summary>
	/// Early or late, the shot loses power and turns from the asked direction; an accurate
	/// batsman turns it less.
	/// </summary>
	public void ChangeBatsmanAttributesOnTiming(float a_DifferenceInTiming)
	{
		CBatsmanShotData _shot = m_Striker.m_currentShotData;
		_shot.m_fTimingDifference = a_DifferenceInTiming;
		float _quality = GetTimingQuality(a_DifferenceInTiming);
		_shot.m_fStrength = Mathf.Clamp01(_shot.m_fStrength * (0.4f + 0.6f * _quality));
		float _turn = a_DifferenceInTiming * MISTIMING_TURN * (1f - m_Striker.BattingAccuracy) * Mathf.Deg2Rad;
		Vector3 _swipe = _shot.m_vecSwipeDirection;
		_shot.m_vecSwipeDirection = new Vector3(_swipe.x * Mathf.Cos(_turn) - _swipe.y * Mathf.Sin(_turn), _swipe.x * Mathf.Sin(_turn) + _swipe.y * Mathf.Cos(_turn), 0f);
	}

	/// <summary>The timing percentage of the shot, and whether it went where the ball came.</summary>
	public void SetShotTiming()
	{
		CBatsmanShotData _shot = m_Striker.m_currentShotData;
		_shot.m_fTimingPercentage = GetTimingQuality(_shot.m_fTimingDifference) * 100f;
		int _shotSide = m_Striker.GetShotSide(GetShotGroundDirection(_shot.m_vecSwipeDirection));
		CGameSettings.BallAndShotInSameRegion = m_Striker.RegionSide == 0 || _shotSide == 0 || _shotSide == m_Striker.RegionSide;
	}

	/// <summary>Whether the bowled ball passes the striker close enough across to be hit.</summary>
	private bool IsBallInReach()
	{
		Vector3 _atCrease = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.GetBallPositionAsPerBatingGrid(m_Striker.transform.position.z);
		return Mathf.Abs(_atCrease.x - m_Striker.transform.position.x) <= BAT_REACH;
	}

	private float GetTimingWindow(CBatsman a_Batsman)
	{
		return MIN_TIMING_WINDOW + ABILITY_TIMING_WINDOW * a_Batsman.BattingAbility;
	}

	private float GetTimingQuality(float a_DifferenceInTiming)
	{
		return Mathf.Clamp01(1f - Mathf.Abs(a_DifferenceInTiming) / GetTimingWindow(m_Striker));
	}

	/// <summary>The game time at which the bowled ball reaches the striker's crease.</summary>
	private float GetBallArrivalTime()
	{
		float _flight = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.GetBallTimeAtZ(m_Striker.transform.position.z);
		return CGameSettings.m_TimeBallDetachedFromBowlerHand + _flight;
	}

	/// <summary>
	/// A swipe on the screen (x right, y up towards the bowler) as a direction on the ground: up is
	/// straight back past the bowler (-z), right is towards -x for the camera behind the striker.
	/// </summary>
	private Vector2 GetShotGroundDirection(Vector3 a_vecSwipe)
	{
		if (a_vecSwipe.magnitude < 0.0001f)
		{
			return new Vector2(0f, -1f);
		}
		return new Vector2(-a_vecSwipe.x, -a_vecSwipe.y);
	}
	#endregion

	#region Deliveries
	/// <summary>
	/// After the delivery each batsman stands at the end he reached; the one at the striker's end
	/// faces the next ball.
	/// </summary>
	public void ResolveEndsAfterDelivery()
	{
		if (m_Striker.IsAtStrikerEnd == m_NonStriker.IsAtStrikerEnd)
		{
			// Both at one end after a run out: the out batsman's place is the other end.
			CBatsman _moved = m_NonStriker.m_IsBatsmanOut ? m_NonStriker : m_Striker;
			_moved.IsAtStrikerEnd = !_moved.IsAtStrikerEnd;
		}
		if (!m_Striker.IsAtStrikerEnd)
		{
			CBatsman _temp = m_Striker;
			m_Striker = m_NonStriker;
			m_NonStriker = _temp;
		}
		PlaceAtCrease(m_Striker);
		PlaceAtCrease(m_NonStriker);
	}

	/// <summary>At the end of an over the batsmen change ends.</summary>
	public void SwapStrikerAndNonStriker()
	{
		CBatsman _temp = m_Striker;
		m_Striker = m_NonStriker;
		m_NonStriker = _temp;
		m_Striker.IsAtStrikerEnd = true;
		m_NonStriker.IsAtStrikerEnd = false;
		PlaceAtCrease(m_Striker);
		PlaceAtCrease(m_NonStriker);
		m_iLoadedAttributesPlayerID = -1;
	}

	public void ResetForNextBall()
	{
		m_ProvisionalRuns = 0;
		m_iBoundaryRuns = 0;
		m_bRunOut = false;
		m_iAIRunsPlanned = 0;
		m_bStrikerLegDone = false;
		m_bNonStrikerLegDone = false;
		m_fRunningTime = 0f;
		foreach (CBatsman _batsman in new CBatsman[] { m_Striker, m_NonStriker })
		{
			_batsman.m_currentShotData.Reset();
			_batsman.EnableAllColliders();
		}
	}

	public void CleanUp()
	{
		m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.None);
		m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.None);
		m_ProvisionalRuns = 0;
		m_iBoundaryRuns = 0;
		m_lstBattingOrder.Clear();
		m_setBattedIds.Clear();
		m_BattingTeam = null;
	}
	#endregion
}
