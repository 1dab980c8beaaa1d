using System;

/// <summary>
/// One item of the sale popup: an in-app product (ItemId), a card (CardId), a card pack (CardPackId) or
/// inventory slots, at DiscountPrice, possibly sold once only. Read from {"ItemId":"10010","CardId":"0",
/// "CardPackId":"","NumberOfInventorySlots":"0","ImageUrl":"","DiscountPrice":"100","OneTimePurchase":"false"}.
/// </summary>
[Serializable]
public class Offer
{
	#region Members
	string m_strItemId = string.Empty;
	int m_iCardId;
	string m_strCardPackId = string.Empty;
	int m_iNumberOfInventorySlots;
	string m_strImageUrl = string.Empty;
	int m_iDiscountPrice;
	bool m_bOneTimePurchase;
	#endregion

	#region Constructors
	public Offer()
	{
	}

	public Offer(JSON a_objJSON)
	{
		m_strItemId = (string)a_objJSON["ItemId"] ?? string.Empty;
		m_iCardId = (int)a_objJSON["CardId"];
		m_strCardPackId = (string)a_objJSON["CardPackId"] ?? string.Empty;
		m_iNumberOfInventorySlots = (int)a_objJSON["NumberOfInventorySlots"];
		m_strImageUrl = (string)a_objJSON["ImageUrl"] ?? string.Empty;
		m_iDiscountPrice = (int)a_objJSON["DiscountPrice"];
		m_bOneTimePurchase = (bool)a_objJSON["OneTimePurchase"];
	}
	#endregion

	#region Properties
	public string ItemId { get { return m_strItemId; } }
	public int CardId { get { return m_iCardId; } }
	public string CardPackId { get { return m_strCardPackId; } }
	public int NumberOfInventorySlots { get { return m_iNumberOfInventorySlots; } }
	public string ImageUrl { get { return m_strImageUrl; } }
	public int DiscountPrice { get { return m_iDiscountPrice; } }
	public bool OneTimePurchase { get { return m_bOneTimePurchase; } }
	#endregion
}
