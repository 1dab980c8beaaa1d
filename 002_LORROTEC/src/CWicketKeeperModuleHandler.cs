using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Module of the keeper: the keeper's avatar and state machine (CWicketKeeperFSM), the grid cell
/// where the bowled ball reaches him and the catch that goes with it, taking the ball (or missing
/// it) and going after a ball he missed.
/// </summary>
public class CWicketKeeperModuleHandler : CBaseModuleHandler
{
	#region Constants
	/// <summary>The keeper starts his catch when the ball is this far from him.</summary>
	private const float CATCH_START_DISTANCE = 6f;
	/// <summary>Time from taking the ball to the stumping frame of the catch animation.</summary>
	private const float STUMP_FRAME_TIME = 0.5f;
	#endregion

	#region Fields & Properties
	public CWicketKeeperAnimationData m_CatchAnimation = new CWicketKeeperAnimationData();
	/// <summary>Grid cell of the keeper where the ball comes: height band (H1 to H3) and column (1 or 2).</summary>
	public string m_Grid = string.Empty;
	/// <summary>Whether the keeper is the fielder the fielding AI sent after the ball.</summary>
	public bool m_bWicketKeeperFielding;
	/// <summary>Where the keeper moves across to for a ball outside his grid.</summary>
	public Vector3 m_vPositionToMove;

	private CWicketKeeperFSM m_WicketKeeperFSM;
	private CWicketKeeper m_WicketKeeper;

	private bool m_bCatchStarted;
	private bool m_bBallTaken;
	private bool m_bStumpingDone;
	private float m_fTimeSinceTaken;

	public CWicketKeeper WicketKeeper
	{
		get { return m_WicketKeeper; }
	}
	#endregion

	#region Unit Implimentation
	/// <summary>
	/// The keeper's states are registered once for the game (CWicketKeeperFSM keeps them in a
	/// shared list) and bound to this module's machine.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		ModuleHandlerType = EModuleHandler.WicketKeeperModule;
		m_WicketKeeperFSM = GetComponent<CWicketKeeperFSM>();
		if (m_WicketKeeperFSM == null)
		{
			m_WicketKeeperFSM = gameObject.AddComponent<CWicketKeeperFSM>();
		}
		if (CWicketKeeperFSM.WicketKeeperStatesList.Count == 0)
		{
			foreach (CWicketKeeperState.EStateEvents _event in Enum.GetValues(typeof(CWicketKeeperState.EStateEvents)))
			{
				CWicketKeeperState _state = new CWicketKeeperState();
				_state.StateEvent = _event;
				CWicketKeeperFSM.AddState(_state);
			}
		}
		m_WicketKeeperFSM.Init();
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		if (m_WicketKeeper == null)
		{
			return;
		}
		m_WicketKeeper.GameUpdate(a_fDeltaTime);
		m_WicketKeeperFSM.GameUpdate(a_fDeltaTime);
	}

	protected override void OnFixGameUpdate(float a_fDeltaTime)
	{
		base.OnFixGameUpdate(a_fDeltaTime);
		if (m_WicketKeeper != null)
		{
			m_WicketKeeperFSM.FixGameUpdate(a_fDeltaTime);
		}
	}

	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		if (m_WicketKeeper == null)
		{
			return;
		}
		m_WicketKeeper.LateGameUpdate(a_fDeltaTime);
		m_WicketKeeperFSM.LateGameUpdate(a_fDeltaTime);
	}

	public override IEnumerator SetupAvatar()
	{
		if (m_WicketKeeper == null)
		{
			// The keeper looks for the avatar controller by its tag when he starts.
			CAvatarController.GetAvatarController();
			GameObject _avatar = new GameObject("WicketKeeper");
			_avatar.transform.parent = transform;
			_avatar.transform.position = new Vector3(-0.69f, 0f, 17f);
			m_WicketKeeper = _avatar.AddComponent<CWicketKeeper>();
			m_WicketKeeper.DoStart();
		}
		yield return null;
	}

	public override IEnumerator SetupAvatarForNets()
	{
		return SetupAvatar();
	}

	public override void DestroyAvatar()
	{
		if (m_WicketKeeper != null)
		{
			m_WicketKeeper.DetroyAnimationControllers();
			Destroy(m_WicketKeeper.gameObject);
		}
		m_WicketKeeper = null;
	}
	#endregion

	#region States
	public void ChangeStateTo(CWicketKeeperState.EStateEvents a_StateEvent)
	{
		m_WicketKeeperFSM.ChangeStateTo(a_StateEvent);
	}

	/// <summary>A new ball is on its way: the keeper has not started his catch yet.</summary>
	public void OnAlert()
	{
		m_bCatchStarted = false;
		m_bBallTaken = false;
		m_bStumpingDone = false;
		m_fTimeSinceTaken = 0f;
	}

	/// <summary>
	/// The keeper waits for a bowled ball the striker did not hit. As it nears him he starts the
	/// catch for its grid cell (moving across for a ball he will miss); when it reaches him he
	/// takes it, or misses it and the fielders go after it; at the stumping frame his stumping
	/// event ends the delivery.
	/// </summary>
	public void UpdateTakingTheBall(float a_fDeltaTime)
	{
		CBallModuleHandler _ballModule = CObjectBehaviourSingleton<CBallModuleHandler>.Instance;
		if (m_bBallTaken)
		{
			if (!m_bStumpingDone)
			{
				m_fTimeSinceTaken += a_fDeltaTime;
				if (m_fTimeSinceTaken >= STUMP_FRAME_TIME)
				{
					m_bStumpingDone = true;
					m_WicketKeeper.AnimEventOnStumpingCompleted();
				}
			}
			return;
		}
		if (CGameSettings.m_bBallHit || _ballModule.BallFSM.CurrentState == null || _ballModule.BallFSM.CurrentState.m_stateEvent != CBallState.StateEvents.BowlingProjectile)
		{
			return;
		}

		Vector3 _ball = _ballModule.Ball.transform.position;
		float _keeperZ = m_WicketKeeper.transform.position.z;
		if (!m_bCatchStarted && _ball.z >= _keeperZ - CATCH_START_DISTANCE)
		{
			m_bCatchStarted = true;
			m_CatchAnimation.m_Animation = GetCatchAnimation();
			m_WicketKeeper.PlayAnimation(m_CatchAnimation.m_Animation);
			if (CGameSettings.m_bWicketkeeperMissTheBall)
			{
				float _timeToKeeper = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.GetBallTimeAtZ(_keeperZ) - (Time.timeSinceLevelLoad - CGameSettings.m_TimeBallDetachedFromBowlerHand);
				m_WicketKeeper.MoveWicketKeeper(Mathf.Max(0f, _timeToKeeper), m_vPositionToMove.x);
			}
		}

		if (m_bCatchStarted && _ball.z >= _keeperZ)
		{
			m_bBallTaken = true;
			m_fTimeSinceTaken = 0f;
			m_WicketKeeper.AnimEventCatchTheBall();
			if (CGameSettings.m_bWicketkeeperMissTheBall)
			{
				// The ball beat him: the fielders go after it, unless his catch event already sent them.
				if (!CFieldingSetting.m_IsFieldingAiCalculationDone)
				{
					CGameFSM.Instance.OnWicketKeeperMissTheBall();
				}
			}
			else
			{
				// His catch event took the ball out of its flight (but in the batting tutorial); it goes to his hands.
				DebugUtils.Log("CWicketKeeperModuleHandler :: the keeper takes the ball");
				_ballModule.GiveToWicketKeeper(m_WicketKeeper.HandTransform != null ? m_WicketKeeper.HandTransform : m_WicketKeeper.transform);
			}
		}
	}

	/// <summary>
	/// After a miss the keeper runs after the ball, unless the fielding AI has made him the fielder
	/// who fields it (then the fielding state moves him).
	/// </summary>
	public void UpdateChasingTheBall()
	{
		if (m_bWicketKeeperFielding)
		{
			return;
		}
		CBallModuleHandler _ballModule = CObjectBehaviourSingleton<CBallModuleHandler>.Instance;
		m_WicketKeeper.RunTo(_ballModule.Ball.transform.position, 0f);
	}

	/// <summary>
	/// The keeper has the ball from a throw. A batsman short of the striker's crease is stumped:
	/// the keeper breaks the stumps.
	/// </summary>
	public void TryRunOutAtStrikerEnd()
	{
		if (CGameModuleHandler.Instance.BatsmanModuleHandler.GetBatsmanShortOfCrease(true) != null)
		{
			m_WicketKeeper.AnimEventOnRunoutStumpingCompleted();
		}
	}

	/// <summary>
	/// The catch for the grid cell, pacer or spinner version (e.g. "H21" against a pacer is
	/// H21_Wicketkeeper_Pacer_Catch); a ball outside the height bands is taken to the right and
	/// stumped.
	/// </summary>
	private CAnimationEnums.WicketKeeperAnimation GetCatchAnimation()
	{
		CBowler _bowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
		bool _bSpinner = _bowler != null && CBowlingModuleHandler.IsSpinner(_bowler.IGPlayer);
		CAnimationEnums.WicketKeeperAnimation _animation;
		string _name = m_Grid + "_Wicketkeeper_" + (_bSpinner ? "Spinner" : "Pacer") + "_Catch";
		if (m_Grid.Length == 3 && Enum.TryParse(_name, out _animation))
		{
			return _animation;
		}
		return CAnimationEnums.WicketKeeperAnimation.wicket_keeper_catch_right_and_stump;
	}
	#endregion

	#region Reset
	public void ResetForNextBall()
	{
		m_bWicketKeeperFielding = false;
		m_Grid = string.Empty;
		OnAlert();
		if (m_WicketKeeper != null)
		{
			m_WicketKeeper.ResetCounters();
			m_WicketKeeper.StopRunning();
			m_WicketKeeper.SetDefaultPosition();
			ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperIdleState);
		}
	}

	public void CleanUp()
	{
		ResetForNextBall();
	}
	#endregion
}
