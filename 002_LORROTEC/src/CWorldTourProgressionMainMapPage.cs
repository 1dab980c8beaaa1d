using UnityEngine;

/// <summary>
/// The world tour map: one country per season of the tour. Picking an unlocked country starts (or
/// goes on with) its season.
/// </summary>
public class CWorldTourProgressionMainMapPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// a_SeasonIndex is the country's position in the tour's seasons; a locked season is refused.
	/// </summary>
	public void OnCountrySelected(int a_SeasonIndex)
	{
		CWorldTour t_Tour = GameFSM.CurrentTourData.Tour;
		if (a_SeasonIndex < 0 || a_SeasonIndex >= t_Tour.m_lstOfSeason.Count)
		{
			return;
		}
		CSeason t_Season = t_Tour.m_lstOfSeason[a_SeasonIndex];
		if (t_Season.m_bLock)
		{
			DebugUtils.Log("CWorldTourProgressionMainMapPage : season " + t_Season.m_iID + " is locked");
			return;
		}
		GameFSM.WorldTourMainMapCountrySelected(t_Season);
	}

	public void OnBackButtonPressed()
	{
		GameFSM.OnWorldTourBackButtonClick();
	}

	#endregion
}
