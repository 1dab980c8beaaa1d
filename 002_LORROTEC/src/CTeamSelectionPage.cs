using UnityEngine;
using LORROTEC;

public class CTeamSelectionPage : CUIPage {

	public void OnTeamSelection(CGameSettings.ETeams m_type)
	{
		CLog.Println("selected team is " + m_type.ToString());
		// The team is stored as its integer enum value.
		CGameSettings.SelectedTeam = (int)m_type;
		GameFSM.TeamSelectionCallBack();
	}

	public void OnBackButtonClick()
	{
		GameFSM.TeamSelectionBackCallBack();
	}
}
