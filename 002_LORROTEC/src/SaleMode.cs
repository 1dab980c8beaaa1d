using System;

/// <summary>
/// A game mode sold at a discount while a sale runs (the menus show its badge): {"ProductName":"WorldCupMode",
/// "IsSaleOn":"true","DiscountPercentageText":"50% OFF"}.
/// </summary>
[Serializable]
public class SaleMode
{
	#region Members
	string m_strProductName = string.Empty;
	bool m_bIsSaleOn;
	string m_strDiscountPercentageText = string.Empty;
	#endregion

	#region Constructors
	public SaleMode()
	{
	}

	public SaleMode(JSON a_objJSON)
	{
		m_strProductName = (string)a_objJSON["ProductName"] ?? string.Empty;
		m_bIsSaleOn = (bool)a_objJSON["IsSaleOn"];
		m_strDiscountPercentageText = (string)a_objJSON["DiscountPercentageText"] ?? string.Empty;
	}
	#endregion

	#region Properties
	public string ProductName { get { return m_strProductName; } }
	public bool IsSaleOn { get { return m_bIsSaleOn; } }
	public string DiscountPercentageText { get { return m_strDiscountPercentageText; } }
	#endregion
}
