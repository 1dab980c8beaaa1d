using UnityEngine;

/// <summary>
/// The trophies (fixtures) of the season being played; picking one opens its fixtures. The whole
/// season can be cancelled from here.
/// </summary>
public class CWorldTourProgressionTrophySelectPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_SELECT_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// a_FixtureID is the id of the trophy's fixture.
	/// </summary>
	public void OnTrophySelected(int a_FixtureID)
	{
		GameFSM.WorldTourTrophySelect(a_FixtureID);
	}

	public void OnCancelTourClicked()
	{
		GameFSM.TrophySelectCancleTour();
	}

	public void OnBackButtonPressed()
	{
		GameFSM.TrophySelectBack();
	}

	#endregion
}
