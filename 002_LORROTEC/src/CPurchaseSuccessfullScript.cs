using UnityEngine;

/// <summary>
/// The store's "purchase successful" popup: names what was bought. Its OK button calls the store page
/// (PurchaseSuccessContinueButtonClicked).
/// </summary>
public class CPurchaseSuccessfullScript : MonoBehaviour
{
	#region PUBLIC_VARIABLES

	public UILabel m_OkButtonLabel;
	public UILabel m_ItemNameLabel;

	#endregion

	#region METHODS

	/// <summary>
	/// Shows the name of the bought item (for example "BAG OF GOLD" or the player's name).
	/// </summary>
	public void ShowPurchaseSuccessfulPopup(string a_ItemName)
	{
		if (m_ItemNameLabel != null)
		{
			m_ItemNameLabel.text = a_ItemName ?? string.Empty;
		}
		DebugUtils.Log("CPurchaseSuccessfullScript : purchased " + a_ItemName);
	}

	#endregion
}
