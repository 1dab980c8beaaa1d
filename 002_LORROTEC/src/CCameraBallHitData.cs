using UnityEngine;

/// <summary>
/// What the camera needs to know about a shot to follow it: where the ball goes, how fast, and
/// whether it was lofted.
/// </summary>
public class CCameraBallHitData
{
	public Vector3 m_vecBallDirection;
	public float m_fBallSpeed;
	public bool m_bIsLofted;

	public CCameraBallHitData(Vector3 a_vecBallDirection, float a_fBallSpeed, bool a_bIsLofted)
	{
		m_vecBallDirection = a_vecBallDirection;
		m_fBallSpeed = a_fBallSpeed;
		m_bIsLofted = a_bIsLofted;
	}
}
