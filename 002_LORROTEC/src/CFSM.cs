using UnityEngine;

/// <summary>
/// Base of the game's state machines (CGameFSM, CWicketKeeperFSM). Each machine keeps its own typed
/// states and transitions; this base gives the hooks their owners call.
/// </summary>
public class CFSM : MonoBehaviour
{
	#region methods

	public virtual void Init()
	{
	}

	public virtual void GameUpdate(float a_fDeltaTime)
	{
	}

	public virtual void FixGameUpdate(float a_fDeltaTime)
	{
	}

	public virtual void LateGameUpdate(float a_fDeltaTime)
	{
	}

	#endregion
}
