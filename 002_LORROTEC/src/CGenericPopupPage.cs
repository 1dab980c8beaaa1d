using UnityEngine;

/// <summary>
/// The game's message popup: a title, a message, and OK / Cancel / Retry buttons whose presses go to
/// CGameFSM's OnGenericPopupOkClicked / OnGenericPopupCancelClicked (with the popup's id, which tells
/// the state what was answered) and OnGenericPopupRetryClicked. The page is GENERIC_POPUP; the quit
/// question (GENERIC_GAME_QUIT_POPUP) is the same page with that id set on its object.
/// </summary>
public class CGenericPopupPage : CUIPage
{
	#region Enums
	/// <summary>Which question a popup asks, handed back with the answer.</summary>
	public enum EPopupId
	{
		Popup1,
		Popup2,
		Popup3,
		PopUp4,
		PopUpLoginRelated,
	}

	/// <summary>The kind of message; it sets the buttons (see ShowPopUp).</summary>
	public enum eMessageType
	{
		Info,
		Error,
		ErrorInfo,
		Loading,
	}

	/// <summary>Quit: the popup asks whether to quit, so it always offers OK and Cancel.</summary>
	public enum EPopupType
	{
		Other,
		Quit,
	}
	#endregion

	#region Members
	public UILabel m_TitleLabel;
	public UILabel m_MessageLabel;
	public GameObject m_OkButton;
	public GameObject m_CancleButton;
	public GameObject m_RetryButton;
	/// <summary>The busy sign, shown while a message of type Loading is up and while a retry runs.</summary>
	public GameObject m_RetryLoading;

	private EPopupId m_PopupId = EPopupId.Popup1;
	#endregion

	#region Page
	public override void Initialize()
	{
		base.Initialize();
		// An id set on the object (the quit popup) is kept.
		if (m_PageId == EUIPageId.NONE_PAGE)
		{
			m_PageId = EUIPageId.GENERIC_POPUP;
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Shows a_strMessage under a_strTitle and puts the popup up (a popup that was hidden shows again).
	/// Buttons: a Loading message has none (the busy sign shows: the game removes it when done); any
	/// other message has OK and Cancel, the callers hiding the ones that make no sense for it. Retry
	/// is only offered by OnInternetConnectionLostRetry. a_PopupId comes back with the answer.
	/// </summary>
	public void ShowPopUp(string a_strMessage, eMessageType a_MessageType, string a_strTitle, EPopupId a_PopupId, EPopupType a_PopupType = EPopupType.Other)
	{
		m_PopupId = a_PopupId;

		if (m_TitleLabel != null)
		{
			m_TitleLabel.text = a_strTitle;
		}
		if (m_MessageLabel != null)
		{
			m_MessageLabel.text = a_strMessage;
		}

		bool aIsLoading = a_MessageType == eMessageType.Loading && a_PopupType != EPopupType.Quit;
		SetButtons(!aIsLoading, !aIsLoading, false, aIsLoading);

		ShowPage();
		DebugUtils.Log("Popup " + a_PopupId + " (" + a_MessageType + ", " + a_PopupType + "): " + a_strTitle + " - " + a_strMessage, (int)DebugLev.INFO, DebugCategory.ALL);
	}

	/// <summary>Turns the popup into a lost connection one: Retry and Cancel, no OK.</summary>
	public void OnInternetConnectionLostRetry()
	{
		SetButtons(false, true, true, false);
	}
	#endregion

	#region Button handlers
	public void OnOkButtonClicked()
	{
		GameFSM.OnGenericPopupOkClicked(m_PopupId);
	}

	public void OnCancelButtonClicked()
	{
		GameFSM.OnGenericPopupCancelClicked(m_PopupId);
	}

	public void OnRetryButtonClicked()
	{
		GameFSM.OnGenericPopupRetryClicked();
	}
	#endregion

	#region Private Methods
	private void SetButtons(bool a_bOk, bool a_bCancel, bool a_bRetry, bool a_bBusy)
	{
		if (m_OkButton != null)
		{
			m_OkButton.SetActive(a_bOk);
		}
		if (m_CancleButton != null)
		{
			m_CancleButton.SetActive(a_bCancel);
		}
		if (m_RetryButton != null)
		{
			m_RetryButton.SetActive(a_bRetry);
		}
		if (m_RetryLoading != null)
		{
			m_RetryLoading.SetActive(a_bBusy);
		}
	}
	#endregion
}
