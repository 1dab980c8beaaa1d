using UnityEngine;

/// <summary>
/// The bowling controls: the player drags the marker to where the ball should pitch, then bowls.
/// </summary>
public class CBowlingControlPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.BOWLING_CONTROL_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// The marker dragged to a point of the ground.
	/// </summary>
	public void OnMarkerDragged(Vector3 a_vecPosition)
	{
		GameFSM.GetMarkerObject().transform.position = a_vecPosition;
	}

	public void OnBowlButtonClicked()
	{
		GameFSM.BowlingInputDone();
	}

	#endregion
}
