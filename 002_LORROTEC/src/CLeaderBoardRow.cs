using UnityEngine;

/// <summary>
/// A row of the leaderboard: the team's rank, name and score, and the button that reports the team's
/// name as abusive.
/// </summary>
public class CLeaderBoardRow : MonoBehaviour
{
	#region PUBLIC_VARIABLES

	public UILabel m_RankLabel;
	public UILabel m_TeamNameLabel;
	public UILabel m_ScoreLabel;

	#endregion

	#region DATA_MEMBERS

	private int m_TeamId;

	#endregion

	#region METHODS

	/// <summary>The team is known on the board by its rank.</summary>
	public void SetData(int a_Rank, string a_TeamName, int a_Score)
	{
		m_TeamId = a_Rank;
		m_RankLabel.text = a_Rank.ToString();
		m_TeamNameLabel.text = a_TeamName;
		m_ScoreLabel.text = a_Score.ToString();
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnReportButtonClicked(string a_Reason)
	{
		CGameFSM.Instance.OnLeaderBoardReportTeamNameClicked(m_TeamId, m_TeamNameLabel.text, a_Reason);
	}

	#endregion
}
