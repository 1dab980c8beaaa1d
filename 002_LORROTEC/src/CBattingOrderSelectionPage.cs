/// <summary>
/// After a wicket: the player picks who bats next (the indices of the striker and the non-striker
/// in the batting order), then Next.
/// </summary>
public class CBattingOrderSelectionPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.BATTING_ORDER_SELECTION_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnNextButtonClicked(int a_FirstIndex, int a_SecondIndex)
	{
		GameFSM.BattingSelectionNextButtonClicked(a_FirstIndex, a_SecondIndex);
	}

	#endregion
}
