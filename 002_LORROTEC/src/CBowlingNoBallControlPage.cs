/// <summary>
/// The controls while the player's delivery is on its way: none but the HUD's.
/// </summary>
public class CBowlingNoBallControlPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.BOWLING_NO_BALL_CONTROL;
	}

	#endregion
}
