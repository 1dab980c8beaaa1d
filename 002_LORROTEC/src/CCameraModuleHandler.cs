using System.Collections;
using UnityEngine;

/// <summary>
/// Module of the in-match camera: the camera on its rig, and the camera's state machine, which
/// places it for the current view every late update.
/// </summary>
public class CCameraModuleHandler : CBaseModuleHandler
{
	#region Fields & Properties
	private CGameplayFSM<CCameraState.StateEvents, CCameraState> m_CameraFSM;
	private GameObject m_CameraRig;
	private Camera m_InGameCamera;
	private CCameraBallHitData m_BallHitData;

	public Transform CameraTransform
	{
		get { return m_InGameCamera != null ? m_InGameCamera.transform : null; }
	}

	/// <summary>The shot the camera follows; null after a keeper's miss.</summary>
	public CCameraBallHitData BallHitData
	{
		get { return m_BallHitData; }
	}

	public CCameraState.StateEvents CurrentStateEvent
	{
		get { return m_CameraFSM.CurrentState != null ? m_CameraFSM.CurrentState.m_stateEvent : CCameraState.StateEvents.CameraIdleState; }
	}
	#endregion

	#region Unit Implimentation
	public override void Initialize()
	{
		base.Initialize();
		ModuleHandlerType = EModuleHandler.CameraModule;
		m_CameraFSM = new CGameplayFSM<CCameraState.StateEvents, CCameraState>("CameraFSM");
		foreach (CCameraState.StateEvents _event in System.Enum.GetValues(typeof(CCameraState.StateEvents)))
		{
			m_CameraFSM.AddTransition(new CCameraState(this), _event);
		}
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		m_CameraFSM.GameUpdate(a_fDeltaTime);
	}

	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		m_CameraFSM.LateGameUpdate(a_fDeltaTime);
	}

	public override IEnumerator SetupAvatar()
	{
		if (m_InGameCamera == null)
		{
			m_CameraRig = new GameObject("CameraRig");
			m_CameraRig.transform.parent = transform;
			GameObject _camera = new GameObject("InGameCamera");
			_camera.transform.parent = m_CameraRig.transform;
			m_InGameCamera = _camera.AddComponent<Camera>();
			CameraStateCheck();
		}
		yield return null;
	}

	public override IEnumerator SetupAvatarForNets()
	{
		return SetupAvatar();
	}

	public override void DestroyAvatar()
	{
		if (m_InGameCamera != null)
		{
			Destroy(m_InGameCamera.gameObject);
		}
		if (m_CameraRig != null)
		{
			Destroy(m_CameraRig);
		}
		m_InGameCamera = null;
		m_CameraRig = null;
	}
	#endregion

	#region States
	public void ChangeStateTo(CCameraState.StateEvents a_StateEvent)
	{
		m_CameraFSM.TransitionTo(a_StateEvent);
	}

	/// <summary>The fixed view of the side the player is on.</summary>
	public void CameraStateCheck()
	{
		m_BallHitData = null;
		ChangeStateTo(CCameraState.StateEvents.CameraIdleState);
	}

	/// <summary>After the shot (or a keeper's miss, with no shot data) the camera follows the ball, if switching is on.</summary>
	public void CameraBallBatHit(CCameraBallHitData a_BallHitData)
	{
		m_BallHitData = a_BallHitData;
		if (CCameraSetting.m_SwitchInGameCamera)
		{
			ChangeStateTo(CCameraState.StateEvents.CameraBallFollowState);
		}
	}

	/// <summary>
	/// Applies the player's camera choice: with switching turned off a camera that was following the
	/// play goes back to the fixed view.
	/// </summary>
	public void SetCamera()
	{
		if (!CCameraSetting.m_SwitchInGameCamera && CurrentStateEvent != CCameraState.StateEvents.CameraCupCeremonyState)
		{
			CameraStateCheck();
		}
		DebugUtils.Log("CCameraModuleHandler :: SetCamera() switching " + (CCameraSetting.m_SwitchInGameCamera ? "on" : "off"));
	}

	/// <summary>For the cup ceremony the camera leaves its rig and moves on its own in the world.</summary>
	public void ReParent()
	{
		if (m_InGameCamera != null)
		{
			m_InGameCamera.transform.SetParent(null, true);
		}
	}

	public void CleanUp()
	{
		CameraStateCheck();
	}
	#endregion
}
