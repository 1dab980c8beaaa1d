using UnityEngine;

/// <summary>
/// The HUD over the match: the score, the pause button, the bowler's speed panel that pops up after a
/// delivery, and two debug read-outs (the shot's region and grid, the fielder's catch chance). CGameFSM hides it
/// while the game is paused.
/// </summary>
public class CInGameScoreHudPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public GameObject m_PauseButton;

	/// <summary>
	/// The bowler's speed panel; it grows into view after each delivery.
	/// </summary>
	public GameObject m_BowlerSpeedPanel;
	public float m_BowlerSpeedTweenTime = 0.25f;

	public UILabel m_ScoreLabel;
	public UILabel m_RegionLabel;
	public UILabel m_GridLabel;
	public UILabel m_FielderCatchLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.INGAME_SCORE_HUD_PAGE;
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Shows the bowler's speed panel, growing it from nothing to full size.
	/// </summary>
	public void EnableTweenForBowlerSpeedPanel()
	{
		NGUITools.SetActive(m_BowlerSpeedPanel, true);
		m_BowlerSpeedPanel.transform.localScale = Vector3.zero;
		TweenScale.Begin(m_BowlerSpeedPanel, m_BowlerSpeedTweenTime, Vector3.one);
	}

	public void OnGamePaused()
	{
		NGUITools.SetActive(m_PauseButton, false);
	}

	public void OnGameResumed()
	{
		NGUITools.SetActive(m_PauseButton, true);
	}

	/// <summary>
	/// The batting side's score.
	/// </summary>
	public void SetScore(string a_Score)
	{
		m_ScoreLabel.text = a_Score;
	}

	/// <summary>
	/// Debug read-out of where the shot went.
	/// </summary>
	public void SetRegionAndGrid(string a_Region, string a_Grid)
	{
		m_RegionLabel.text = a_Region;
		m_GridLabel.text = a_Grid;
	}

	/// <summary>
	/// Debug read-out of the fielder's catching skill and the value it was tested against.
	/// </summary>
	public void SetFielderCatchData(float a_Catching, float a_Value)
	{
		m_FielderCatchLabel.text = "Catching: " + a_Catching.ToString("0.00") + " Value: " + a_Value.ToString("0.00");
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnPauseButtonClicked()
	{
		GameFSM.OnPauseButtonClicked();
	}

	#endregion
}
