using UnityEngine;

/// <summary>
/// A ball launched from a point: its direction on the ground (x across the pitch, y along it), the
/// elevation above the ground in degrees and the speed. The batting shot and the fielding AI's
/// prediction both read it.
/// </summary>
public class CProjectileDataWithDirectionElevation
{
	#region Fields
	public Vector3 m_vecStartPosition;
	public Vector2 m_vecDirection;
	public float m_fElevation;
	public float m_fSpeed;
	public bool m_bIsGroundShot;
	#endregion

	public CProjectileDataWithDirectionElevation(Vector3 a_vecStartPosition, Vector2 a_vecDirection, float a_fElevation, float a_fSpeed, bool a_bIsGroundShot)
	{
		m_vecStartPosition = a_vecStartPosition;
		// The direction is kept at unit length, so the speed alone says how fast the ball goes.
		float _length = a_vecDirection.magnitude;
		m_vecDirection = _length > 0.0001f ? a_vecDirection / _length : new Vector2(0f, -1f);
		m_fElevation = a_fElevation;
		m_fSpeed = a_fSpeed;
		m_bIsGroundShot = a_bIsGroundShot;
	}

	/// <summary>
	/// The launch velocity in the world: the ground direction (x, 0, y) tilted up by the elevation.
	/// </summary>
	public Vector3 InitialVelocity
	{
		get
		{
			float _rad = m_fElevation * Mathf.Deg2Rad;
			float _horizontal = m_fSpeed * Mathf.Cos(_rad);
			return new Vector3(m_vecDirection.x * _horizontal, m_fSpeed * Mathf.Sin(_rad), m_vecDirection.y * _horizontal);
		}
	}
}
