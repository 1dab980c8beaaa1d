using System.Linq;
using UnityEngine;

/// <summary>
/// The score card: each innings' runs, wickets and overs, its batsmen's runs (balls) and its
/// bowlers' overs-runs-wickets. Reached after a match it goes on (next/skip); opened from the pause
/// menu or the results it goes back there, so its callers show the button that fits.
/// </summary>
public class CScorePage : CUIPage
{
	#region PUBLIC_VARIABLES

	public GameObject m_BackButton;
	public GameObject m_NextButton;
	public UILabel m_FirstInningsLabel;
	public UILabel m_SecondInningsLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.SCORE_CARD_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart();
		CMatchScoreManager _score = GameFSM.MatchScoreManager;
		m_FirstInningsLabel.text = GetInningsCard(_score, _score.Innings[0]);
		m_SecondInningsLabel.text = GetInningsCard(_score, _score.Innings[1]);
	}

	#endregion

	#region METHODS

	/// <summary>The card of one innings; empty for an innings not started.</summary>
	private string GetInningsCard(CMatchScoreManager a_Score, CMatchScoreManager.CInningsScore a_Innings)
	{
		CMatchDataVO _batting = a_Innings.m_BattingTeam;
		if (_batting == null)
		{
			return string.Empty;
		}
		CMatchDataVO _bowling = _batting == a_Score.m_UserMatchData ? a_Score.m_OpponentMatchData : a_Score.m_UserMatchData;
		string _card = _batting.m_strTeamName + " " + a_Innings.m_iRuns + "/" + a_Innings.m_iWickets + " (" + CMatchScoreManager.GetOvers(a_Innings.m_iLegalBalls) + " overs)";
		foreach (CMatchPlayerDataVO _batsman in _batting.m_TeamData.Where(aPlayer => aPlayer.m_iBallsFaced > 0 || aPlayer.m_iRuns > 0))
		{
			_card += "\n" + _batsman.ModelPlayer.m_strPlayerName + " " + _batsman.m_iRuns + " (" + _batsman.m_iBallsFaced + ")";
		}
		foreach (CMatchPlayerDataVO _bowler in _bowling.m_TeamData.Where(aPlayer => aPlayer.m_iBallsBowled > 0 || aPlayer.m_iRunsConceded > 0))
		{
			_card += "\n" + _bowler.ModelPlayer.m_strPlayerName + " " + CMatchScoreManager.GetOvers(_bowler.m_iBallsBowled) + "-" + _bowler.m_iRunsConceded + "-" + _bowler.m_iWickets;
		}
		return _card;
	}

	public void ActiveBackButton(bool a_Active)
	{
		m_BackButton.SetActive(a_Active);
	}

	public void ActiveNextButton(bool a_Active)
	{
		m_NextButton.SetActive(a_Active);
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnBackButtonClicked()
	{
		GameFSM.OnScoreBackClick();
	}

	/// <summary>
	/// Next (and skip) go on from the score card.
	/// </summary>
	public void OnClickSkip()
	{
		GameFSM.ScoreClickSkipCallback();
	}

	#endregion
}
