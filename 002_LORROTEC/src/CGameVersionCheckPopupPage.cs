using UnityEngine;

/// <summary>
/// Told by CMasterTables that this version of the game is too old to play on: it shows why, and its
/// only button closes the game so the player can install the new version.
/// </summary>
public class CGameVersionCheckPopupPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_TitleLabel;
	public UILabel m_MessageLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.GAME_VERSION_CHECK_POPUP;
	}

	#endregion

	#region METHODS

	public void ShowPopUp(string a_Message, string a_Title)
	{
		m_MessageLabel.text = a_Message;
		m_TitleLabel.text = a_Title;
		DebugUtils.Log("Popup " + m_PageId + ": " + a_Title + " - " + a_Message, (int)DebugLev.INFO, DebugCategory.ALL);
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnOkButtonClicked()
	{
		GameFSM.OnGameQuit();
	}

	#endregion
}
