using UnityEngine;

/// <summary>
/// The matches of the chosen trophy; play goes on to picking the team for the next match.
/// </summary>
public class CWorldTourProgressionTrophyFixturesPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_FIXTURES_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnPlayButtonClicked()
	{
		GameFSM.WorldTourTrophyFixturePlay();
	}

	public void OnBackButtonPressed()
	{
		GameFSM.TrophyFixuresBack();
	}

	#endregion
}
