using UnityEngine;

/// <summary>
/// The promotion popup shown at the start while the running campaign (CGameFSM.m_PromoValue) lasts:
/// the campaign's offer and the time left (CGameFSM.UpdateCampaignTimer). Close takes it off the screen.
/// </summary>
public class CPromotionalPopupPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_OfferLabel;
	public UILabel m_TimeLeftLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.PROMOTION_POPUP_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart();
		m_OfferLabel.text = GameFSM.m_PromoValue.m_mainMenuStoreStickerText;
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		m_TimeLeftLabel.text = GameFSM.UpdateCampaignTimer();
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnCloseButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.PROMOTION_POPUP_PAGE);
	}

	#endregion
}
