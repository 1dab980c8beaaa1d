using UnityEngine;

/// <summary>
/// The leaderboard screen, opened from the main menu or the profile; back returns there.
/// </summary>
public class CLeaderBoardPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.LEADER_BOARD_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnBackButtonPressed()
	{
		GameFSM.OnLeaderBoardBackClicked();
	}

	#endregion
}
