using UnityEngine;

/// <summary>
/// The bowling tutorial shown over the first bowling of a player (CGameFSM.OnSkipButtonClick shows it
/// instead of starting play). Its skip/back button closes it and starts play, as the skip does when
/// the tutorial was already seen.
/// </summary>
public class cBowlingFtue : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.FTUE_BOWLING;
	}

	#endregion

	#region BUTTON HANDLERS

	public void onClickButtonSkip_Back()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.FTUE_BOWLING);
		GameFSM.GamePlayStartHandler();
		MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();
	}

	#endregion
}
