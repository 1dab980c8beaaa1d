using UnityEngine;

/// <summary>
/// The offer sticker the store shows on a tab while a promo campaign points at it (the store page
/// turns it on for the inventory tab).
/// </summary>
public class COfferTagHandler : MonoBehaviour
{
	#region PUBLIC_VARIABLES

	public GameObject m_OfferTag;
	public UILabel m_OfferTagLabel;

	#endregion

	#region METHODS

	public void ActivateOfferTag()
	{
		if (m_OfferTag != null)
		{
			NGUITools.SetActive(m_OfferTag, true);
		}
	}

	public void DeactivateOfferTag()
	{
		if (m_OfferTag != null)
		{
			NGUITools.SetActive(m_OfferTag, false);
		}
	}

	/// <summary>
	/// Sets the sticker's text; null takes the running promo campaign's store sticker text.
	/// </summary>
	public void UpdateOfferTextElements(string a_OfferText)
	{
		string t_Text = a_OfferText;
		if (t_Text == null)
		{
			PromoCampaign t_Promo = CGameFSM.Instance != null ? CGameFSM.Instance.m_PromoValue : null;
			t_Text = t_Promo != null ? t_Promo.m_mainMenuStoreStickerText : string.Empty;
		}
		if (m_OfferTagLabel != null)
		{
			m_OfferTagLabel.text = t_Text;
		}
	}

	#endregion
}
