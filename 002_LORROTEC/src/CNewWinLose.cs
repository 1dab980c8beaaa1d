using UnityEngine;

/// <summary>
/// The "you won / you lost" screen at the end of a match: who won and by how much; skip goes on to
/// the score card.
/// </summary>
public class CNewWinLose : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_ResultLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.RESULT_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart();
		m_ResultLabel.text = GameFSM.MatchScoreManager.GetResultText();
	}

	#endregion

	#region BUTTON HANDLERS

	public virtual void ResultClickSkipCallback()
	{
		GameFSM.ResultClickSkipCallback();
	}

	#endregion
}
