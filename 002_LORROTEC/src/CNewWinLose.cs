using UnityEngine;

/// <summary>
/// The "you won / you lost" screen at the end of a match; skip goes on to the score card.
/// </summary>
public class CNewWinLose : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.RESULT_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	public void ResultClickSkipCallback()
	{
		GameFSM.ResultClickSkipCallback();
	}

	#endregion
}
