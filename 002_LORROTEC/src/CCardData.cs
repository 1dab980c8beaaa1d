/*
 * Binds one player's data to a card widget and handles touch on it. SetDataToCard copies the
 * player's stats into four four-slot arrays, picks the batting or bowling face, and fills the
 * labels, the portrait and the tier background. EnableBuyButton, EnableDisableTickSprite and
 * SetDataToBigCard read the player stored there, so SetDataToCard must have run first. OnPress,
 * HoldingCheck and OnDragStart share isPressed and holdingTime to tell a tap, released before one
 * second, from a hold. Each of them then calls into whichever page matches the state machine's
 * current state event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CCardData : MonoBehaviour
{
	/// <summary>
	/// Player bound by SetDataToCard; null until then.
	/// </summary>
	private CPlayerData m_playerdata;
	public CGameConstants.CardType cardType;
	public CGameConstants.PlayerType playerType;
	private int id;
	private int level;
	
	/// <summary>
	/// These arrays are rebuilt with four slots by each SetDataToCard call. m_CardAttributes holds
	/// the card's own unbuffed role stats, m_BattAttributes and m_BowlAttributes may include a
	/// coach buff, and bowling values always leave slot 3 at zero.
	/// </summary>
	[HideInInspector]
	public int[] m_CardAttributes;
	[HideInInspector]
	public int[] m_BattAttributes;
	[HideInInspector]
	public int[] m_BowlAttributes;
	[HideInInspector]
	public int[] m_FieldAttributes;
	
	public static CCardData 	selectedCard;
	public UILabel 			m_CardNameLabel;
	public Sprite[] 		m_CardTypeSprite;
	public UI2DSprite 		m_BaseCardSprite;
	public UILabel 			m_PlayerNameLabel;
	public UILabel 			m_LevelNoLabel;
	public UITexture 		m_PlayerBatsmanTexture;
	public UITexture 		m_PlayerBowlerTexture;
	public UISprite 		m_FlagSprite;
	public UI2DSprite 		m_TeamSprite;
	public UI2DSprite 		m_PriceTagSprite;
	public UILabel	 		m_CardPriceLabel;
	public UILabel 			m_CountryLabel;
	
	public GameObject 		m_CardPurchaseButton;
	public GameObject 		m_TickMark;
	public UIButton 		m_ToggleButtonClick;
	
	public GameObject 		m_BattingCard;
	public UILabel 			m_BattingSkillAverageLabel;
	
	public GameObject 		m_BowlingCard;
	public UILabel 			m_BowlingSkillAverageLabel;
	
	/// <summary>
	/// Press state shared by OnPress, HoldingCheck and OnDragStart. holdingTime grows by one
	/// frame's delta on each HoldingCheck pass, and thresoldHoldTime, one second, separates a tap
	/// from a hold.
	/// </summary>
	private bool isPressed = false;
	private float holdingTime = 0;
	private float thresoldHoldTime = 1.0f;
	private bool isDragging = false;
	
	public CPlayerData getPlayerData()
	{
		return m_playerdata;
	}

	public CCardData p_ThisCardData
	{
		get
		{
			return this;
		}
	}

	/// <summary>
	/// Set from the optional argument of SetDataToCard, so a call without that argument resets it
	/// to 0.
	/// </summary>
	private long m_PlaceHolderId = 0;
	public long PlaceHolderId
	{
		get{ return m_PlaceHolderId; }
	}

	public string m_TempVar;
	private UIButton m_ThisUIButton = null;
	private AnimatedButton m_ThisAnimatedButton = null;

	/// <summary>
	/// Sizes the collider to the 190 by 286 card area, then waits one frame before caching the
	/// button components and clearing their tweenTarget.
	/// </summary>
	IEnumerator Start()
	{
		GetComponent<BoxCollider>().size = new Vector3(190, 286.0f,0);

		yield return null;

		if (GetComponent<UIButton>() != null)
		{
			m_ThisUIButton = GetComponent<UIButton>();
		}
		
		if (GetComponent<AnimatedButton>() != null)
		{
			m_ThisAnimatedButton = GetComponent<AnimatedButton>();
		}

		// tweenTarget is cleared here and again in SetDataToCard. A SetDataToCard call made before
		// this frame finds both fields still null and skips the clearing.
		if(m_ThisUIButton!=null)
		{
			m_ThisUIButton.tweenTarget = null;
		}

		if(m_ThisAnimatedButton!=null)
		{
			m_ThisAnimatedButton.tweenTarget = null;
		}


	}

	public int GetId()
	{
		return id;
	}

	/// <summary>
	/// Shows or hides the purchase button. The price and currency are written only when enabling,
	/// and only if both price widgets are assigned.
	/// </summary>
	public void EnableBuyButton(bool a_Enable)
	{
		if (m_CardPurchaseButton != null)
		{
			m_CardPurchaseButton.SetActive(a_Enable);
		}
		if (a_Enable && m_CardPriceLabel != null && m_PriceTagSprite != null)
		{
			m_CardPriceLabel.text = "" + getPlayerData().CurrentBuyPrice;
			// Renames the assigned sprite to the currency enum's name, e.g. buy currency 2 gives
			// "Goldbar"; a value outside the enum gives its digits.
			m_PriceTagSprite.sprite2D.name = ((CGameConstants.CurrenySprite)(getPlayerData().m_BuyCurrencyType)).ToString();
		}
	}

	/// <summary>
	/// Ignored unless the card carries a UIEventTrigger. On release, a tap needs a hold time above
	/// zero and below one second; the time is zero after a drag or after a hold that has already
	/// fired.
	/// </summary>
	void OnPress(bool isDown)
	{
		if(GetComponent<UIEventTrigger>() == null)
			return;
		
		isPressed = isDown;
		if(isDown)
		{
			StartCoroutine(HoldingCheck());
		}
		else
		{
			if(holdingTime > 0 && holdingTime < thresoldHoldTime)
			{
				if(CGameFSM.Instance.CurrentState.m_stateEvent ==  CGameState.StateEvents.TEAMMANAGEMENT_STATE)
				{
					gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
					// In team management, a tap on the Squad tab forwards the card id; any other
					// tab goes to the buy flow.
					if(CTeamManagementNewPage.Instance.m_SelectedTabId == CTeamManagementNewPage.EManageTeamTabId.Squad)
					{
						CTeamManagementNewPage.Instance.OnTapButton(id);
					}
					else
					{
						BuyCardClicked();
					}
				}
				else if(CGameFSM.Instance.CurrentState.m_stateEvent ==  CGameState.StateEvents.STORE_STATE)
				{
					gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
					BuyCardClicked();
				}
				else if(CGameFSM.Instance.CurrentState.m_stateEvent ==  CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE)
				{
					gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
					CWorldTourProgressionTeamSelectPage.Instance.IdSelected(getPlayerData());
				}
			}
		}
		// On press this also wipes the delta the first HoldingCheck pass added before its first
		// yield, so time counts from the end of the press frame. A release within that same frame
		// sees zero and is not a tap.
		holdingTime = 0;
	}
	
	/// <summary>
	/// A drag clears the press, so the HoldingCheck chain ends at its next pass and the release
	/// that follows is not a tap.
	/// </summary>
	void OnDragStart()
	{
		isPressed = false;
		holdingTime = 0;
	}
	
	/// <summary>
	/// Runs once per frame while pressed; each pass starts the next one, so the chain stops on the
	/// first frame isPressed is false, or once the hold has counted (its time back at zero, so the
	/// release is no tap).
	/// </summary>
	IEnumerator HoldingCheck()
	{
		holdingTime += Time.deltaTime;
		
		yield return new WaitForEndOfFrame();
		if(isPressed)
		{
			// Past the threshold, only team management, the store's Cards tab and world tour team
			// selection end the chain. In any other case it keeps counting past one second, so the
			// release is not a tap either.
			if(holdingTime >= thresoldHoldTime)
			{
				if(CGameFSM.Instance.CurrentState.m_stateEvent ==  CGameState.StateEvents.TEAMMANAGEMENT_STATE)
				{
					gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
					CTeamManagementNewPage.Instance.OnTapAndHoldButton(id);
					
					holdingTime = 0;
					yield break;
				}
				else if(CGameFSM.Instance.CurrentState.m_stateEvent ==  CGameState.StateEvents.STORE_STATE && CStorePage_new.Instance.m_SelectedTabId == CStorePage_new.EStoreTabId.Cards)
				{
					gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
					CStorePage_new.Instance.OnTapAndHoldButton(id);
					holdingTime = 0;
					yield break;
				}
				else if(CGameFSM.Instance.CurrentState.m_stateEvent ==  CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE)
				{
					holdingTime = 0;
					yield break;
				}
				
			}
			
			StartCoroutine(HoldingCheck());
		}
	}
	
	
	public void HighLightData(int a_Id)
	{
	}
	
	public void SetToNormalData(int a_Id)
	{
	}
	
	/// <summary>
	/// Overwrites the card with cpData and an optional place holder id. Batting, all-rounder and
	/// wicketkeeper players get the batting face and bowlers the bowling face. Any other type value
	/// changes neither face, leaves all four arrays zero and loads no portrait.
	/// </summary>
	public void SetDataToCard(CPlayerData cpData,long a_PlaceHolderId = 0)
	{
		id = cpData.m_Id;
		m_playerdata = cpData;
		m_CardAttributes = new int[4];
		m_BattAttributes = new int[4];
		m_BowlAttributes = new int[4];
		m_FieldAttributes = new int[4];
		
		UITexture playerTexture = null;
		 
		
		
		// m_CardAttributes keeps the unbuffed batting stats, while m_BattAttributes adds the coach
		// batting buff to each of its four slots when that buff was bought.
		if(cpData.m_PlayerType == (int)CGameConstants.PlayerType.PLAYER_TYPE_BATTING || cpData.m_PlayerType == (int)CGameConstants.PlayerType.PLAYER_TYPE_ALL_ROUNDER || cpData.m_PlayerType == (int)CGameConstants.PlayerType.PLAYER_TYPE_WICKETKEEPER )
		{	
			m_BattingCard.SetActive(true);
			m_BowlingCard.SetActive(false);
			playerTexture = m_PlayerBatsmanTexture;
			
			m_CardAttributes[0] = cpData.p_CurrentBattingPower;
			m_CardAttributes[1] = cpData.p_CurrentBattingAbility;
			m_CardAttributes[2] = cpData.p_CurrentBattingAccuracy;
			m_CardAttributes[3] = cpData.p_CurrentBattingElevation;
			
			if (CCoachBuff.IsBuffBoughtBatting())
			{
				m_BattAttributes[0] = cpData.p_CurrentBattingPower + CCoachBuff._BuffStatsBatting;
				m_BattAttributes[1] = cpData.p_CurrentBattingAbility + CCoachBuff._BuffStatsBatting;
				m_BattAttributes[2] = cpData.p_CurrentBattingAccuracy + CCoachBuff._BuffStatsBatting;
				m_BattAttributes[3] = cpData.p_CurrentBattingElevation + CCoachBuff._BuffStatsBatting;
			}
			else
			{
				m_BattAttributes[0] = cpData.p_CurrentBattingPower;
				m_BattAttributes[1] = cpData.p_CurrentBattingAbility;
				m_BattAttributes[2] = cpData.p_CurrentBattingAccuracy;
				m_BattAttributes[3] = cpData.p_CurrentBattingElevation;
			}
			
			m_BowlAttributes[0] = cpData.p_CurrentBowlingPower;
			m_BowlAttributes[1] = cpData.p_CurrentBowlingAbility;
			m_BowlAttributes[2] = cpData.p_CurrentBowlingAccuracy;
			m_BowlAttributes[3] = 0;
			
			m_FieldAttributes[0] = cpData.p_CurrentFieldingRunningSpeed;
			m_FieldAttributes[1] = cpData.p_CurrentFieldingCatching;
			m_FieldAttributes[2] = cpData.p_CurrentFieldingThrowing;
			m_FieldAttributes[3] = cpData.p_CurrentFieldingDexterity;
			
			
			
			
			
			// Integer sum divided by 11 and truncated: batting and fielding values totalling 450
			// show "40".
			m_BattingSkillAverageLabel.text = "" 
				+ ((cpData.p_CurrentBattingPower	+ cpData.p_CurrentBattingAbility+ cpData.p_CurrentBattingAccuracy+ cpData.p_CurrentBattingElevation 
					+ cpData.p_CurrentFieldingRunningSpeed + cpData.p_CurrentFieldingCatching + cpData.p_CurrentFieldingThrowing + cpData.p_CurrentFieldingDexterity ) / 11);
		}
		else if(cpData.m_PlayerType == (int)CGameConstants.PlayerType.PLAYER_TYPE_BOWLING)
		{
			m_BattingCard.SetActive(false);
			m_BowlingCard.SetActive(true);
			playerTexture = m_PlayerBowlerTexture;
			
			m_CardAttributes[0] = cpData.p_CurrentBowlingPower;
			m_CardAttributes[1] = cpData.p_CurrentBowlingAbility;
			m_CardAttributes[2] = cpData.p_CurrentBowlingAccuracy;
			m_CardAttributes[3] = 0;
			
			m_BattAttributes[0] = cpData.p_CurrentBattingPower;
			m_BattAttributes[1] = cpData.p_CurrentBattingAbility;
			m_BattAttributes[2] = cpData.p_CurrentBattingAccuracy;
			m_BattAttributes[3] = cpData.p_CurrentBattingElevation;
			
			// For bowlers the coach buff goes to the three bowling slots only; slot 3 stays zero.
			if (CCoachBuff.IsBuffBoughtBowling())
			{
				m_BowlAttributes[0] = cpData.p_CurrentBowlingPower + CCoachBuff._BuffStatsBowling;
				m_BowlAttributes[1] = cpData.p_CurrentBowlingAbility + CCoachBuff._BuffStatsBowling;
				m_BowlAttributes[2] = cpData.p_CurrentBowlingAccuracy + CCoachBuff._BuffStatsBowling;
				m_BowlAttributes[3] = 0;
			}
			else
			{
				m_BowlAttributes[0] = cpData.p_CurrentBowlingPower;
				m_BowlAttributes[1] = cpData.p_CurrentBowlingAbility;
				m_BowlAttributes[2] = cpData.p_CurrentBowlingAccuracy;
				m_BowlAttributes[3] = 0;
			}
			
			m_FieldAttributes[0] = cpData.p_CurrentFieldingRunningSpeed;
			m_FieldAttributes[1] = cpData.p_CurrentFieldingCatching;
			m_FieldAttributes[2] = cpData.p_CurrentFieldingThrowing;
			m_FieldAttributes[3] = cpData.p_CurrentFieldingDexterity;
			
			
			
			
			// Seven values are summed and divided by 11, e.g. a total of 300 shows "27".
			m_BowlingSkillAverageLabel.text = "" 
				+ ((cpData.p_CurrentBowlingPower + cpData.p_CurrentBowlingAbility +cpData.p_CurrentBowlingAccuracy
					+ cpData.p_CurrentFieldingRunningSpeed + cpData.p_CurrentFieldingCatching + cpData.p_CurrentFieldingThrowing + cpData.p_CurrentFieldingDexterity ) / 11);
		}
		
		level = cpData.CurrentLevel;
		// The tier doubles as the CardType and as the index into m_CardTypeSprite, so that array
		// needs five entries, bronze through legendary.
		cardType = (CGameConstants.CardType)(cpData.m_Tier);

		// Level is stored from 0, so level 0 displays "1".
		m_LevelNoLabel.text = "" + (level + 1);
		
		// Team ids 0 and 1 both read name row 0, and higher ids read row id-1, e.g. team 3 reads
		// TeamName[2,0].
		if(cpData.m_TeamId >= 0 && cpData.m_TeamId -1 < CGameSettings.TeamFlagIconName.Length)
		{
			if(cpData.m_TeamId == 0)
			{
				COpponetSelectionAndLocationPage.SetTeamSprite(cpData.m_TeamId, m_TeamSprite);
				
				if(m_CountryLabel != null) m_CountryLabel.text = CGameSettings.TeamName[cpData.m_TeamId,0];
			}
			else
			{
				COpponetSelectionAndLocationPage.SetTeamSprite(cpData.m_TeamId, m_TeamSprite);
				
				if(m_CountryLabel != null) m_CountryLabel.text = CGameSettings.TeamName[cpData.m_TeamId-1,0];
			}
		}
		
		m_PlayerNameLabel.text = cpData.m_DisplayName.ToUpper();
		
		// The player id as a string names the portrait; if the asset bundle has none, the previous
		// texture stays.
		string textureName = cpData.m_Id.ToString();
		if(playerTexture != null)
		{
			Texture2D tempTexture = AssetBundleManager.Instance.GetPlayerIcon(textureName);
			if(tempTexture != null)
			{
				playerTexture.mainTexture = tempTexture;
			}
		}
		else
		{
			DebugUtils.Log ("Default Loaded..",4,DebugCategory.USER5);
		}
		
		// A tier outside 0 to 4 leaves the background, the tier label and the button sprite as
		// they were.
		switch(cardType)
		{
		case CGameConstants.CardType.CARD_TYPE_BRONZE:
			
			// Without a 2D sprite widget, the tier art goes to a UITexture on this object instead;
			// every tier case does the same.
			if(m_BaseCardSprite != null)
			{
				m_BaseCardSprite.sprite2D = m_CardTypeSprite[0];
			}
			else
			{
				this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[0].texture;
			}
			m_CardNameLabel.text = "BRONZE";


			if(m_ToggleButtonClick != null)
			{
				m_ToggleButtonClick.normalSprite = "bronzecard_bg";
			}
			break;
			
		case CGameConstants.CardType.CARD_TYPE_SILVER:
			
			if(m_BaseCardSprite != null)
			{
				m_BaseCardSprite.sprite2D = m_CardTypeSprite[1];
			}
			else
			{
				this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[1].texture;
			}
			m_CardNameLabel.text = "SILVER";

			if(m_ToggleButtonClick != null)
			{
				m_ToggleButtonClick.normalSprite = "silvercard_bg";
			}

			break;
			
		case CGameConstants.CardType.CARD_TYPE_GOLD:
			
			if(m_BaseCardSprite != null)
			{
				m_BaseCardSprite.sprite2D = m_CardTypeSprite[2];
			}
			else
			{
				this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[2].texture;
			}
			m_CardNameLabel.text = "GOLD";

			if(m_ToggleButtonClick != null)
			{
				m_ToggleButtonClick.normalSprite = "goldcard_bg";
			}
			break;
			
			case CGameConstants.CardType.CARD_TYPE_PLATINUM:
			
			if(m_BaseCardSprite != null)
			{
				m_BaseCardSprite.sprite2D = m_CardTypeSprite[3];
			}
			else
			{
				this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[3].texture;
			}
			m_CardNameLabel.text = "PLATINUM";
			
			if(m_ToggleButtonClick != null)
			{
				m_ToggleButtonClick.normalSprite = "platinumcard_bg";
			}
			break;
			
			case CGameConstants.CardType.CARD_TYPE_LEGENDARY:
			
			if(m_BaseCardSprite != null)
			{
				m_BaseCardSprite.sprite2D = m_CardTypeSprite[4];
			}
			else
			{
				this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[4].texture;
			}
			m_CardNameLabel.text = "LEGENDARY";
			
			if(m_ToggleButtonClick != null)
			{
				m_ToggleButtonClick.normalSprite = "legendarycard_bg";
			}
			break;
		}

		m_PlaceHolderId = a_PlaceHolderId;
		// m_TempVar mirrors the place holder id as text.
		m_TempVar = m_PlaceHolderId.ToString();

		// This relies on m_playerdata, set at the top of this method.
		EnableDisableTickSprite(getPlayerData().IsThisCardSelected);

		if(m_ThisUIButton!=null)
		{
			m_ThisUIButton.tweenTarget = null;
		}
		
		if(m_ThisAnimatedButton!=null)
		{
			m_ThisAnimatedButton.tweenTarget = null;
		}
	}

	/// <summary>
	/// Changes the tick mark only in world tour team selection; in other states it keeps its
	/// current visibility. The selected path ends with the tick active.
	/// </summary>
	public void EnableDisableTickSprite(bool a_selected = false)
	{
		if(CGameFSM.Instance.CurrentState.m_stateEvent ==  CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE)
		{
			DebugUtils.Log(" cpData.IsThisCardSelected "+ getPlayerData().IsThisCardSelected,8,DebugCategory.ALL);
			
			if(a_selected)
			{
				m_TickMark.SetActive(true);
				m_TickMark.SetActive(false);
				m_TickMark.SetActive(true);
			} 
			else
			{
				m_TickMark.SetActive(false);

			}

		}
	}

	/// <summary>
	/// Rebinds another card to this card's player; that card's place holder id resets to 0.
	/// </summary>
	public void SetDataToBigCard(CCardData bigCard)
	{
		bigCard.SetDataToCard(m_playerdata);
	}
	
	
	/// <summary>
	/// Marks this card selected, then routes the purchase by game mode: in the store to the store
	/// page, and in team management to the team page, but only on its CardCatalogue tab. In any
	/// other case only the selection happens.
	/// </summary>
	public void BuyCardClicked()
	{
		gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();

		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Store)
		{
			CStorePage_new.Instance.CardButtonClickedToBuy();
		}
		else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.ManageTeam && CTeamManagementNewPage.Instance.m_SelectedTabId == CTeamManagementNewPage.EManageTeamTabId.CardCatalogue)
		{
			CTeamManagementNewPage.Instance.CardButtonClickedToBuy();
		}
	}

	/// <summary>
	/// Does nothing when the toggle button is unassigned.
	/// </summary>
	public void AddEventDelegate(EventDelegate aEventDelegate)
	{
		if (aEventDelegate != null && m_ToggleButtonClick != null) //we cant add the null event
		{
			m_ToggleButtonClick.onClick.Add(aEventDelegate);
		}
	}
}
