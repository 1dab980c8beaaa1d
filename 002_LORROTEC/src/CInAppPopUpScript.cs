using UnityEngine;

/// <summary>
/// The store's in-app purchase popup. It opens while the billing service handles a purchase
/// (waiting), then shows the result: the item bought or the error. OK closes it; the device back
/// button does the same in the store (CGameFSM.Update).
/// </summary>
public class CInAppPopUpScript : MonoBehaviour
{
	#region ENUMS

	public enum EInAppPopupState
	{
		Closed,
		Waiting,
		Success,
		Error
	}

	#endregion

	#region PUBLIC_VARIABLES

	public static CInAppPopUpScript Instance;

	public GameObject m_PopupRoot;
	public UILabel m_TitleLabel;
	public UILabel m_MessageLabel;
	public UISprite m_ItemSprite;
	/// <summary>
	/// Spinner shown while waiting for the billing service.
	/// </summary>
	public GameObject m_WaitingObject;
	public GameObject m_OkButton;

	#endregion

	#region DATA_MEMBERS

	/// <summary>
	/// The product whose purchase the popup is waiting for or showing.
	/// </summary>
	private string m_ProductId = string.Empty;

	#endregion

	#region UNITY

	void Awake()
	{
		Instance = this;
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Opens the popup while a_ProductId is being bought; OK stays hidden until the answer comes.
	/// </summary>
	public void WaitForInAppResponse(string a_ProductId, string a_SpriteName)
	{
		m_ProductId = a_ProductId;
		if (m_ItemSprite != null)
		{
			NGUITools.SetActive(m_ItemSprite.gameObject, !string.IsNullOrEmpty(a_SpriteName));
			m_ItemSprite.spriteName = a_SpriteName ?? string.Empty;
		}
		Show(EInAppPopupState.Waiting, "PLEASE WAIT", "Your purchase is being processed.");
	}

	public void InAppResponsePositive(string a_ItemName)
	{
		Show(EInAppPopupState.Success, "PURCHASE SUCCESSFUL", "You have bought " + a_ItemName + ".");
	}

	public void ErrorInAppResponse(string a_Error)
	{
		Show(EInAppPopupState.Error, "PURCHASE FAILED", a_Error);
	}

	public void OkClicked()
	{
		if (m_PopupRoot != null)
		{
			NGUITools.SetActive(m_PopupRoot, false);
		}
	}

	private void Show(EInAppPopupState a_State, string a_Title, string a_Message)
	{
		if (m_PopupRoot != null)
		{
			NGUITools.SetActive(m_PopupRoot, true);
		}
		if (m_TitleLabel != null)
		{
			m_TitleLabel.text = a_Title;
		}
		if (m_MessageLabel != null)
		{
			m_MessageLabel.text = a_Message ?? string.Empty;
		}
		if (m_WaitingObject != null)
		{
			NGUITools.SetActive(m_WaitingObject, a_State == EInAppPopupState.Waiting);
		}
		if (m_OkButton != null)
		{
			NGUITools.SetActive(m_OkButton, a_State != EInAppPopupState.Waiting);
		}
		DebugUtils.Log("CInAppPopUpScript : " + a_State + " " + m_ProductId + " " + a_Message);
	}

	#endregion
}
