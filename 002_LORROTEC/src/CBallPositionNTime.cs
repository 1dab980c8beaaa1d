using UnityEngine;

/// <summary>
/// One sample of a ball trajectory: where the ball is at a time counted from its release.
/// </summary>
public class CBallPositionNTime
{
	public Vector3 m_position;
	public float m_time;

	public CBallPositionNTime(Vector3 a_position, float a_time)
	{
		m_position = a_position;
		m_time = a_time;
	}
}
