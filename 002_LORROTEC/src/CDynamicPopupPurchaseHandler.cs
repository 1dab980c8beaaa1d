using UnityEngine;

/// <summary>
/// What a gold purchase from a popup outside the store is buying, so that when the billing answer
/// comes back (CInAppManager.OnItemPurchased) the store page can be told which gold item it was.
/// No script buys from such a popup (nothing sets these fields), so the kind stays None.
/// </summary>
public class CDynamicPopupPurchaseHandler : MBSingleton<CDynamicPopupPurchaseHandler>
{
	#region ENUMS

	public enum EPurchaseType
	{
		None,
		GoldBag,
		GoldKit,
		GoldPot,
		GoldBox,
		GoldPlanet,
		GoldStadium
	}

	#endregion

	#region DATA_MEMBERS

	/// <summary>
	/// The kind of item of the purchase under way; None when nothing was bought from a popup.
	/// </summary>
	public EPurchaseType m_CurrentPurchaseType = EPurchaseType.None;

	/// <summary>
	/// Position of the item in the store's Gold tab (the store's selectedGoldButtonId).
	/// </summary>
	public int m_PurchaseItemId = -1;

	#endregion
}
