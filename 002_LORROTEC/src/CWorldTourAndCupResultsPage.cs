using UnityEngine;

/// <summary>
/// The result of a world tour or World Cup match (the menu scene's RESULT_PAGE), and where to go next:
/// on, the score card, the rank table, team management or the store. The store and team management
/// come back to it (it stays up under them); the back key goes on, as Next does.
/// </summary>
public class CWorldTourAndCupResultsPage : CNewWinLose
{
	#region PUBLIC_VARIABLES

	public GameObject m_WinObject;
	public GameObject m_LoseObject;

	#endregion

	#region METHODS

	public void SetUpWorldTourResults(CWorldTourTeam.EMatchStatus a_Result, string a_ResultText)
	{
		m_ResultLabel.text = a_ResultText;
		NGUITools.SetActive(m_WinObject, a_Result == CWorldTourTeam.EMatchStatus.WIN);
		NGUITools.SetActive(m_LoseObject, a_Result == CWorldTourTeam.EMatchStatus.LOSE);
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// Next goes on; shown again over the store or team management, the results are left with them.
	/// </summary>
	public void OnNextButtonClicked()
	{
		CGameState t_State = GameFSM.CurrentState;
		GameFSM.WorldTourResultsNext();
		if (GameFSM.CurrentState != t_State)
		{
			CUIManager.Instance.RemovePage(m_PageId);
		}
	}

	public override void ResultClickSkipCallback()
	{
		OnNextButtonClicked();
	}

	public void OnScoreCardButtonClicked()
	{
		GameFSM.WorldTourResultsShowScoreCard();
	}

	public void OnRankTableButtonClicked()
	{
		GameFSM.WorldTourResultsRankTable();
	}

	public void OnManageTeamButtonClicked()
	{
		GameFSM.WorldTourResultsManageTeam();
	}

	public void OnStoreButtonClicked()
	{
		GameFSM.WorldTourResultsStore();
	}

	#endregion
}
