/*
 * Shows the popup that announces the next batsman after a wicket. SetCallBack stores what should
 * happen when the popup is dismissed and fills in the popup right away. ShowBatsmanInPopup checks
 * the striker first and then the non-striker for the out flag, shows that player's name and
 * batting hand, and clears the flag. In either case it then refreshes the score and the batsman
 * resources. OnSkip runs the stored callback and plays the transition sound.
 */
using UnityEngine;

public class CBatsmanEntryPage : CUIPage
{
	public UILabel m_BatsmanInNameTxt;
	public UILabel m_BatsmanInHandedTypeTxt;

	public delegate void ClickCallBack();
	
	private ClickCallBack clickCallback;

	public override void Initialize()
	{
		base.Initialize();
		
		m_PageId = EUIPageId.BATSMAN_ENTRY;
	}

	public void SetCallBack(ClickCallBack callback)
	{
		clickCallback = callback;
		ShowBatsmanInPopup();
	}

	public void OnSkip()
	{
		// SetCallBack must be called first; if no callback is stored, invoking it throws a
		// NullReferenceException.
		clickCallback();
		GameFSM.PlayScreenTransitionSound();
	}

	public void ShowBatsmanInPopup()
	{		
		if(GameFSM.GetStriker().m_IsBatsmanOut)
		{
			m_BatsmanInNameTxt.text = GameFSM.GetStriker().IGPlayer.m_strPlayerName.Trim();		
			m_BatsmanInHandedTypeTxt.text = GameFSM.GetStriker().IGPlayer.PlayerModelDetail.BattingHand.ToString() + " Handed Batsman";
			// Cleared so the same dismissal is not announced again.
			GameFSM.GetStriker().m_IsBatsmanOut = false;

			// World Tour reads the player's BattingTier; other modes read m_eWCBattingTier.
			if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				SetDeactive();
				SetActive( GameFSM.GetStriker().IGPlayer.BattingTier);
			}
			else
			{
				SetDeactive();
				SetActive( GameFSM.GetStriker().IGPlayer.m_eWCBattingTier );
			}

		}
		else if(GameFSM.GetNonStriker().m_IsBatsmanOut)
		{
			m_BatsmanInNameTxt.text = GameFSM.GetNonStriker().IGPlayer.m_strPlayerName.Trim();
			m_BatsmanInHandedTypeTxt.text = GameFSM.GetNonStriker().IGPlayer.PlayerModelDetail.BattingHand.ToString() + " Handed Batsman";
			GameFSM.GetNonStriker().m_IsBatsmanOut = false;
			
			if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				SetDeactive();
				SetActive( GameFSM.GetNonStriker().IGPlayer.BattingTier);
			}
			else
			{
				SetDeactive();
				SetActive( GameFSM.GetNonStriker().IGPlayer.m_eWCBattingTier );
			}
		}
		// This runs even when neither batsman is flagged out, in which case the labels keep their
		// previous text.
		CGameModuleHandler.Instance.UpdateScore();
		CGameModuleHandler.Instance.SetDefaultResourceForBatsman();
	}

	private void SetDeactive()
	{
	}	

	private void SetActive(CIGModelPlayer.EPlayerTier a_tier)
	{
		
		switch(a_tier)
		{
		case CIGModelPlayer.EPlayerTier.Bronze:		
			break;
		case CIGModelPlayer.EPlayerTier.Silver:
			break;
		case CIGModelPlayer.EPlayerTier.Gold:
			break;
			
		case CIGModelPlayer.EPlayerTier.Legend:
			break;	
		case CIGModelPlayer.EPlayerTier.Platinum:
			break;	

		}
	}
}
