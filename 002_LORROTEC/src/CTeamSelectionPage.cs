/*
 * Stores the chosen team as an int in CGameSettings.SelectedTeam, then notifies GameFSM.
 */
using UnityEngine;
using LORROTEC;

public class CTeamSelectionPage : CUIPage {

	public void OnTeamSelection(CGameSettings.ETeams a_Team)
	{
		CLog.Println("selected team is " + a_Team.ToString());
		CGameSettings.SelectedTeam = (int)a_Team;
		GameFSM.TeamSelectionCallBack();
	}

	public void OnBackButtonClick()
	{
		GameFSM.TeamSelectionBackCallBack();
	}
}
