using UnityEngine;

/// <summary>
/// The batting controls: the player's swipe plays the shot, in the swiped direction.
/// </summary>
public class CBattingControlPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.BATTING_CONTROL_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// A swipe on the screen: x right, y up towards the bowler.
	/// </summary>
	public void OnSwipe(Vector3 a_vDirectionalSwipe)
	{
		GameFSM.OnShotTappedForBatting(a_vDirectionalSwipe);
	}

	#endregion
}
