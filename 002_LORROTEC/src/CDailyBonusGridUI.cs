using UnityEngine;

/// <summary>
/// The daily bonus grid opened from the main menu. Extra tickets for it are bought in-app in three
/// packs; each bought pack adds its tickets to the player's count, kept on the device.
/// </summary>
public class CDailyBonusGridUI : CUIPage
{
	#region CONSTANTS

	private const string TICKET_COUNT_KEY = "DailyBonusTickets";

	private static readonly string[] TICKET_PACK_PRODUCT_ID = new string[] { CInAppManager.TICKET_PACK_1, CInAppManager.TICKET_PACK_2, CInAppManager.TICKET_PACK_3 };

	#endregion

	#region PUBLIC_VARIABLES

	public static CDailyBonusGridUI Instance;

	/// <summary>
	/// Tickets given by each pack, in TICKET_PACK_1..3 order.
	/// </summary>
	public int[] m_TicketsPerPack = new int[] { 1, 2, 3 };

	public UILabel m_TicketCountLabel;

	#endregion

	#region PROPERTIES

	public int TicketCount
	{
		get { return PlayerPrefs.GetInt(TICKET_COUNT_KEY, 0); }
	}

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.DAILY_BONUS_GRID;
		Instance = this;
	}

	protected override void OnStart()
	{
		base.OnStart();
		m_TicketCountLabel.text = TicketCount.ToString();
	}

	#endregion

	#region METHODS

	/// <summary>
	/// The billing answer for a ticket pack: { product id, bought (bool), error }. Only a bought pack
	/// adds its tickets.
	/// </summary>
	public void OnItemPurchased(object[] a_Response)
	{
		string t_ProductId = a_Response[0].ToString();
		bool t_DidSucceed = (bool)a_Response[1];
		int t_PackIndex = System.Array.IndexOf(TICKET_PACK_PRODUCT_ID, t_ProductId);
		DebugUtils.Log("CDailyBonusGridUI : OnItemPurchased " + t_ProductId + " = " + t_DidSucceed);
		if (!t_DidSucceed || t_PackIndex < 0 || t_PackIndex >= m_TicketsPerPack.Length)
		{
			return;
		}
		PlayerPrefs.SetInt(TICKET_COUNT_KEY, TicketCount + m_TicketsPerPack[t_PackIndex]);
		m_TicketCountLabel.text = TicketCount.ToString();
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// a_PackIndex 0 to 2 buys TICKET_PACK_1 to TICKET_PACK_3.
	/// </summary>
	public void OnBuyTicketPackClicked(int a_PackIndex)
	{
		if (a_PackIndex < 0 || a_PackIndex >= TICKET_PACK_PRODUCT_ID.Length)
		{
			return;
		}
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			GameFSM.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
			return;
		}
		Singleton<CInAppManager>.Instance.PurchaseConsumable(TICKET_PACK_PRODUCT_ID[a_PackIndex]);
	}

	public void OnCloseButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.DAILY_BONUS_GRID);
	}

	#endregion
}
