using UnityEngine;

/// <summary>
/// The store's error popup (not enough gold, silver or inventory space). It shows a title and a
/// message and, for each cause, the button that leads to its fix: burn cards, buy gold, buy slots, or
/// the hint to sell cards for silver. The buttons call the store page (BurnCardpopUpError,
/// BuyGoldPopUpError, BuyInventorySlotPopUpError, PopUpErrorCancelButtonClicked).
/// </summary>
public class CPopUpErrorScript : MonoBehaviour
{
	#region PUBLIC_VARIABLES

	public UILabel m_TitleLabel;
	public UILabel m_MessageLabel;

	public GameObject m_BurnCardButton;
	public GameObject m_BuyGoldButton;
	public GameObject m_BuyInventoryButton;
	public GameObject m_LackOfSilverInfo;

	#endregion

	#region METHODS

	public void SetErrorTitle(string a_Title)
	{
		DebugUtils.Log("CPopUpErrorScript : " + a_Title);
		if (m_TitleLabel != null)
		{
			m_TitleLabel.text = a_Title ?? string.Empty;
		}
	}

	public void SetErrorMessage(string a_Message)
	{
		if (m_MessageLabel != null)
		{
			m_MessageLabel.text = a_Message ?? string.Empty;
		}
	}

	public void ShowBurnCardPopUpError(bool a_Show)
	{
		SetShown(m_BurnCardButton, a_Show);
	}

	public void ShowBuyGoldPopUpError(bool a_Show)
	{
		SetShown(m_BuyGoldButton, a_Show);
	}

	public void ShowBuyInventoryPopUpError(bool a_Show)
	{
		SetShown(m_BuyInventoryButton, a_Show);
	}

	public void ShowLackOfSilverError(bool a_Show)
	{
		SetShown(m_LackOfSilverInfo, a_Show);
	}

	private void SetShown(GameObject a_Object, bool a_Show)
	{
		if (a_Object != null)
		{
			NGUITools.SetActive(a_Object, a_Show);
		}
	}

	#endregion
}
