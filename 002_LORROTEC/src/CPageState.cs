/// <summary>
/// A state of the game's machine that is one screen: entering it shows its page, leaving it removes
/// the page. The page is set on the component beside the event (m_PageId), so one class serves every
/// such screen, for example LOGIN_STATE with LOGIN_PAGE or TOSS_STATE with TossSelectionPage.
/// </summary>
public class CPageState : CGameState
{
	#region datamember's

	/// <summary>
	/// The page this state shows (set on the component).
	/// </summary>
	public CUIPage.EUIPageId m_PageId;

	#endregion

	#region Public Functions

	public override void OnEnter()
	{
		base.OnEnter();
		UIManager.AddPage(m_PageId);
	}

	public override void OnExit()
	{
		base.OnExit();
		UIManager.RemovePage(m_PageId);
	}

	#endregion
}
