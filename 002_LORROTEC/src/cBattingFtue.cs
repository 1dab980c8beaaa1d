using UnityEngine;

/// <summary>
/// The batting tutorial shown over the first batting of a player (CGameFSM.OnSkipButtonClick shows it
/// instead of starting play). Its skip/back button closes it and starts play, as the skip does when
/// the tutorial was already seen.
/// </summary>
public class cBattingFtue : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.FTUE_BATTING;
	}

	#endregion

	#region BUTTON HANDLERS

	public void onClickButtonSkip_Back()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.FTUE_BATTING);
		GameFSM.GamePlayStartHandler();
		MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();
	}

	#endregion
}
