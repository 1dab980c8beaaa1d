using UnityEngine;

/// <summary>
/// The loading screen of the start (GameLoading): its text tells the step in progress
/// (CGameSettings.GenericPopupText, set by the data loading steps). CGameFSM.HideHintText hides the
/// text while a popup is up over the screen.
/// </summary>
public class CLoadingPage : CUIPage
{
	#region Members
	public UILabel m_LoadingText;

	// The step text last shown.
	private string m_strShownStep = string.Empty;
	#endregion

	#region Page
	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.GameLoading;
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		// A new step shows in place of the text the page had.
		if (m_LoadingText != null && !string.IsNullOrEmpty(CGameSettings.GenericPopupText) && CGameSettings.GenericPopupText != m_strShownStep)
		{
			m_strShownStep = CGameSettings.GenericPopupText;
			m_LoadingText.text = m_strShownStep;
		}
	}
	#endregion
}
