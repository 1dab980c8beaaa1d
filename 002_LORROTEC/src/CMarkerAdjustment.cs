using UnityEngine;

/// <summary>
/// Sits on the bowling marker. The player drags the marker to where the ball should pitch; this
/// keeps it on the pitch, between the creases and within the pitch's width.
/// </summary>
public class CMarkerAdjustment : MonoBehaviour
{
	void LateUpdate()
	{
		transform.position = ClampToPitch(transform.position);
	}

	/// <summary>a_vecPosition brought onto the part of the pitch a ball can pitch on, at ground level.</summary>
	public static Vector3 ClampToPitch(Vector3 a_vecPosition)
	{
		return new Vector3(
			Mathf.Clamp(a_vecPosition.x, -CBowlingModuleHandler.PITCH_HALF_WIDTH, CBowlingModuleHandler.PITCH_HALF_WIDTH),
			0f,
			Mathf.Clamp(a_vecPosition.z, CBowlingModuleHandler.PITCH_NEAREST_Z, CBowlingModuleHandler.PITCH_FURTHEST_Z));
	}
}
