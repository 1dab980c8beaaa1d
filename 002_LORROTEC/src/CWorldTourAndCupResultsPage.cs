using UnityEngine;

/// <summary>
/// The result of a world tour or World Cup match, and where to go next: on, the score card, the rank
/// table, team management or the store.
/// </summary>
public class CWorldTourAndCupResultsPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_ResultLabel;
	public GameObject m_WinObject;
	public GameObject m_LoseObject;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_TOUR_CUP_RESULTS_PAGE;
	}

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

	public void OnNextButtonClicked()
	{
		GameFSM.WorldTourResultsNext();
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
