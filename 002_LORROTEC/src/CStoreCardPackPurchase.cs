using UnityEngine;

/// <summary>
/// One card pack of the store's Card Packs tab. Packs bought with in-game currency show that price
/// with the currency icon; the in-app pack shows the store's money price. A pack above the player's
/// level shows its lock and the level that unlocks it, and cannot be bought.
/// </summary>
public class CStoreCardPackPurchase : MonoBehaviour
{
	#region PUBLIC_VARIABLES

	public UILabel m_TitleLabel;
	public UILabel m_DescriptionLabel;
	public UILabel m_PriceLabel;
	/// <summary>
	/// The crossed-out price shown beside the price while the pack is on sale.
	/// </summary>
	public UILabel m_OldPriceLabel;
	/// <summary>
	/// Currency icon, shown only for packs priced in in-game currency.
	/// </summary>
	public GameObject m_CurrencyIcon;
	public GameObject m_LockObject;
	public UILabel m_UnlockLevelLabel;
	public BoxCollider m_BuyButtonCollider;

	#endregion

	#region DATA_MEMBERS

	private int m_Id;
	private string m_Price = string.Empty;
	private bool m_IsGamePrice;
	private bool m_IsOnSale;
	private bool m_IsLocked;

	#endregion

	#region METHODS

	/// <summary>
	/// Shows the pack. a_IsGamePrice is true for packs bought with in-game currency and false for the
	/// in-app pack; the pack is locked while a_CurrentLevel is below a_UnlockLevel.
	/// </summary>
	public void SetParameters(string a_OldPrice, string a_Price, bool a_IsGamePrice, int a_Id, int a_UnlockLevel, int a_CurrentLevel, bool a_IsOnSale, CTabContentValue a_Content)
	{
		m_Id = a_Id;
		m_Price = a_Price;
		m_IsGamePrice = a_IsGamePrice;
		m_IsOnSale = a_IsOnSale;
		m_IsLocked = a_CurrentLevel < a_UnlockLevel;

		if (a_Content != null)
		{
			if (m_TitleLabel != null)
			{
				m_TitleLabel.text = a_Content.m_Name;
			}
			if (m_DescriptionLabel != null)
			{
				m_DescriptionLabel.text = a_Content.m_Discription;
			}
		}
		if (m_PriceLabel != null)
		{
			m_PriceLabel.text = a_Price;
		}
		if (m_OldPriceLabel != null)
		{
			bool t_ShowOldPrice = a_IsOnSale && !string.IsNullOrEmpty(a_OldPrice);
			m_OldPriceLabel.text = t_ShowOldPrice ? "[s]" + a_OldPrice + "[/s]" : string.Empty;
			NGUITools.SetActive(m_OldPriceLabel.gameObject, t_ShowOldPrice);
		}
		if (m_CurrencyIcon != null)
		{
			NGUITools.SetActive(m_CurrencyIcon, a_IsGamePrice);
		}
		if (m_LockObject != null)
		{
			NGUITools.SetActive(m_LockObject, m_IsLocked);
		}
		if (m_UnlockLevelLabel != null)
		{
			m_UnlockLevelLabel.text = m_IsLocked ? "UNLOCKS AT LEVEL " + a_UnlockLevel : string.Empty;
		}
		if (m_BuyButtonCollider != null)
		{
			m_BuyButtonCollider.enabled = !m_IsLocked;
		}
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// Buy button of the pack: a locked pack does nothing; otherwise the store starts the purchase,
	/// with the sale price when the pack is on sale for in-game currency.
	/// </summary>
	public void OnPurchaseButtonClicked()
	{
		if (m_IsLocked)
		{
			DebugUtils.Log("CStoreCardPackPurchase : pack " + m_Id + " is locked");
			return;
		}
		if (CStorePage_new.Instance == null)
		{
			DebugUtils.Warning("CStoreCardPackPurchase : no store page");
			return;
		}
		CStorePage_new.Instance.CardPackButtonClicked(m_Id, (m_IsOnSale && m_IsGamePrice) ? m_Price : string.Empty);
	}

	#endregion
}
