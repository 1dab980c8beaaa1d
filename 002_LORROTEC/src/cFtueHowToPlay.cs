using UnityEngine;

/// <summary>
/// The how-to-play tutorial opened from the main menu in place of the menu
/// (CMainMenuPage.HowToPlayButtonClicked); its skip/back button puts the main menu back.
/// </summary>
public class cFtueHowToPlay : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.HOW_TO_PLAY;
	}

	#endregion

	#region BUTTON HANDLERS

	public void onClickButtonSkip_Back()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.HOW_TO_PLAY);
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.MAIN_MENU_PAGE, null);
	}

	#endregion
}
