using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Predicts where a struck ball is at any time after the shot: flights under gravity, bounces that
/// lose height and pace, then a roll that slows to rest. The whole path is worked out once in
/// SetPredictionParameters, so GetBallPositionByTime is cheap enough to sample every step.
/// </summary>
public class CPredictProjectile
{
	#region Constants
	public const float GRAVITY = 9.81f;
	public const float RESTITUTION = 0.5f;
	public const float GROUND_FRICTION = 0.25f;
	/// <summary>Below this upward speed after a bounce the ball no longer leaves the ground.</summary>
	private const float MIN_BOUNCE_SPEED = 1.0f;
	private const float ROLL_DECELERATION = 3.0f;
	private const int MAX_BOUNCES = 12;
	#endregion

	/// <summary>
	/// One piece of the path: from m_fStartTime the ball flies (or rolls) from m_vecStart with
	/// m_vecVelocity.
	/// </summary>
	private class CSegment
	{
		public float m_fStartTime;
		public Vector3 m_vecStart;
		public Vector3 m_vecVelocity;
		public bool m_bRolling;
	}

	private readonly List<CSegment> m_lstSegments = new List<CSegment>();

	#region Prediction
	public void SetPredictionParameters(CProjectileDataWithDirectionElevation a_shot)
	{
		m_lstSegments.Clear();
		if (a_shot == null)
		{
			DebugUtils.Log("CPredictProjectile :: SetPredictionParameters() no shot given");
			return;
		}

		float _time = 0f;
		Vector3 _start = a_shot.m_vecStartPosition;
		if (_start.y < 0f)
		{
			_start.y = 0f;
		}
		Vector3 _velocity = a_shot.InitialVelocity;

		for (int i = 0; i < MAX_BOUNCES; i++)
		{
			// A ball on the ground that is not going up any more rolls from here.
			if (_start.y <= 0f && _velocity.y < MIN_BOUNCE_SPEED)
			{
				break;
			}
			m_lstSegments.Add(new CSegment { m_fStartTime = _time, m_vecStart = _start, m_vecVelocity = _velocity, m_bRolling = false });

			float _flightTime = GetTimeToGround(_start.y, _velocity.y);
			Vector3 _landing = GetFlightPosition(_start, _velocity, _flightTime);
			_landing.y = 0f;
			_velocity = GetVelocityAfterBounce(_start, _landing, _velocity, GROUND_FRICTION, RESTITUTION);
			_time += _flightTime;
			_start = _landing;
		}

		Vector3 _rollVelocity = new Vector3(_velocity.x, 0f, _velocity.z);
		m_lstSegments.Add(new CSegment { m_fStartTime = _time, m_vecStart = new Vector3(_start.x, 0f, _start.z), m_vecVelocity = _rollVelocity, m_bRolling = true });
	}

	/// <summary>
	/// Where the ball is a_fTime seconds after the shot. Before any prediction it is at the origin.
	/// </summary>
	public Vector3 GetBallPositionByTime(float a_fTime)
	{
		if (m_lstSegments.Count == 0)
		{
			return Vector3.zero;
		}
		CSegment _segment = m_lstSegments[0];
		for (int i = 1; i < m_lstSegments.Count; i++)
		{
			if (m_lstSegments[i].m_fStartTime > a_fTime)
			{
				break;
			}
			_segment = m_lstSegments[i];
		}
		float _t = Mathf.Max(0f, a_fTime - _segment.m_fStartTime);
		if (_segment.m_bRolling)
		{
			return GetRollPosition(_segment.m_vecStart, _segment.m_vecVelocity, _t);
		}
		return GetFlightPosition(_segment.m_vecStart, _segment.m_vecVelocity, _t);
	}
	#endregion

	#region Physics
	/// <summary>
	/// The velocity of a ball just after it bounces at a_endPos, having flown there from a_startPos
	/// with a_initialVeclocity: the downward speed at landing comes back up scaled by the
	/// restitution, and the pace along the ground is cut by the friction.
	/// </summary>
	public static Vector3 GetVelocityAfterBounce(Vector3 a_startPos, Vector3 a_endPos, Vector3 a_initialVeclocity, float a_friction, float a_restitution)
	{
		Vector3 _groundVelocity = new Vector3(a_initialVeclocity.x, 0f, a_initialVeclocity.z);
		Vector3 _groundDistance = new Vector3(a_endPos.x - a_startPos.x, 0f, a_endPos.z - a_startPos.z);
		float _flightTime;
		if (_groundVelocity.magnitude > 0.0001f)
		{
			_flightTime = _groundDistance.magnitude / _groundVelocity.magnitude;
		}
		else
		{
			_flightTime = GetTimeToGround(a_startPos.y - a_endPos.y, a_initialVeclocity.y);
		}
		float _verticalAtLanding = a_initialVeclocity.y - GRAVITY * _flightTime;
		float _keep = Mathf.Clamp01(1f - a_friction);
		return new Vector3(a_initialVeclocity.x * _keep, Mathf.Abs(_verticalAtLanding) * a_restitution, a_initialVeclocity.z * _keep);
	}

	/// <summary>
	/// Time for a ball at height a_fHeight going up at a_fVerticalSpeed to reach the ground.
	/// </summary>
	public static float GetTimeToGround(float a_fHeight, float a_fVerticalSpeed)
	{
		float _height = Mathf.Max(0f, a_fHeight);
		return (a_fVerticalSpeed + Mathf.Sqrt(a_fVerticalSpeed * a_fVerticalSpeed + 2f * GRAVITY * _height)) / GRAVITY;
	}

	public static Vector3 GetFlightPosition(Vector3 a_vecStart, Vector3 a_vecVelocity, float a_fTime)
	{
		return a_vecStart + a_vecVelocity * a_fTime + Vector3.down * (0.5f * GRAVITY * a_fTime * a_fTime);
	}

	private static Vector3 GetRollPosition(Vector3 a_vecStart, Vector3 a_vecVelocity, float a_fTime)
	{
		float _speed = a_vecVelocity.magnitude;
		if (_speed < 0.0001f)
		{
			return a_vecStart;
		}
		float _t = Mathf.Min(a_fTime, _speed / ROLL_DECELERATION);
		float _distance = _speed * _t - 0.5f * ROLL_DECELERATION * _t * _t;
		return a_vecStart + a_vecVelocity.normalized * _distance;
	}
	#endregion
}
