using UnityEngine;

/// <summary>
/// The shot a batsman plays at the current ball: what the player asked for (swipe, tap time) and
/// what the batsman makes of it (strength, elevation, timing).
/// </summary>
public class CBatsmanShotData
{
	/// <summary>Frames into the shot animation at which the bat meets the ball (30 frames a second).</summary>
	public int m_HitFrameNumber = DEFAULT_HIT_FRAME;
	public Vector3 m_vecSwipeDirection;
	/// <summary>0 to 1 of the batsman's full power.</summary>
	public float m_fStrength;
	/// <summary>Launch angle in degrees.</summary>
	public float m_fElevation;
	public bool m_bIsGroundShot = true;
	public bool m_bShotTapped;
	public float m_fTapTime;
	/// <summary>Seconds the bat met the ball late (above 0) or early (below 0).</summary>
	public float m_fTimingDifference;
	/// <summary>100 for a perfectly timed shot, down to 0 at the edge of the timing window.</summary>
	public float m_fTimingPercentage;

	public const int DEFAULT_HIT_FRAME = 9;
	public const float FRAMES_PER_SECOND = 30f;

	/// <summary>Seconds from the tap to the bat meeting the ball.</summary>
	public float SwingTime
	{
		get { return m_HitFrameNumber / FRAMES_PER_SECOND; }
	}

	public void Reset()
	{
		m_HitFrameNumber = DEFAULT_HIT_FRAME;
		m_vecSwipeDirection = Vector3.zero;
		m_fStrength = 0f;
		m_fElevation = 0f;
		m_bIsGroundShot = true;
		m_bShotTapped = false;
		m_fTapTime = 0f;
		m_fTimingDifference = 0f;
		m_fTimingPercentage = 0f;
	}
}
