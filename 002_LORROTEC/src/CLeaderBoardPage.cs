using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leaderboard screen, opened from the main menu or the profile: the teams' scores that
/// ScoreManager keeps on the server, highest first, a row each (CLeaderBoardRow); back returns there.
/// </summary>
public class CLeaderBoardPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public GameObject m_Grid;
	public GameObject m_GridItem;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.LEADER_BOARD_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart();
		Singleton<ScoreManager>.Instance.LoadScores(ShowScores);
	}

	#endregion

	#region METHODS

	private void ShowScores(List<KeyValuePair<string, int>> a_Scores)
	{
		foreach (CLeaderBoardRow t_Row in m_Grid.GetComponentsInChildren<CLeaderBoardRow>(true))
		{
			Destroy(t_Row.gameObject);
		}
		for (int i = 0; i < a_Scores.Count; i++)
		{
			NGUITools.AddChild(m_Grid, m_GridItem).GetComponent<CLeaderBoardRow>().SetData(i + 1, a_Scores[i].Key, a_Scores[i].Value);
		}
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnBackButtonPressed()
	{
		GameFSM.OnLeaderBoardBackClicked();
	}

	#endregion
}
