using UnityEngine;

/// <summary>
/// The score card. Reached after a match it goes on (next/skip); opened from the pause menu or the
/// results it goes back there, so its callers show the button that fits.
/// </summary>
public class CScorePage : CUIPage
{
	#region PUBLIC_VARIABLES

	public GameObject m_BackButton;
	public GameObject m_NextButton;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.SCORE_CARD_PAGE;
	}

	#endregion

	#region METHODS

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
