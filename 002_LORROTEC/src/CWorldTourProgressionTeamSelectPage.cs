using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Picks the eleven cards the player fields in the next world tour match from the cards he holds.
/// Tapping a card (CCardData, through IdSelected) adds it to the eleven or takes it out again; play
/// starts the fixture's next match with them.
/// </summary>
public class CWorldTourProgressionTeamSelectPage : CUIPage
{
	#region CONSTANTS

	public const int PLAYERS_IN_TEAM = 11;

	#endregion

	#region PUBLIC_VARIABLES

	public static CWorldTourProgressionTeamSelectPage Instance;

	public UILabel m_SelectedCountLabel;

	/// <summary>
	/// The card item prefab (CCardData, CCardCDMHandler): one is listed per card the player holds.
	/// </summary>
	public GameObject m_GridItem;

	#endregion

	#region DATA_MEMBERS

	/// <summary>
	/// The chosen cards: placeholder id (the card in the inventory) to player id, in the order chosen.
	/// </summary>
	private Dictionary<long, long> m_SelectedPlayers = new Dictionary<long, long>();

	private List<GameObject> m_Cards = new List<GameObject>();

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE;
		Instance = this;
	}

	/// <summary>
	/// The page lists the player's cards, each named "Card" and its player's id, and opens with the
	/// first eleven picked; taps change the pick.
	/// </summary>
	protected override void OnStart()
	{
		base.OnStart();
		m_SelectedPlayers.Clear();
		m_Cards.ForEach(aCard => Destroy(aCard));
		m_Cards.Clear();
		List<CInventoryItem> t_Inventory = Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.NoFilter);
		foreach (CInventoryItem t_Card in t_Inventory)
		{
			GameObject t_Item = NGUITools.AddChild(gameObject, m_GridItem);
			t_Item.name = "Card" + t_Card.m_PlayerId;
			t_Item.GetComponent<CCardData>().SetDataToCard(Singleton<CMasterTables>.Instance.GetPlayerDataById(t_Card.m_PlayerId), t_Card.m_PlaceHolderId);
			m_Cards.Add(t_Item);
		}
		foreach (CInventoryItem t_Card in t_Inventory.Take(PLAYERS_IN_TEAM))
		{
			m_SelectedPlayers.Add(t_Card.m_PlaceHolderId, t_Card.m_PlayerId);
		}
		m_SelectedCountLabel.text = m_SelectedPlayers.Count + "/" + PLAYERS_IN_TEAM;
	}

	#endregion

	#region METHODS

	/// <summary>
	/// The card just tapped (CCardCDMHandler.selectedCard, showing a_PlayerData) joins the eleven, or
	/// leaves it when already in. A twelfth card is refused.
	/// </summary>
	public void IdSelected(CPlayerData a_PlayerData)
	{
		long t_PlaceHolderId = a_PlayerData.m_Id;
		if (CCardCDMHandler.selectedCard != null && CCardCDMHandler.selectedCard.getCardData() != null)
		{
			t_PlaceHolderId = CCardCDMHandler.selectedCard.getCardData().PlaceHolderId;
		}

		if (m_SelectedPlayers.ContainsKey(t_PlaceHolderId))
		{
			m_SelectedPlayers.Remove(t_PlaceHolderId);
		}
		else if (m_SelectedPlayers.Count < PLAYERS_IN_TEAM)
		{
			m_SelectedPlayers.Add(t_PlaceHolderId, a_PlayerData.m_Id);
		}
		else
		{
			DebugUtils.Log("CWorldTourProgressionTeamSelectPage : the team already has " + PLAYERS_IN_TEAM + " players");
		}
		m_SelectedCountLabel.text = m_SelectedPlayers.Count + "/" + PLAYERS_IN_TEAM;
	}

	/// <summary>
	/// The fixture's next match still to be played (null when all are played).
	/// </summary>
	private CWorldTourTeam GetNextMatch()
	{
		CFixtures t_Fixture = GameFSM.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture;
		if (t_Fixture == null || t_Fixture.m_lstOfTeam == null)
		{
			return null;
		}
		foreach (CWorldTourTeam t_Match in t_Fixture.m_lstOfTeam)
		{
			if (t_Match.m_MatchStatus != CWorldTourTeam.EMatchStatus.WIN && t_Match.m_MatchStatus != CWorldTourTeam.EMatchStatus.LOSE
				&& t_Match.m_MatchStatus != CWorldTourTeam.EMatchStatus.DRAW)
			{
				return t_Match;
			}
		}
		return null;
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// Plays the fixture's next match (the player's team is its first team) with the eleven chosen.
	/// </summary>
	public void OnPlayButtonClicked()
	{
		if (m_SelectedPlayers.Count != PLAYERS_IN_TEAM)
		{
			DebugUtils.Log("CWorldTourProgressionTeamSelectPage : pick " + PLAYERS_IN_TEAM + " players first");
			return;
		}
		CWorldTourTeam t_Match = GetNextMatch();
		if (t_Match == null)
		{
			DebugUtils.Warning("CWorldTourProgressionTeamSelectPage : no match left in this fixture");
			return;
		}
		int t_Overs = WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(t_Match.m_iMatchID).m_Overs;
		DebugUtils.Log("CWorldTourProgressionTeamSelectPage : plays match " + t_Match.m_iMatchID + " with cards " + string.Join(",", m_SelectedPlayers.Values));
		GameFSM.WorldTourPlayClick(t_Match.m_team1ID, t_Match.m_team2ID, CGameSettings.CurrentStadiumID, t_Overs, new Dictionary<long, long>(m_SelectedPlayers), t_Match.m_iMatchID);
	}

	/// <summary>
	/// Cancelling a trophy with matches played asks first (their progress is lost); the answer goes to
	/// CWorldTourPageState.
	/// </summary>
	public void OnCancelTourClicked()
	{
		if (GameFSM.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_MatchPlayed == 0)
		{
			GameFSM.TeamSelectCancleTour();
			return;
		}
		CUIManager.Instance.AddPage(EUIPageId.GENERIC_POPUP, aPage => ((CGenericPopupPage)aPage).ShowPopUp(
			"You will lose the progress of this trophy. Cancel it?", CGenericPopupPage.eMessageType.Info, "Confirmation", CGenericPopupPage.EPopupId.Popup3));
	}

	public void OnBackButtonPressed()
	{
		GameFSM.TeamSelectBack();
	}

	#endregion
}
