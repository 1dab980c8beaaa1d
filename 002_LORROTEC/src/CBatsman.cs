using UnityEngine;

/// <summary>
/// One of the two batsmen in the middle. It shows a player of the batting side, holds the shot he is
/// playing, reads where the bowled ball comes to him (region and grid) and runs between the
/// creases when the running states move him.
/// </summary>
public class CBatsman : CObjectBehaviour
{
	#region Constants
	private const float ATTRIBUTE_SCALE = 100f;
	/// <summary>Off stump lies this far from the middle stump.</summary>
	private const float OFF_STUMP_LINE = 0.115f;
	private const float WIDE_OUTSIDE_LINE = 0.45f;
	private const float HEIGHT_HIGH = 1.2f;
	private const float HEIGHT_MIDDLE = 0.6f;
	#endregion

	#region Fields & Properties
	public bool m_IsBatsmanOut;
	public CBatsmanShotData m_currentShotData = new CBatsmanShotData();

	private CIGModelPlayer m_IGPlayer;
	private Animator m_Animator;
	private string m_strRegion = string.Empty;
	private string m_strGrid = string.Empty;
	private int m_iRegionSide;

	private Vector3 m_vecRunFrom;
	private Vector3 m_vecRunTo;
	private float m_fRunDuration;
	private float m_fRunTimer;
	private bool m_bRunning;
	private bool m_bAtStrikerEnd;

	public CIGModelPlayer IGPlayer
	{
		get { return m_IGPlayer; }
		set
		{
			m_IGPlayer = value;
			if (m_IGPlayer != null)
			{
				gameObject.name = m_IGPlayer.m_strPlayerName;
			}
		}
	}

	public bool IsLeftHanded
	{
		get { return m_IGPlayer != null && m_IGPlayer.PlayerModelDetail.m_eBattingHand == CPlayerModel.EPlayerHandness.Left; }
	}

	/// <summary>-1 when the ball comes on the off side, 1 on the leg side, 0 at the stumps.</summary>
	public int RegionSide
	{
		get { return m_iRegionSide; }
	}

	public bool IsRunning
	{
		get { return m_bRunning; }
	}

	/// <summary>The end he stands at (or last left, while running): true for the striker's end.</summary>
	public bool IsAtStrikerEnd
	{
		get { return m_bAtStrikerEnd; }
		set { m_bAtStrikerEnd = value; }
	}

	/// <summary>How far along the current run he is, 0 at the start and 1 at the crease.</summary>
	public float RunProgress
	{
		get { return m_fRunDuration > 0f ? Mathf.Clamp01(m_fRunTimer / m_fRunDuration) : 1f; }
	}

	public Vector3 RunTarget
	{
		get { return m_vecRunTo; }
	}
	#endregion

	#region Batting attributes
	/// <summary>The batsman's power from his batting attributes, 0 to 1.</summary>
	public float BattingPower
	{
		get { return m_IGPlayer != null ? Mathf.Clamp01((float)m_IGPlayer.PlayerBatting.Power / ATTRIBUTE_SCALE) : 0.5f; }
	}

	/// <summary>His elevation attribute, 0 to 1.</summary>
	public float BattingElevation
	{
		get { return m_IGPlayer != null ? Mathf.Clamp01((float)m_IGPlayer.PlayerBatting.Elevation / ATTRIBUTE_SCALE) : 0.5f; }
	}

	/// <summary>His ability attribute, 0 to 1; it widens the timing window.</summary>
	public float BattingAbility
	{
		get { return m_IGPlayer != null ? Mathf.Clamp01((float)m_IGPlayer.PlayerBatting.Ability / ATTRIBUTE_SCALE) : 0.5f; }
	}

	/// <summary>His accuracy attribute, 0 to 1; it keeps mistimed shots close to the asked direction.</summary>
	public float BattingAccuracy
	{
		get { return m_IGPlayer != null ? Mathf.Clamp01((float)m_IGPlayer.PlayerBatting.Accuracy / ATTRIBUTE_SCALE) : 0.5f; }
	}
	#endregion

	#region Ball reading
	/// <summary>
	/// Works out where the bowled ball reaches this batsman: the line against his stumps (mirrored
	/// for a left-hander, whose off side is the other way) and the height band. a_bShowOnHud passes
	/// them on to the score HUD.
	/// </summary>
	public void SetGridAndRegionCalculations(bool a_bShowOnHud)
	{
		Vector3 _ball = CGameFSM.Instance.GetBallPositionAsPerBatingGrid(transform.position.z);
		// For a right-hander facing the bowler the off side is towards -x.
		float _line = (_ball.x - transform.position.x) * (IsLeftHanded ? -1f : 1f);

		if (_line < -(OFF_STUMP_LINE + WIDE_OUTSIDE_LINE))
		{
			m_strRegion = "Outside Off";
			m_iRegionSide = -1;
		}
		else if (_line < -OFF_STUMP_LINE)
		{
			m_strRegion = "Off";
			m_iRegionSide = -1;
		}
		else if (_line <= OFF_STUMP_LINE)
		{
			m_strRegion = "Middle";
			m_iRegionSide = 0;
		}
		else if (_line <= OFF_STUMP_LINE + WIDE_OUTSIDE_LINE)
		{
			m_strRegion = "Leg";
			m_iRegionSide = 1;
		}
		else
		{
			m_strRegion = "Outside Leg";
			m_iRegionSide = 1;
		}

		if (_ball.y > HEIGHT_HIGH)
		{
			m_strGrid = "H1";
		}
		else if (_ball.y > HEIGHT_MIDDLE)
		{
			m_strGrid = "H2";
		}
		else
		{
			m_strGrid = "H3";
		}

		if (a_bShowOnHud)
		{
			CGameFSM.Instance.SetRegionAndGridInfo(m_strRegion, m_strGrid);
		}
	}

	/// <summary>
	/// The side (-1 off, 1 leg, 0 straight) a shot in the ground direction a_vecDirection goes to
	/// for this batsman.
	/// </summary>
	public int GetShotSide(Vector2 a_vecDirection)
	{
		float _side = a_vecDirection.x * (IsLeftHanded ? -1f : 1f);
		if (Mathf.Abs(_side) < 0.2f)
		{
			return 0;
		}
		return _side < 0f ? -1 : 1;
	}
	#endregion

	#region Colliders
	/// <summary>Bat and body stop touching the ball, as after the shot is played.</summary>
	public void DisableAllColliders()
	{
		SetCollidersEnabled(false);
	}

	public void EnableAllColliders()
	{
		SetCollidersEnabled(true);
	}

	private void SetCollidersEnabled(bool a_bEnabled)
	{
		foreach (Collider _collider in GetComponentsInChildren<Collider>(true))
		{
			_collider.enabled = a_bEnabled;
		}
	}
	#endregion

	#region Running
	/// <summary>Starts running from where he stands to a_vecTarget, arriving after a_fDuration seconds.</summary>
	public void StartRun(Vector3 a_vecTarget, float a_fDuration)
	{
		m_vecRunFrom = transform.position;
		m_vecRunTo = a_vecTarget;
		m_fRunDuration = Mathf.Max(0.01f, a_fDuration);
		m_fRunTimer = 0f;
		m_bRunning = true;
		PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_run);
	}

	/// <summary>Moves him along the run; true once he has reached the crease.</summary>
	public bool UpdateRun(float a_fDeltaTime)
	{
		if (!m_bRunning)
		{
			return false;
		}
		m_fRunTimer += a_fDeltaTime;
		transform.position = Vector3.Lerp(m_vecRunFrom, m_vecRunTo, RunProgress);
		if (m_fRunTimer >= m_fRunDuration)
		{
			m_bRunning = false;
			return true;
		}
		return false;
	}

	public void StopRun()
	{
		m_bRunning = false;
	}
	#endregion

	#region Animation
	public void PlayAnimation(CAnimationEnums.BatsmanAnimation a_Anim)
	{
		if (m_Animator == null)
		{
			m_Animator = GetComponent<Animator>();
			if (m_Animator == null)
			{
				m_Animator = gameObject.AddComponent<Animator>();
			}
		}
		m_Animator.Play(a_Anim.ToString());
	}
	#endregion
}
