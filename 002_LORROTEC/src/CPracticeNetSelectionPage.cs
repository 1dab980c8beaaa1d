using UnityEngine;

/// <summary>
/// Practice nets set-up: the batsman's hand and tier and the bowler's hand, tier and type. Next hands
/// the choice to CGameFSM.SetNetsData and loads the nets (CSceneLoadingHandler.SwitchToNets).
/// </summary>
public class CPracticeNetSelectionPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public CPlayerModel.EPlayerHandness m_BatsmanHand;
	public CIGModelPlayer.EPlayerTier m_BatsmanTier;
	public CPlayerModel.EPlayerHandness m_BowlerHand;
	public CIGModelPlayer.EPlayerTier m_BowlerTier;
	public CIGModelPlayer.EBowlerType m_BowlerType;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.PRACTICE_NETS_SETTINGS_PAGE;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnBatsmanSelected(CPlayerModel.EPlayerHandness a_Hand, CIGModelPlayer.EPlayerTier a_Tier)
	{
		m_BatsmanHand = a_Hand;
		m_BatsmanTier = a_Tier;
	}

	public void OnBowlerSelected(CPlayerModel.EPlayerHandness a_Hand, CIGModelPlayer.EPlayerTier a_Tier, CIGModelPlayer.EBowlerType a_Type)
	{
		m_BowlerHand = a_Hand;
		m_BowlerTier = a_Tier;
		m_BowlerType = a_Type;
	}

	public void OnNextButtonClicked()
	{
		GameFSM.CurrentGameMode = CGameFSM.EGameMode.Nets;
		GameFSM.SetNetsData(m_BatsmanHand, m_BatsmanTier, m_BowlerHand, m_BowlerTier, m_BowlerType);
		GameFSM.OnPracticeSettingsNextClicked();
		MBSingleton<CSceneLoadingHandler>.Instance.SwitchToNets();
	}

	public void BackButtonPressed()
	{
		GameFSM.OnPracticeSettingsBackClicked();
	}

	#endregion
}
