/*
 * Positions the match camera every late update by state: a fixed batting or bowling view, an
 * offset from the bowler aimed at the striker's crease, a point behind and above the ball, or an
 * orbit for the cup ceremony. Offsets and distances are static CCameraSetting values, and the
 * camera transform and hit data come from the handler passed to the constructor.
 */
using UnityEngine;

/// <summary>
/// A state of the in-match camera: the fixed view for the side the player is on, following the
/// bowler's run-up, following the ball after the shot (or a keeper's miss), and circling the
/// winners at the cup ceremony. The camera is placed every late update.
/// </summary>
public class CCameraState : CGameplayState<CCameraState.StateEvents>
{
	#region StateEvents
	public enum StateEvents
	{
		CameraIdleState = 0,
		CameraBowlerFollowState,
		CameraBallFollowState,
		CameraCupCeremonyState
	}
	#endregion

	private readonly CCameraModuleHandler m_CameraModuleHandler;

	public CCameraState(CCameraModuleHandler a_CameraModuleHandler)
	{
		m_CameraModuleHandler = a_CameraModuleHandler;
	}

	public override void LateGameUpdate(float a_fDeltaTime)
	{
		base.LateGameUpdate(a_fDeltaTime);
		Transform _camera = m_CameraModuleHandler.CameraTransform;
		if (_camera == null)
		{
			return;
		}
		switch (m_stateEvent)
		{
			case StateEvents.CameraIdleState:
				if (CGameSettings.IsPlayerBatting)
				{
					Place(_camera, CCameraSetting.m_BattingViewPosition, CCameraSetting.m_BattingViewLookAt);
				}
				else
				{
					Place(_camera, CCameraSetting.m_BowlingViewPosition, CCameraSetting.m_BowlingViewLookAt);
				}
				break;
			case StateEvents.CameraBowlerFollowState:
				CBowler _bowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
				if (_bowler != null)
				{
					Place(_camera, _bowler.transform.position + CCameraSetting.m_BowlerFollowOffset, CBatsmanModuleHandler.STRIKER_CREASE);
				}
				break;
			case StateEvents.CameraBallFollowState:
				GameObject _ball = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball;
				if (_ball != null)
				{
					// The hit direction is flattened onto the ground so the camera trails the ball
					// level: (3, 5, 4) becomes (3, 0, 4), normalized to (0.6, 0, 0.8). A ball hit
					// nearly straight up leaves almost zero, so world forward is used instead.
					Vector3 _direction = m_CameraModuleHandler.BallHitData != null ? m_CameraModuleHandler.BallHitData.m_vecBallDirection : Vector3.forward;
					_direction.y = 0f;
					Vector3 _behind = _direction.magnitude > 0.001f ? _direction.normalized : Vector3.forward;
					Place(_camera, _ball.transform.position - _behind * CCameraSetting.m_BallFollowDistance + Vector3.up * CCameraSetting.m_BallFollowHeight, _ball.transform.position);
				}
				break;
			case StateEvents.CameraCupCeremonyState:
				// At 30 degrees per second, 3 seconds in the state gives 90 degrees, so Sin 1 and
				// Cos 0 put the camera at (radius, height, 0).
				float _angle = m_fTimeInState * CCameraSetting.m_CupCeremonyDegreesPerSecond * Mathf.Deg2Rad;
				Vector3 _orbit = new Vector3(Mathf.Sin(_angle), 0f, Mathf.Cos(_angle)) * CCameraSetting.m_CupCeremonyRadius;
				Place(_camera, _orbit + Vector3.up * CCameraSetting.m_CupCeremonyHeight, Vector3.up);
				break;
		}
	}

	/// <summary>
	/// Position is set first because LookAt aims from the camera's current position.
	/// </summary>
	private static void Place(Transform a_Camera, Vector3 a_vecPosition, Vector3 a_vecLookAt)
	{
		a_Camera.position = a_vecPosition;
		a_Camera.LookAt(a_vecLookAt);
	}
}
