using UnityEngine;

/// <summary>
/// The team management tutorial shown over the team management screen the first time the player
/// opens it; its skip/back button closes it.
/// </summary>
public class cManagementFtue : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.FTUE_TEAMMANAGEMENT;
	}

	#endregion

	#region BUTTON HANDLERS

	public void onClickButtonSkip_Back()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.FTUE_TEAMMANAGEMENT);
	}

	#endregion
}
