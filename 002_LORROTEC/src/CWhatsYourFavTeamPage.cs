using UnityEngine;

/// <summary>
/// Asks the player for his favourite team the first time he plays a quick match (or the Batting Star
/// mode); CGameFSM.HomeTeamSelected stores it for the mode being played.
/// </summary>
public class CWhatsYourFavTeamPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WHATS_YOUR_FAV_TEAM_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// a_TeamID is the team id (1 to CGameSettings.TOTAL_TEAMS).
	/// </summary>
	public void OnTeamSelected(int a_TeamID)
	{
		if (a_TeamID < 1 || a_TeamID > CGameSettings.TOTAL_TEAMS)
		{
			DebugUtils.Warning("CWhatsYourFavTeamPage : no team " + a_TeamID);
			return;
		}
		GameFSM.HomeTeamSelected(a_TeamID);
	}

	public void OnBackButtonClicked()
	{
		GameFSM.OnHomeTeamSelectBackClick();
	}

	#endregion
}
