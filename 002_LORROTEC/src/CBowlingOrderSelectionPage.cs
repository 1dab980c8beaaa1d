/// <summary>
/// At an over's end: the player picks the bowler of the next over.
/// </summary>
public class CBowlingOrderSelectionPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.BOWLING_ORDER_SELECTION_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnBowlerSelected(int a_BowlerId)
	{
		GameFSM.OnBowlerSelectionByUser(a_BowlerId);
	}

	#endregion
}
