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

	/// <summary>
	/// Playing this trophy while another one of the tour is part played asks first (its progress is
	/// lost); the answer goes to CWorldTourPageState.
	/// </summary>
	public void OnPlayButtonClicked()
	{
		CSeason t_Season = GameFSM.CurrentTourData.Tour.OnGoingSeason;
		if (t_Season.OnGoingFixture != null && GameFSM.IsCurrentlyPlayingOtherFixture(t_Season.m_iID, t_Season.OnGoingFixture.m_iID))
		{
			CUIManager.Instance.AddPage(EUIPageId.GENERIC_POPUP, aPage => ((CGenericPopupPage)aPage).ShowPopUp(
				"You will lose the progress of the trophy you are playing. Play this one?", CGenericPopupPage.eMessageType.Info, "Confirmation", CGenericPopupPage.EPopupId.Popup3));
			return;
		}
		GameFSM.WorldTourTrophyFixturePlay();
	}

	public void OnBackButtonPressed()
	{
		GameFSM.TrophyFixuresBack();
	}

	#endregion
}
