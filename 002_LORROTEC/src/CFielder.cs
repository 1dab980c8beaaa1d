using UnityEngine;

/// <summary>
/// A player of the fielding side on the ground: the bowler and the keeper are fielders too. It holds
/// the player it shows, the fielding attributes the fielding AI reads, its animator and its spot in
/// the field, and it runs where the fielding states send it.
/// </summary>
public class CFielder : CObjectBehaviour
{
	#region Constants
	private const float MIN_RUNNING_SPEED = 5.0f;
	private const float MAX_RUNNING_SPEED = 8.0f;
	private const float ATTRIBUTE_SCALE = 100f;
	#endregion

	#region Fields & Properties
	/// <summary>Fielding attributes of the player, copied when the player is set.</summary>
	public float m_Dexterity;
	public float m_RunningSpeed = MIN_RUNNING_SPEED;
	public float m_CatchProbability;

	private CIGModelPlayer m_IGPlayer;
	private Animator m_Animator;
	private CAvatarController m_AvatarController;

	private Vector3 m_vecFieldingPosition;
	private Vector3 m_vecRunTarget;
	private float m_fRunSpeed;
	private bool m_bRunning;
	private bool m_bLookAtBall = true;

	public CIGModelPlayer IGPlayer
	{
		get { return m_IGPlayer; }
		set { SetPlayer(value); }
	}

	public Animator Animator
	{
		get { return m_Animator; }
		set { m_Animator = value; }
	}

	public CAvatarController AvatarController
	{
		get { return m_AvatarController; }
		set { m_AvatarController = value; }
	}

	/// <summary>The fielder's spot in the current field setting; setting it places him there.</summary>
	public Vector3 FieldingPosition
	{
		get { return m_vecFieldingPosition; }
		set
		{
			m_vecFieldingPosition = value;
			m_bRunning = false;
			transform.position = value;
		}
	}

	public bool LookAtBall
	{
		get { return m_bLookAtBall; }
		set { m_bLookAtBall = value; }
	}

	public bool IsRunning
	{
		get { return m_bRunning; }
	}
	#endregion

	#region Unit Implimentation
	protected override void OnStart()
	{
		base.OnStart();
		GetAnimator();
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		if (!m_bRunning)
		{
			return;
		}
		Vector3 _position = Vector3.MoveTowards(transform.position, m_vecRunTarget, m_fRunSpeed * a_fDeltaTime);
		FaceTowards(m_vecRunTarget);
		transform.position = _position;
		if ((m_vecRunTarget - _position).magnitude < 0.01f)
		{
			m_bRunning = false;
		}
	}

	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		// A fielder standing still keeps his eyes on the ball until StopFieldersLookAtBall.
		if (m_bLookAtBall && !m_bRunning)
		{
			CBallModuleHandler _ball = CObjectBehaviourSingleton<CBallModuleHandler>.Instance;
			if (_ball != null && _ball.Ball != null)
			{
				FaceTowards(_ball.Ball.transform.position);
			}
		}
	}
	#endregion

	#region Player
	/// <summary>
	/// Sets the player this fielder shows and copies his fielding attributes: running speed between
	/// 5 and 8 m/s by the running attribute, dexterity and catching as they are.
	/// </summary>
	public void SetPlayer(CIGModelPlayer a_Player)
	{
		m_IGPlayer = a_Player;
		if (m_IGPlayer == null)
		{
			return;
		}
		m_Dexterity = (float)m_IGPlayer.PlayerFielding.Dexterity;
		m_CatchProbability = (float)m_IGPlayer.PlayerFielding.Catching;
		float _running = Mathf.Clamp01((float)m_IGPlayer.PlayerFielding.RunningSpeed / ATTRIBUTE_SCALE);
		m_RunningSpeed = Mathf.Lerp(MIN_RUNNING_SPEED, MAX_RUNNING_SPEED, _running);
		gameObject.name = m_IGPlayer.m_strPlayerName;
	}

	/// <summary>
	/// Dresses the avatar for the player it shows: the team dress, the player's tier and, for the
	/// keeper, the keeping kit.
	/// </summary>
	public void MakeFielderPlayer(string a_strDressName, CIGModelPlayer.EPlayerTier a_eTier, bool a_bIsWicketKeeper)
	{
		if (m_AvatarController == null)
		{
			m_AvatarController = CAvatarController.GetAvatarController();
		}
		m_AvatarController.DressAvatar(gameObject, m_IGPlayer, a_strDressName, a_eTier, a_bIsWicketKeeper);
	}
	#endregion

	#region Movement
	/// <summary>
	/// Runs to a_vecTarget at a_fSpeed m/s; a speed of 0 or less uses the fielder's own running
	/// speed.
	/// </summary>
	public void RunTo(Vector3 a_vecTarget, float a_fSpeed)
	{
		m_vecRunTarget = new Vector3(a_vecTarget.x, transform.position.y, a_vecTarget.z);
		m_fRunSpeed = a_fSpeed > 0f ? a_fSpeed : m_RunningSpeed;
		m_bRunning = true;
	}

	public void StopRunning()
	{
		m_bRunning = false;
	}

	/// <summary>Back to his spot in the field, as for the next ball.</summary>
	public void ReturnToFieldingPosition()
	{
		FieldingPosition = m_vecFieldingPosition;
		m_bLookAtBall = true;
	}

	private void FaceTowards(Vector3 a_vecTarget)
	{
		Vector3 _direction = a_vecTarget - transform.position;
		_direction.y = 0f;
		if (_direction.magnitude > 0.001f)
		{
			transform.rotation = Quaternion.LookRotation(_direction);
		}
	}

	/// <summary>
	/// The ball entered the attempt region on one side of the fielder while in flight after the
	/// shot: he dives to that side.
	/// </summary>
	public void BallInAttemptRegion(CFielderTrigger.eSide a_Side)
	{
		if (a_Side == CFielderTrigger.eSide.Left)
		{
			PlayAnimation(CAnimationEnums.FielderAnimation.fielder_dive_left);
		}
		else if (a_Side == CFielderTrigger.eSide.Right)
		{
			PlayAnimation(CAnimationEnums.FielderAnimation.fielder_dive_right);
		}
	}
	#endregion

	#region Animation
	public void PlayAnimation(CAnimationEnums.FielderAnimation a_Anim)
	{
		GetAnimator().Play(a_Anim.ToString());
	}

	public void PlayAnimation(CAnimationEnums.FielderAnimation a_Anim, float a_fSpeed)
	{
		SetAnimatorSpeed(a_fSpeed);
		PlayAnimation(a_Anim);
	}

	public void PlayAnimationInAnimator(int a_iHash)
	{
		GetAnimator().Play(a_iHash);
	}

	protected void SetAnimatorParameter(int a_iHash, bool a_bValue)
	{
		GetAnimator().SetBool(a_iHash, a_bValue);
	}

	protected void SetAnimatorParameter(int a_iHash, float a_fValue)
	{
		GetAnimator().SetFloat(a_iHash, a_fValue);
	}

	protected void SetAnimatorSpeed(float a_fSpeed)
	{
		GetAnimator().speed = a_fSpeed;
	}

	protected void SetRuntimeAnimator(RuntimeAnimatorController a_Controller)
	{
		GetAnimator().runtimeAnimatorController = a_Controller;
	}

	/// <summary>The avatar's animator, added on first use when the avatar has none.</summary>
	private Animator GetAnimator()
	{
		if (m_Animator == null)
		{
			m_Animator = GetComponent<Animator>();
			if (m_Animator == null)
			{
				m_Animator = gameObject.AddComponent<Animator>();
			}
		}
		return m_Animator;
	}
	#endregion
}
