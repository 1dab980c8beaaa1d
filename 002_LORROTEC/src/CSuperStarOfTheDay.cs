using UnityEngine;

/// <summary>
/// The "superstar of the day" popup shown over the main menu when it opens (or after the sale
/// popup). Close takes it off the screen.
/// </summary>
public class CSuperStarOfTheDay : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.SUPERSTAR_OF_THE_DAY;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnCloseButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.SUPERSTAR_OF_THE_DAY);
	}

	#endregion
}
