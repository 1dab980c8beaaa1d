using UnityEngine;

/// <summary>
/// The events (World Domination Series) entry, shown in place of the main menu (CMainMenuPage.WdsButtonClicked);
/// back puts the main menu up again.
/// </summary>
public class CWDSEntryPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WDS_ENTRY_STATE;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnBackButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.WDS_ENTRY_STATE);
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.MAIN_MENU_PAGE, null);
	}

	#endregion
}
