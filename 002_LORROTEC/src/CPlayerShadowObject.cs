using UnityEngine;

public class CPlayerShadowObject : CObjectBehaviour {

	public CGameSettings.EShadowDirection m_ShadowDirection;

	private Vector3 m_TargetPosition;
	private Vector3 m_LookAtDirection;
	private Vector3 m_TargetOffset;
	private GameObject m_TempObject;

	// Use this for initialization
	protected override void OnStart ()
	{
		// Keeps the CObjectBehaviour start-up steps, which are skipped if this call is removed.
		base.OnStart ();
	}

	// Update is called once per frame
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
	}
}
