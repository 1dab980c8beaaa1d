using UnityEngine;

/// <summary>
/// Base of the game's behaviours. The engine's Start runs DoStart once; the updates are not driven by
/// the engine but by the owner of the object (CGameFSM drives CGameManager, which drives the managers
/// and CUIManager), through GameUpdate, LateGameUpdate and FixGameUpdate. OnStop runs when the object
/// is disabled or destroyed after it started.
/// </summary>
public class CObjectBehaviour : MonoBehaviour
{
	#region datamember's

	private bool m_bStarted = false;

	#endregion

	#region Unity Function's

	void Start()
	{
		DoStart();
	}

	void OnDisable()
	{
		DoStop();
	}

	#endregion

	#region Public Functions

	public virtual void DoStart()
	{
		if (m_bStarted)
		{
			return;
		}
		m_bStarted = true;
		OnStart();
	}

	public void DoStop()
	{
		if (!m_bStarted)
		{
			return;
		}
		m_bStarted = false;
		OnStop();
	}

	public void GameUpdate(float a_fDeltaTime)
	{
		OnGameUpdate(a_fDeltaTime);
	}

	public void LateGameUpdate(float a_fDeltaTime)
	{
		OnLateGameUpdate(a_fDeltaTime);
	}

	public void FixGameUpdate(float a_fDeltaTime)
	{
		OnFixGameUpdate(a_fDeltaTime);
	}

	#endregion

	#region Implimentation

	protected virtual void OnStart()
	{
	}

	protected virtual void OnStop()
	{
	}

	protected virtual void OnGameUpdate(float a_fDeltaTime)
	{
	}

	protected virtual void OnLateGameUpdate(float a_fDeltaTime)
	{
	}

	protected virtual void OnFixGameUpdate(float a_fDeltaTime)
	{
	}

	#endregion
}
