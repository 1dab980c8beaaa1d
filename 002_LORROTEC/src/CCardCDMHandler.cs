using UnityEngine;

/// <summary>
/// Sits on each player card (beside its CCardData) in the store and team screens and remembers which
/// card the player touched last, so the buy flow knows what to buy.
/// </summary>
public class CCardCDMHandler : MonoBehaviour
{
	#region DATA_MEMBERS

	/// <summary>
	/// The card the player selected last; null until a card is touched.
	/// </summary>
	public static CCardCDMHandler selectedCard;

	private CCardData m_CardData;

	#endregion

	#region METHODS

	/// <summary>
	/// Makes this card the selected one.
	/// </summary>
	public void OnSelectedThis()
	{
		selectedCard = this;
		DebugUtils.Log("CCardCDMHandler : selected card " + (getCardData() != null ? getCardData().GetId().ToString() : name));
	}

	/// <summary>
	/// The card data shown by this card.
	/// </summary>
	public CCardData getCardData()
	{
		if (m_CardData == null)
		{
			m_CardData = GetComponent<CCardData>();
		}
		return m_CardData;
	}

	#endregion
}
