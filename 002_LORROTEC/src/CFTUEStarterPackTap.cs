using System;
using UnityEngine;

/// <summary>
/// The first screen of the starter pack the new player is given: a closed pack to tap. The tap is handed to the listener CGameFSM sets (SetListener), which grants the cards and opens the pack.
/// </summary>
public class CFTUEStarterPackTap : CUIPage
{
	#region DATA_MEMBERS

	private Action m_Listener;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.FTUE_STARTER_PACK_TAP;
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Sets what the page's button does; a later call replaces the earlier listener.
	/// </summary>
	public void SetListener(Action a_Listener)
	{
		m_Listener = a_Listener;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnTapToOpenClicked()
	{
		if (m_Listener == null)
		{
			DebugUtils.Warning("CFTUEStarterPackTap : no listener set");
			return;
		}
		m_Listener();
	}

	#endregion
}
