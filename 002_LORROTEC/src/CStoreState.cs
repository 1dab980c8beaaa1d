/// <summary>
/// The store (STORE_STATE): shows STORE_PAGE. A caller that wants the store opened on a given tab
/// says so with SetDirectlyFor before the move; the choice holds for the next visit only. Opened as
/// the card deck management menu (CGameFSM.m_stateEventCardDeckManagement), it shows the inventory.
/// </summary>
public class CStoreState : CGameState
{
	#region enums

	/// <summary>
	/// The tab the store opens on; Normal leaves the store to open on its own first tab.
	/// </summary>
	public enum StartPage
	{
		Normal,
		Silver,
		Gold,
		Inventory
	}

	#endregion

	#region datamember's

	private StartPage m_eStartPage = StartPage.Normal;

	#endregion

	#region Public Functions

	public void SetDirectlyFor(StartPage a_eStartPage)
	{
		m_eStartPage = a_eStartPage;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		UIManager.AddPage(CUIPage.EUIPageId.STORE_PAGE, OnStorePageCreated);
	}

	public override void OnExit()
	{
		base.OnExit();
		m_eStartPage = StartPage.Normal;
		UIManager.RemovePage(CUIPage.EUIPageId.STORE_PAGE);
	}

	#endregion

	#region Implimentation

	/// <summary>
	/// The page has started on its own first tab; a tab asked for with SetDirectlyFor replaces it, and
	/// so does the user's inventory when the store was opened as the card deck management menu.
	/// </summary>
	private void OnStorePageCreated(CUIPage a_Page)
	{
		CStorePage_new l_StorePage = a_Page as CStorePage_new;
		if (l_StorePage != null)
		{
			if (m_eStartPage != StartPage.Normal)
			{
				l_StorePage.SetupInitialPageSetup(GetStoreTab(m_eStartPage));
			}
			else if (m_GameFSM.m_stateEventCardDeckManagement == StateEvents.CardDeckManagementMenu)
			{
				l_StorePage.SetupInitialPageSetup(CStorePage_new.EStoreTabId.Inventory);
			}
			DebugUtils.Log("CStoreState : store opened on the " + l_StorePage.m_SelectedTabId + " tab");
		}
		m_eStartPage = StartPage.Normal;
	}

	private CStorePage_new.EStoreTabId GetStoreTab(StartPage a_eStartPage)
	{
		switch (a_eStartPage)
		{
			case StartPage.Silver:
				return CStorePage_new.EStoreTabId.Silver;
			case StartPage.Gold:
				return CStorePage_new.EStoreTabId.Gold;
			case StartPage.Inventory:
				return CStorePage_new.EStoreTabId.Inventory;
			default:
				return CStorePage_new.EStoreTabId.HotDeals;
		}
	}

	#endregion
}
