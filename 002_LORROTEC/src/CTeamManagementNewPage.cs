using UnityEngine;

/// <summary>
/// Team management: the player's squad of cards and the catalogue of cards to buy. Tapping (or
/// holding) a squad card opens its details; tapping a catalogue card asks to buy it. The first visit
/// shows the team management tutorial over the page.
/// </summary>
public class CTeamManagementNewPage : CUIPage
{
	#region ENUMS

	public enum EManageTeamTabId
	{
		Squad,
		CardCatalogue
	}

	#endregion

	#region PUBLIC_VARIABLES

	public static CTeamManagementNewPage Instance;

	public EManageTeamTabId m_SelectedTabId = EManageTeamTabId.Squad;

	public GameObject m_SquadContent;
	public GameObject m_CardCatalogueContent;
	public UILabel m_InventoryCountLabel;

	/// <summary>
	/// The details of the card tapped in the squad.
	/// </summary>
	public GameObject m_PlayerDetailPopup;
	public UILabel m_PlayerDetailNameLabel;

	/// <summary>
	/// "Buy this card?" for a catalogue card, with its price, and the message when it can't be bought.
	/// </summary>
	public GameObject m_BuyConfirmationPopup;
	public UILabel m_BuyPriceLabel;
	public UILabel m_BuyMessageLabel;

	#endregion

	#region DATA_MEMBERS

	private CCardData m_CardToBuy;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.TEAM_MANAGEMENT_PAGE;
		Instance = this;
	}

	protected override void OnStart()
	{
		base.OnStart();
		m_PlayerDetailPopup.SetActive(false);
		m_BuyConfirmationPopup.SetActive(false);
		m_BuyMessageLabel.text = string.Empty;
		SelectTab(m_SelectedTabId);
		ProcessInventoryComplete();

		if (PlayerPrefs.GetInt("rms_ftue_teammanagement", 0) == 0)
		{
			PlayerPrefs.SetInt("rms_ftue_teammanagement", 1);
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.FTUE_TEAMMANAGEMENT, null);
		}
	}

	#endregion

	#region METHODS

	public void ShowCardCatalogue()
	{
		SelectTab(EManageTeamTabId.CardCatalogue);
	}

	/// <summary>
	/// The user's inventory is loaded: shows how many cards he holds and how many slots he has.
	/// </summary>
	public void ProcessInventoryComplete()
	{
		m_InventoryCountLabel.text = CUserInventory.Instance.GetInventoryItemCount() + "/" + CUserInventory.Instance.GetInventorySlots();
	}

	private void SelectTab(EManageTeamTabId a_TabId)
	{
		m_SelectedTabId = a_TabId;
		NGUITools.SetActive(m_SquadContent, a_TabId == EManageTeamTabId.Squad);
		NGUITools.SetActive(m_CardCatalogueContent, a_TabId == EManageTeamTabId.CardCatalogue);
	}

	private void ShowPlayerDetail(int a_CardId)
	{
		if (CCardCDMHandler.selectedCard != null && CCardCDMHandler.selectedCard.getCardData() != null)
		{
			m_PlayerDetailNameLabel.text = CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_DisplayName;
		}
		m_PlayerDetailPopup.SetActive(true);
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnSquadTabClicked()
	{
		SelectTab(EManageTeamTabId.Squad);
	}

	public void OnCardCatalogueTabClicked()
	{
		SelectTab(EManageTeamTabId.CardCatalogue);
	}

	/// <summary>
	/// A squad card was tapped (CCardData): its details open.
	/// </summary>
	public void OnTapButton(int a_CardId)
	{
		ShowPlayerDetail(a_CardId);
	}

	/// <summary>
	/// A card was held down (CCardData): its details open.
	/// </summary>
	public void OnTapAndHoldButton(int a_CardId)
	{
		ShowPlayerDetail(a_CardId);
	}

	/// <summary>
	/// Closes the card details.
	/// </summary>
	public void OnCloseButtonClicked()
	{
		m_PlayerDetailPopup.SetActive(false);
	}

	/// <summary>
	/// A catalogue card was tapped (CCardData.BuyCardClicked, after it made itself the selected card):
	/// asks to buy it at its price.
	/// </summary>
	public void CardButtonClickedToBuy()
	{
		if (CCardCDMHandler.selectedCard == null || CCardCDMHandler.selectedCard.getCardData() == null)
		{
			return;
		}
		m_CardToBuy = CCardCDMHandler.selectedCard.getCardData();
		CPlayerData t_Player = m_CardToBuy.getPlayerData();
		m_BuyPriceLabel.text = t_Player.CurrentBuyPrice + " " + ((CGameConstants.CurrenySprite)t_Player.m_BuyCurrencyType);
		m_BuyMessageLabel.text = string.Empty;
		m_BuyConfirmationPopup.SetActive(true);
	}

	/// <summary>
	/// Buys the card asked about: it needs a free inventory slot and enough of its currency (silver
	/// for Coins, gold for Goldbar).
	/// </summary>
	public void OnBuyConfirmClicked()
	{
		if (m_CardToBuy == null)
		{
			return;
		}
		CPlayerData t_Player = m_CardToBuy.getPlayerData();
		int t_Price = t_Player.CurrentBuyPrice;
		CGameConstants.CurrenySprite t_Currency = (CGameConstants.CurrenySprite)t_Player.m_BuyCurrencyType;

		if (CUserInventory.Instance.GetEmptyInventorySlots() <= 0)
		{
			m_BuyMessageLabel.text = "YOU HAVE NO FREE INVENTORY SLOT.";
			return;
		}
		if (t_Currency == CGameConstants.CurrenySprite.Goldbar)
		{
			if (CUserInventory.Instance.UserProfile.Gold < t_Price)
			{
				m_BuyMessageLabel.text = "YOU DO NOT HAVE ENOUGH GOLD.";
				return;
			}
			CUserInventory.Instance.UserProfile.DeductGold(t_Price);
		}
		else
		{
			if (CUserInventory.Instance.UserProfile.Dust < t_Price)
			{
				m_BuyMessageLabel.text = "YOU DO NOT HAVE ENOUGH SILVER.";
				return;
			}
			CUserInventory.Instance.UserProfile.DeductDust(t_Price);
		}

		CUserInventory.Instance.BuyItem(m_CardToBuy.GetId());
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
		DebugUtils.Log("CTeamManagementNewPage : bought card " + m_CardToBuy.GetId());
		m_CardToBuy = null;
		m_BuyConfirmationPopup.SetActive(false);
		ProcessInventoryComplete();
	}

	public void OnBuyCancelClicked()
	{
		m_CardToBuy = null;
		m_BuyConfirmationPopup.SetActive(false);
	}

	public void OnPlayButtonClicked()
	{
		GameFSM.TeamManagementPlayButtonClicked();
	}

	public void OnManageTeamBack()
	{
		GameFSM.TeamManagementBackButtonClickCallBack();
	}

	#endregion
}
