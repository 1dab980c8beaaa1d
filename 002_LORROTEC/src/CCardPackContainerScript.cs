using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The card pack area of the store. In its shop view (1) it shows the packs for sale; after a pack is
/// bought it shows the pack's cards face down (2), and the player opens them one by one or all at once.
/// Each opened card is reported to the store page (OpenCardAnimationDone).
/// </summary>
public class CCardPackContainerScript : MonoBehaviour
{
	#region CONSTANTS

	public const int CONTAINER_SHOP = 1;
	public const int CONTAINER_OPEN_PACK = 2;

	#endregion

	#region PUBLIC_VARIABLES

	/// <summary>
	/// Shown in the shop view.
	/// </summary>
	public GameObject m_PackShopContent;

	/// <summary>
	/// Shown while a bought pack is being opened.
	/// </summary>
	public GameObject m_OpenPackContent;

	/// <summary>
	/// The card faces of the opened pack, one per card.
	/// </summary>
	public List<CCardData> m_CardSlots = new List<CCardData>();

	/// <summary>
	/// The backs covering each card until it is opened, in the same order.
	/// </summary>
	public List<GameObject> m_CardBacks = new List<GameObject>();

	#endregion

	#region DATA_MEMBERS

	private List<CPlayerData> m_PlayerList = new List<CPlayerData>();
	private List<bool> m_IsCardOpened = new List<bool>();

	#endregion

	#region METHODS

	/// <summary>
	/// Switches between the shop view (CONTAINER_SHOP) and the opened pack (CONTAINER_OPEN_PACK).
	/// </summary>
	public void ShowCardPackContainer(int a_State)
	{
		if (m_PackShopContent != null)
		{
			NGUITools.SetActive(m_PackShopContent, a_State == CONTAINER_SHOP);
		}
		if (m_OpenPackContent != null)
		{
			NGUITools.SetActive(m_OpenPackContent, a_State == CONTAINER_OPEN_PACK);
		}
		DebugUtils.Log("CCardPackContainerScript : state " + a_State);
	}

	/// <summary>
	/// Puts the cards of the bought pack face down, ready to be opened.
	/// </summary>
	public void SetPlayerList(List<CPlayerData> a_PlayerList)
	{
		m_PlayerList = a_PlayerList != null ? new List<CPlayerData>(a_PlayerList) : new List<CPlayerData>();
		m_IsCardOpened = new List<bool>();
		for (int t_Index = 0; t_Index < m_PlayerList.Count; t_Index++)
		{
			m_IsCardOpened.Add(false);
			if (t_Index < m_CardSlots.Count && m_CardSlots[t_Index] != null)
			{
				m_CardSlots[t_Index].SetDataToCard(m_PlayerList[t_Index]);
			}
			if (t_Index < m_CardBacks.Count && m_CardBacks[t_Index] != null)
			{
				NGUITools.SetActive(m_CardBacks[t_Index], true);
			}
		}
	}

	/// <summary>
	/// Turns one card face up and tells the store; an opened card stays open.
	/// </summary>
	public void OpenCard(int a_Index)
	{
		if (a_Index < 0 || a_Index >= m_IsCardOpened.Count || m_IsCardOpened[a_Index])
		{
			return;
		}
		m_IsCardOpened[a_Index] = true;
		if (a_Index < m_CardBacks.Count && m_CardBacks[a_Index] != null)
		{
			NGUITools.SetActive(m_CardBacks[a_Index], false);
		}
		if (CStorePage_new.Instance != null)
		{
			CStorePage_new.Instance.OpenCardAnimationDone();
		}
	}

	public void OpenAllCards()
	{
		for (int t_Index = 0; t_Index < m_IsCardOpened.Count; t_Index++)
		{
			OpenCard(t_Index);
		}
	}

	/// <summary>
	/// True when every card of the pack is face up (also for a pack with no cards).
	/// </summary>
	public bool IsAllCardOpened()
	{
		for (int t_Index = 0; t_Index < m_IsCardOpened.Count; t_Index++)
		{
			if (!m_IsCardOpened[t_Index])
			{
				return false;
			}
		}
		return true;
	}

	#endregion
}
