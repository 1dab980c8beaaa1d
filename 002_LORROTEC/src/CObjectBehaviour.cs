using UnityEngine;

/// <summary>
/// Base of the game's behaviours. Neither the start nor the updates come from the engine: the owner of
/// the object drives them (CGameFSM starts CGameManager, which starts and updates the managers and
/// CUIManager; CUIManager starts and stops the pages it adds and removes) through DoStart, DoStop,
/// GameUpdate, LateGameUpdate and FixGameUpdate.
/// </summary>
public class CObjectBehaviour : MonoBehaviour
{
	#region datamember's

	private bool m_bStarted = false;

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
