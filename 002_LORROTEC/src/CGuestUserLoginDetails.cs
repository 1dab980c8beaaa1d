using UnityEngine;

/// <summary>
/// Shown to a player who plays as a guest: the login id and password the game made for the guest
/// account, so the player can log in with them on another device.
/// </summary>
public class CGuestUserLoginDetails : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_LoginIdLabel;
	public UILabel m_PasswordLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.GUEST_USER_LOGIN_DETAILS;
	}

	#endregion

	#region METHODS

	protected override void OnStart()
	{
		base.OnStart();
		m_LoginIdLabel.text = PlayerPrefs.GetString("loginId", string.Empty);
		m_PasswordLabel.text = PlayerPrefs.GetString("loginPassword", string.Empty);
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// The OK and the cross buttons both close the page.
	/// </summary>
	public void OnOkCrossClicked()
	{
		GameFSM.OnGuestLoginOKOrCrossClick();
	}

	#endregion
}
