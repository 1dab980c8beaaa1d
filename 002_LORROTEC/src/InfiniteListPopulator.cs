using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store's scrolling card list (the game's modified copy of a list script): it holds one card item
/// per player of the list it is given, made from its card item prefab, each showing its player and price
/// (CCardData) and pressed or held like the card pack's cards.
/// </summary>
public class InfiniteListPopulator : MonoBehaviour
{
	#region PUBLIC_VARIABLES

	/// <summary>
	/// The card item prefab (CCardData, CCardCDMHandler).
	/// </summary>
	public GameObject m_CardItem;

	#endregion

	#region DATA_MEMBERS

	private List<GameObject> m_ListItems = new List<GameObject>();

	#endregion

	#region METHODS

	/// <summary>
	/// Replaces the list's cards with one card per player, named "Card" and the player's id.
	/// </summary>
	public void CreateCardList(List<CPlayerData> a_PlayerList)
	{
		foreach (GameObject t_Item in m_ListItems)
		{
			t_Item.transform.parent = null;
			Destroy(t_Item);
		}
		m_ListItems.Clear();
		foreach (CPlayerData t_Player in a_PlayerList)
		{
			GameObject t_Item = NGUITools.AddChild(gameObject, m_CardItem);
			t_Item.name = "Card" + t_Player.m_Id;
			CCardData t_Card = t_Item.GetComponent<CCardData>();
			t_Card.SetDataToCard(t_Player);
			t_Card.EnableBuyButton(true);
			m_ListItems.Add(t_Item);
		}
		DebugUtils.Log("InfiniteListPopulator : " + m_ListItems.Count + " cards");
	}

	#endregion
}
