using System;
using UnityEngine;

/// <summary>
/// The second screen of the starter pack: the opened pack. Its button is handed to the listener CGameFSM sets (SetListener), which takes the player to the main menu.
/// </summary>
public class CFTUEStarterPackOpen : CUIPage
{
	#region DATA_MEMBERS

	private Action m_Listener;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.FTUE_STARTER_PACK_OPEN;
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

	public void OnOpenClicked()
	{
		if (m_Listener == null)
		{
			DebugUtils.Warning("CFTUEStarterPackOpen : no listener set");
			return;
		}
		m_Listener();
	}

	#endregion
}
