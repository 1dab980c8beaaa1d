/// <summary>
/// The main menu (MAINMENU_STATE): shows MAIN_MENU_PAGE and, once the page is there, fills its top bar
/// and the user's daily objectives.
/// </summary>
public class CMainMenuState : CGameState
{
	#region Public Functions

	public override void OnEnter()
	{
		base.OnEnter();
		UIManager.AddPage(CUIPage.EUIPageId.MAIN_MENU_PAGE, OnMainMenuPageCreated);
	}

	/// <summary>
	/// The first main menu after the start reports the launch time (CMainMenuPage reads
	/// IsComingFromNetworkLoading); later visits are no longer the launch.
	/// </summary>
	public override void OnExit()
	{
		base.OnExit();
		m_GameFSM.IsComingFromNetworkLoading = false;
		UIManager.RemovePage(CUIPage.EUIPageId.MAIN_MENU_PAGE);
	}

	#endregion

	#region Implimentation

	private void OnMainMenuPageCreated(CUIPage a_Page)
	{
		CMainMenuPage l_MainMenuPage = a_Page as CMainMenuPage;
		if (l_MainMenuPage != null)
		{
			l_MainMenuPage.SetUpMainMenu(CUserProfileRC.Instance.UserObjectivesData, CAchievementAndObjectiveManager.Instance.GetListOfDailyObjectives());
		}
	}

	#endregion
}
