using UnityEngine;

/// <summary>
/// The toss before a match: the toss itself, then the choice to bat or bowl first.
/// </summary>
public class CTossPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public static CTossPage instance;

	/// <summary>
	/// True when the user bats first.
	/// </summary>
	public bool m_isUserBatting = false;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.TossSelectionPage;
		instance = this;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnTossButtonClicked()
	{
		GameFSM.TossClickCallback();
	}

	public void OnBattingSelected()
	{
		m_isUserBatting = true;
		GameFSM.TossPlayerSelectedBattingCallback();
	}

	public void OnBowlingSelected()
	{
		m_isUserBatting = false;
		GameFSM.TossPlayerSelectedBowlingCallback();
	}

	#endregion
}
