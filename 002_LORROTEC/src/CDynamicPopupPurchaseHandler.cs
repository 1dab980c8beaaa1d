using UnityEngine;

/// <summary>
/// Buys gold from popups outside the store. It remembers what is being bought, so that when the
/// billing answer comes back (CInAppManager.OnItemPurchased) the store page can be told which gold
/// item it was.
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

	#region METHODS

	/// <summary>
	/// Starts the in-app purchase of a_ProductId and remembers its kind and Gold tab position.
	/// </summary>
	public void Purchase(EPurchaseType a_PurchaseType, int a_PurchaseItemId, string a_ProductId)
	{
		m_CurrentPurchaseType = a_PurchaseType;
		m_PurchaseItemId = a_PurchaseItemId;
		DebugUtils.Log("CDynamicPopupPurchaseHandler : buying " + a_PurchaseType + " (" + a_ProductId + ")");
		if (Singleton<CInAppManager>.Instance != null)
		{
			Singleton<CInAppManager>.Instance.PurchaseConsumable(a_ProductId);
		}
	}

	#endregion
}
