using UnityEngine;

/// <summary>
/// The stumps at one end. They know whether a ball at some point would hit them, and play the bowled
/// or direct hit break; the bails stay off until the next ball resets them.
/// </summary>
public class CStumps : CObjectBehaviour
{
	#region Constants
	public const float HALF_WIDTH = 0.115f;
	public const float HEIGHT = 0.71f;
	private const float BALL_RADIUS = 0.036f;
	#endregion

	private Animator m_Animator;
	private bool m_bIsStrikerEnd;

	public bool IsStrikerEnd
	{
		get { return m_bIsStrikerEnd; }
		set { m_bIsStrikerEnd = value; }
	}

	/// <summary>
	/// Breaks the wicket with a_Anim. a_IsStriker tells at which end the break happens, which is the
	/// end of these stumps.
	/// </summary>
	public void PlayAnimation(CAnimationEnums.StumpsAnimation a_Anim, bool a_IsStriker)
	{
		if (a_IsStriker != m_bIsStrikerEnd)
		{
			DebugUtils.Warning("CStumps :: PlayAnimation() " + a_Anim + " asked for the other end on " + name);
		}
		GetAnimator().Play(a_Anim.ToString());
	}

	/// <summary>Bails back on, for the next ball.</summary>
	public void ResetStumps()
	{
		GetAnimator().Play(CAnimationEnums.StumpsAnimation.Idle.ToString());
	}

	/// <summary>Whether a ball at a_vecBallPosition touches the stumps.</summary>
	public bool IsBallHittingStumps(Vector3 a_vecBallPosition)
	{
		Vector3 _stumps = transform.position;
		return Mathf.Abs(a_vecBallPosition.x - _stumps.x) <= HALF_WIDTH + BALL_RADIUS
			&& a_vecBallPosition.y <= HEIGHT + BALL_RADIUS;
	}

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
}
