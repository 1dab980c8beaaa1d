using UnityEngine;

/// <summary>
/// The credits and info screen opened from the main menu. It shows the game's web link and support
/// mail address; tapping them opens the browser or the mail app.
/// </summary>
public class CCreditsAndInfoPage : CUIPage
{
	#region PUBLIC_VARIABLES

	/// <summary>
	/// The web link shown on the page; tapping it opens that address.
	/// </summary>
	public UILabel m_LinkLabel;

	/// <summary>
	/// The support mail address shown on the page; tapping it writes a mail to that address.
	/// </summary>
	public UILabel m_ServiceMailLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.CREDITS_INFO_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnBackButtonPressed()
	{
		GameFSM.OnCreditsInfoPageBackClicked();
	}

	public void OnLinkClicked()
	{
		GameFSM.OnCreditsInfoLinkClicked(m_LinkLabel.text);
	}

	public void OnServiceLinkClicked()
	{
		GameFSM.OnCreditsInfoServiceLinkClicked(m_ServiceMailLabel.text);
	}

	#endregion
}
