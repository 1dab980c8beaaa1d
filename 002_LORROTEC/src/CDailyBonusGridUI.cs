using UnityEngine;

/// <summary>
/// The daily bonus grid opened from the main menu: the rewards of the grid's days (DailyBonusGrid),
/// of which the player collects one each (server) day, day after day, and the time left until the next one
/// (CGameTimer.GetTimeLeftDailySpin). Extra tickets for it are bought in-app in three packs; each
/// bought pack adds its tickets to the player's count. All is kept on the device.
/// </summary>
public class CDailyBonusGridUI : CUIPage
{
	#region CONSTANTS

	private const string TICKET_COUNT_KEY = "DailyBonusTickets";
	private const string NEXT_DAY_KEY = "DailyBonusDay";
	private const string NEXT_TIME_KEY = "DailyBonusNextTime";
	private const long SECONDS_PER_DAY = 24L * 60L * 60L;

	private static readonly string[] TICKET_PACK_PRODUCT_ID = new string[] { CInAppManager.TICKET_PACK_1, CInAppManager.TICKET_PACK_2, CInAppManager.TICKET_PACK_3 };

	#endregion

	#region PUBLIC_VARIABLES

	public static CDailyBonusGridUI Instance;

	/// <summary>
	/// Tickets given by each pack, in TICKET_PACK_1..3 order.
	/// </summary>
	public int[] m_TicketsPerPack = new int[] { 1, 2, 3 };

	public UILabel m_TicketCountLabel;
	public UILabel m_TimeLeftLabel;
	public GameObject m_Grid;
	public GameObject m_GridItem;

	#endregion

	#region PROPERTIES

	public int TicketCount
	{
		get { return PlayerPrefs.GetInt(TICKET_COUNT_KEY, 0); }
	}

	/// <summary>When the next reward may be collected (server time, seconds).</summary>
	public long NextRewardTime
	{
		get { return long.Parse(PlayerPrefs.GetString(NEXT_TIME_KEY, "0")); }
	}

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.DAILY_BONUS_GRID;
		Instance = this;
	}

	/// <summary>The grid: one cell a day, showing that day's reward.</summary>
	public override void Instantiations()
	{
		foreach (CReturnReward t_Reward in DailyBonusGrid.Instance.Rewards)
		{
			NGUITools.AddChild(m_Grid, m_GridItem).GetComponentInChildren<UILabel>().text = t_Reward.ToString();
		}
	}

	protected override void OnStart()
	{
		base.OnStart();
		m_TicketCountLabel.text = TicketCount.ToString();
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		m_TimeLeftLabel.text = MBSingleton<CGameTimer>.Instance.GetTimeLeftDailySpin(NextRewardTime);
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

	/// <summary>
	/// Collects the day's reward, once its time has come; the next day's comes when the next day starts.
	/// </summary>
	public void OnCollectButtonClicked()
	{
		long t_Now = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted;
		if (t_Now < NextRewardTime)
		{
			DebugUtils.Log("CDailyBonusGridUI : the next reward comes in " + MBSingleton<CGameTimer>.Instance.GetTimeLeftDailySpin(NextRewardTime));
			return;
		}
		int t_Day = PlayerPrefs.GetInt(NEXT_DAY_KEY, 0) % DailyBonusGrid.Instance.Rewards.Count;
		CReturnReward t_Reward = DailyBonusGrid.Instance.Rewards[t_Day];
		GameFSM.AddGoldAndDust(t_Reward.m_type == CReturnReward.RewardType.GOLD ? t_Reward.m_iValue : 0, t_Reward.m_type == CReturnReward.RewardType.SILVER ? t_Reward.m_iValue : 0);
		PlayerPrefs.SetInt(NEXT_DAY_KEY, t_Day + 1);
		PlayerPrefs.SetString(NEXT_TIME_KEY, ((t_Now / SECONDS_PER_DAY + 1) * SECONDS_PER_DAY).ToString());
		DebugUtils.Log("CDailyBonusGridUI : day " + (t_Day + 1) + " gives " + t_Reward);
		CMainMenuPage.Instance.m_TopBarScriptScript.UpdateTopBar();
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
	}

	public void OnCloseButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.DAILY_BONUS_GRID);
	}

	#endregion
}
