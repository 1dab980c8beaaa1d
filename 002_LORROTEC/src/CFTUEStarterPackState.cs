/// <summary>
/// The starter pack of a user who has not had the first eleven cards (FTUE_STARTER_PACK): shows the
/// tap-to-open page (CGameFSM.OnRegisterOK); opening the pack grants the cards and the open page's
/// button takes the game to the main menu.
/// </summary>
public class CFTUEStarterPackState : CGameState
{
	#region Public Functions

	public override void OnEnter()
	{
		base.OnEnter();
		m_GameFSM.OnRegisterOK();
	}

	/// <summary>
	/// The open page is removed by its own button after the move to the main menu; the tap page is
	/// taken down here if the state is left before the pack was opened.
	/// </summary>
	public override void OnExit()
	{
		base.OnExit();
		UIManager.RemovePage(CUIPage.EUIPageId.FTUE_STARTER_PACK_TAP);
	}

	#endregion
}
