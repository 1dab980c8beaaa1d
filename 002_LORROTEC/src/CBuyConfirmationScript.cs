using UnityEngine;

/// <summary>
/// The store's "are you sure?" popup. It has one content block per kind of purchase (card, gold,
/// card pack, inventory slots, remove ads, silver); the store shows the block of the item being
/// bought and the price with its currency icon. Its Buy and No Thanks buttons call the store page
/// (StoreBuyButtonClicked, BuyCancelButtonClicked).
/// </summary>
public class CBuyConfirmationScript : MonoBehaviour
{
	#region PUBLIC_VARIABLES

	public GameObject m_CardContent;
	public GameObject m_GoldContent;
	public GameObject m_CardPackContent;
	public GameObject m_InventoryContent;
	public GameObject m_RemoveAdsContent;
	public GameObject m_SilverContent;

	public UILabel m_PriceLabel;
	public UISprite m_CurrencySprite;

	/// <summary>
	/// The gold or silver item being bought, copied from its store button.
	/// </summary>
	public UILabel m_ItemTitleLabel;
	public UILabel m_ItemQuantityLabel;
	public UISprite m_ItemSprite;

	#endregion

	#region METHODS

	/// <summary>
	/// Shows the price on the buy button with the icon of its currency (the sprite is named after the
	/// currency, as on the cards).
	/// </summary>
	public void SetBuyButtonData(string a_Price, CGameConstants.CurrenySprite a_Currency)
	{
		if (m_PriceLabel != null)
		{
			m_PriceLabel.text = a_Price;
		}
		if (m_CurrencySprite != null)
		{
			m_CurrencySprite.spriteName = a_Currency.ToString();
		}
	}

	/// <summary>
	/// Shows the content block of the kind of purchase and hides the others.
	/// </summary>
	public void EnableComponents(bool a_Card, bool a_Gold, bool a_CardPack, bool a_Inventory, bool a_RemoveAds, bool a_Silver)
	{
		SetContentActive(m_CardContent, a_Card);
		SetContentActive(m_GoldContent, a_Gold);
		SetContentActive(m_CardPackContent, a_CardPack);
		SetContentActive(m_InventoryContent, a_Inventory);
		SetContentActive(m_RemoveAdsContent, a_RemoveAds);
		SetContentActive(m_SilverContent, a_Silver);
	}

	/// <summary>
	/// Copies the gold item's name, amount and icon into the popup.
	/// </summary>
	public void UpdateGoldElements(CGoldButtonsContents a_GoldItem)
	{
		if (a_GoldItem == null)
		{
			return;
		}
		string t_SpriteName = (a_GoldItem.m_id >= 0 && a_GoldItem.m_id < a_GoldItem.GoldSpriteName.Length) ? a_GoldItem.GoldSpriteName[a_GoldItem.m_id] : string.Empty;
		UpdateItemElements(a_GoldItem.Content, a_GoldItem.Quantity, t_SpriteName);
	}

	/// <summary>
	/// Copies the silver item's name, amount and icon into the popup.
	/// </summary>
	public void UpdateSilverElements(CSilverButtonsContents a_SilverItem)
	{
		if (a_SilverItem == null)
		{
			return;
		}
		string t_SpriteName = (a_SilverItem.m_id >= 0 && a_SilverItem.m_id < a_SilverItem.SilverSpriteName.Length) ? a_SilverItem.SilverSpriteName[a_SilverItem.m_id] : string.Empty;
		UpdateItemElements(a_SilverItem.Content, a_SilverItem.Quantity, t_SpriteName);
	}

	private void UpdateItemElements(CTabContentValue a_Content, int a_Quantity, string a_SpriteName)
	{
		if (m_ItemTitleLabel != null && a_Content != null)
		{
			m_ItemTitleLabel.text = a_Content.m_Name;
		}
		if (m_ItemQuantityLabel != null)
		{
			m_ItemQuantityLabel.text = a_Quantity.ToString();
		}
		if (m_ItemSprite != null)
		{
			m_ItemSprite.spriteName = a_SpriteName;
		}
	}

	private void SetContentActive(GameObject a_Content, bool a_Active)
	{
		if (a_Content != null)
		{
			NGUITools.SetActive(a_Content, a_Active);
		}
	}

	#endregion
}
