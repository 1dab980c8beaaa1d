using UnityEngine;

/// <summary>
/// The quick match menu: a match (ODI), practice nets, quick play, super over, bowl out, and the
/// daily objectives.
/// </summary>
public class CQuickMatchMainMenuPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.QUICK_MATCH_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnODIButtonClicked()
	{
		GameFSM.QuickMatchODIButonPressed();
	}

	public void OnNetsButtonClicked()
	{
		GameFSM.QuickMatchNetsButtonClicked();
	}

	public void OnQuickPlayButtonClicked()
	{
		GameFSM.QuickMatchQuickPlayButtonClicked();
	}

	public void OnSuperOverButtonClicked()
	{
		GameFSM.QuickMatchSuperOverButtonPressed();
	}

	public void OnBowlOutButtonClicked()
	{
		GameFSM.QuickMatchMainMenuPageBowlOutButtonPressed();
	}

	public void OnDailyObjectiveButtonClicked()
	{
		GameFSM.QuickMatchDailyObjectiveKeyPressed();
	}

	public void BackButtonPressed()
	{
		GameFSM.QuickMatcheBackButtonPressed();
	}

	#endregion
}
