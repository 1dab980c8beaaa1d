using UnityEngine;

/// <summary>
/// The stats cards of the two players in action (STATSCARD_PLAYER_1 and STATSCARD_PLAYER_2),
/// shown while play waits; RemovePage takes them away when play starts.
/// </summary>
public class CPlayerStatsOnCardAtActionOrIdle : MBSingleton<CPlayerStatsOnCardAtActionOrIdle>
{
	#region Public Methods
	public void RemovePage()
	{
		CUIManager aUIManager = CObjectBehaviourSingleton<CUIManager>.Instance;
		if (aUIManager == null)
		{
			return;
		}
		if (aUIManager.IsPageActive(CUIPage.EUIPageId.STATSCARD_PLAYER_1))
		{
			aUIManager.RemovePage(CUIPage.EUIPageId.STATSCARD_PLAYER_1);
		}
		if (aUIManager.IsPageActive(CUIPage.EUIPageId.STATSCARD_PLAYER_2))
		{
			aUIManager.RemovePage(CUIPage.EUIPageId.STATSCARD_PLAYER_2);
		}
	}
	#endregion
}
