using UnityEngine;

/// <summary>
/// The player's profile: team name and level, with a popup of the trophies won. From here the player
/// can go to his players (team management) or buy more cards.
/// </summary>
public class CProfilePage : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_TeamNameLabel;
	public UILabel m_LevelLabel;

	/// <summary>
	/// The trophies popup; open, back closes it first.
	/// </summary>
	public GameObject m_PlayersTrophiesPopup;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.PROFILE_LATEST_NEW_WIREFRAME;
	}

	protected override void OnStart()
	{
		base.OnStart();
		m_PlayersTrophiesPopup.SetActive(false);
		m_TeamNameLabel.text = CUserProfileRC.Instance.RCProfileData.TeamName;
		m_LevelLabel.text = CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel().ToString();
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnViewTrophiesClicked()
	{
		m_PlayersTrophiesPopup.SetActive(true);
	}

	public void OnCloseViewTrophiesClicked()
	{
		m_PlayersTrophiesPopup.SetActive(false);
	}

	public void OnViewPlayersClicked()
	{
		GameFSM.OnProfileViewPlayersClicked();
	}

	public void OnBuyMoreClicked()
	{
		GameFSM.OnProfileBuyMoreClicked();
	}

	public void OnBackButtonPressed()
	{
		GameFSM.OnProfilePageBackClicked();
	}

	#endregion
}
