using UnityEngine;

/// <summary>
/// One silver item of the store's Silver tab (kit, pot, box, universe of silver). The store page sets
/// it up with SetParameters and hooks its buy button to SilverBuyButtonClicked, which reads m_id.
/// </summary>
public class CSilverButtonsContents : MonoBehaviour
{
	#region PUBLIC_VARIABLES

	/// <summary>
	/// Position of the item in the Silver tab; the store passes it to SilverBuyButtonClicked.
	/// </summary>
	public int m_id;

	public UILabel m_TitleLabel;
	public UILabel m_QuantityLabel;
	public UILabel M_PriceLabel;
	/// <summary>
	/// The crossed-out price shown beside the price while the item is on sale.
	/// </summary>
	public UILabel m_OldPriceLabel;
	public UISprite m_SilverSprite;
	public GameObject m_OfferTag;
	public UILabel m_OfferTagLabel;
	public UIButton m_BuyButton;

	/// <summary>
	/// Icon of each silver item by its position in the tab.
	/// </summary>
	public string[] SilverSpriteName = new string[] { "KitOfSilver", "PotOfSilver", "BoxOfSilver", "UniverseOfSilver" };

	#endregion

	#region DATA_MEMBERS

	private int m_Quantity;
	private CTabContentValue m_Content;

	#endregion

	#region PROPERTIES

	public int Quantity
	{
		get { return m_Quantity; }
	}

	public CTabContentValue Content
	{
		get { return m_Content; }
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Shows the item: its name from the tab content, the silver it gives, its store price and, while
	/// a_IsOnSale, the old price crossed out. The offer sticker shows when the content has an offer.
	/// </summary>
	public void SetParameters(int a_Id, int a_Quantity, string a_OldPrice, string a_Price, string a_ProductId, CTabContentValue a_Content, bool a_IsOnSale)
	{
		m_id = a_Id;
		m_Quantity = a_Quantity;
		m_Content = a_Content;

		if (m_TitleLabel != null && a_Content != null)
		{
			m_TitleLabel.text = a_Content.m_Name;
		}
		if (m_QuantityLabel != null)
		{
			m_QuantityLabel.text = a_Quantity.ToString();
		}
		if (M_PriceLabel != null)
		{
			M_PriceLabel.text = a_Price;
		}
		if (m_OldPriceLabel != null)
		{
			bool t_ShowOldPrice = a_IsOnSale && !string.IsNullOrEmpty(a_OldPrice);
			m_OldPriceLabel.text = t_ShowOldPrice ? "[s]" + a_OldPrice + "[/s]" : string.Empty;
			NGUITools.SetActive(m_OldPriceLabel.gameObject, t_ShowOldPrice);
		}
		if (m_SilverSprite != null && a_Id >= 0 && a_Id < SilverSpriteName.Length)
		{
			m_SilverSprite.spriteName = SilverSpriteName[a_Id];
		}
		if (m_OfferTag != null)
		{
			bool t_HasOffer = a_Content != null && a_Content.m_IsOfferAvailable;
			NGUITools.SetActive(m_OfferTag, t_HasOffer);
			if (t_HasOffer && m_OfferTagLabel != null)
			{
				m_OfferTagLabel.text = a_Content.m_OfferSticker1Text;
			}
		}
	}

	/// <summary>
	/// Hooks the buy button; a delegate to the same target and method is added only once.
	/// </summary>
	public void AddEventDelegate(EventDelegate a_EventDelegate)
	{
		if (a_EventDelegate != null && m_BuyButton != null)
		{
			EventDelegate.Add(m_BuyButton.onClick, a_EventDelegate);
		}
	}

	#endregion
}
