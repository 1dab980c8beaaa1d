using System;
using UnityEngine;

/// <summary>
/// The "superstar of the day" popup shown over the main menu when it opens (or after the sale
/// popup): the day's featured player card, its price and the time left. The featured players take
/// turns a day each, counted from the time the main menu first showed one (CMainMenuPage.STODEanbleTime,
/// kept as "SOTD"). Close takes it off the screen.
/// </summary>
public class CSuperStarOfTheDay : CUIPage
{
	#region CONSTANTS

	private const string SOTD_START_KEY = "SOTD";
	private const long SECONDS_PER_DAY = 24L * 60L * 60L;

	#endregion

	#region PUBLIC_VARIABLES

	public CCardData m_PlayerCard;
	public UILabel m_PriceLabel;
	public UILabel m_TimeLeftLabel;

	#endregion

	#region DATA_MEMBERS

	private DateTime m_EndTime;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.SUPERSTAR_OF_THE_DAY;
	}

	protected override void OnStart()
	{
		base.OnStart();
		long t_Start = CMainMenuPage.Instance.STODEanbleTime;
		PlayerPrefs.SetString(SOTD_START_KEY, t_Start.ToString());
		long t_Day = (MBSingleton<CGameTimer>.Instance.serverTimeAdjusted - t_Start) / SECONDS_PER_DAY;
		m_EndTime = MBSingleton<CGameTimer>.Instance.GetDateBySeconds(t_Start + (t_Day + 1) * SECONDS_PER_DAY);

		CSuperStarOfTheDayValue t_Value = CSuperStarOfTheDayValue.Instance;
		int t_PlayerId = t_Value.FeaturedPlayerIds[(int)(t_Day % t_Value.FeaturedPlayerIds.Count)];
		m_PlayerCard.SetDataToCard(Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(t_PlayerId));
		m_PriceLabel.text = t_Value.Price.ToString();
		DebugUtils.Log("CSuperStarOfTheDay : day " + t_Day + ", player " + t_PlayerId + " for " + t_Value.Price);
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		m_TimeLeftLabel.text = MBSingleton<CGameTimer>.Instance.GetTimeLeftForSOTD(m_EndTime);
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnCloseButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.SUPERSTAR_OF_THE_DAY);
	}

	#endregion
}
