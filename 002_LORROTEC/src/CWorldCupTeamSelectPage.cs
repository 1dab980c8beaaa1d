using UnityEngine;

/// <summary>
/// Picks the team the player leads through the World Cup.
/// </summary>
public class CWorldCupTeamSelectPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_SelectedTeamLabel;

	#endregion

	#region DATA_MEMBERS

	private int m_SelectedTeamID = 1;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_CUP_TEAM_SELECT_PAGE;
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
			return;
		}
		m_SelectedTeamID = a_TeamID;
		m_SelectedTeamLabel.text = CGameSettings.TeamName[a_TeamID - 1, 0];
	}

	public void OnContinueClicked()
	{
		GameFSM.OnWorldCupTeamSelectContinueClicked(m_SelectedTeamID);
	}

	public void OnBackButtonClicked()
	{
		GameFSM.OnWorldCupTeamSelectBackClicked();
	}

	#endregion
}
