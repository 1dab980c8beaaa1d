using UnityEngine;

/// <summary>
/// The pause menu of a match: resume, view the score card, or quit. Quitting asks first
/// (m_QuitMatchPopUp); confirming leaves the match for the menus.
/// </summary>
public class CPauseMenuPage : CUIPage
{
	#region PUBLIC_VARIABLES

	/// <summary>
	/// The "quit this match?" confirmation.
	/// </summary>
	public GameObject m_QuitMatchPopUp;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.PAUSE_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart();
		m_QuitMatchPopUp.SetActive(false);
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnResumeButtonClicked()
	{
		m_QuitMatchPopUp.SetActive(false);
		GameFSM.OnResumeButtonClicked();
	}

	/// <summary>
	/// Shows the score card of the match so far.
	/// </summary>
	public void OnReplayButtonClicked()
	{
		GameFSM.OnReplayButtonClicked();
	}

	/// <summary>
	/// The pause menu's Quit button: asks for confirmation.
	/// </summary>
	public void OnQuitButtonClicked()
	{
		m_QuitMatchPopUp.SetActive(true);
	}

	/// <summary>
	/// The confirmation's No: back to the pause menu.
	/// </summary>
	public void OnQuitCancelClicked()
	{
		m_QuitMatchPopUp.SetActive(false);
	}

	/// <summary>
	/// Confirmed quit: the match ends unfinished and the game goes back to the menus.
	/// </summary>
	public void OnQuitToMenuButtonClicked()
	{
		m_QuitMatchPopUp.SetActive(false);
		CGameSettings.GameForceQuit = true;
		GameFSM.QuitToGame();
	}

	#endregion
}
