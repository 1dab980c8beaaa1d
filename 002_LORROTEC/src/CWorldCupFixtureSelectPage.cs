using UnityEngine;

/// <summary>
/// The World Cup fixtures: the next match to play, the rank table, and cancelling the tournament.
/// Before the World Cup is bought the player plays it on trial, and can buy it here.
/// </summary>
public class CWorldCupFixtureSelectPage : CUIPage
{
	#region CONSTANTS

	public const int GROUP_MATCHES_PER_TEAM = 6;

	#endregion

	#region PUBLIC_VARIABLES

	public GameObject m_BuyWorldCupButton;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_CUP_FIXTURE_SELECT_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart();
		NGUITools.SetActive(m_BuyWorldCupButton, !GameFSM.m_IsWorldCupPurchased);
	}

	#endregion

	#region WORLD CUP PURCHASE

	/// <summary>
	/// Buys the World Cup mode in-app (online and logged in only); the answer comes back to
	/// OnWorldCupPurchased.
	/// </summary>
	public void OnBuyWorldCupClicked()
	{
		if (GameFSM.m_IsWorldCupPurchased)
		{
			return;
		}
		if (!Singleton<NetworkManager>.Instance.IsOnline || !Singleton<UserManager>.Instance.IsLoggedin)
		{
			GameFSM.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
			return;
		}
		Singleton<CInAppManager>.Instance.PurchaseNonConsumable(CInAppManager.PRODUCT_ID_WORLD_CUP_UNLOCK);
	}

	/// <summary>
	/// The billing answer for the World Cup mode: { product id, bought (bool), error }. Only a bought
	/// World Cup is unlocked; it is saved and synced as the main menu does.
	/// </summary>
	public void OnWorldCupPurchased(object[] a_Response)
	{
		string t_ProductId = a_Response[0].ToString();
		bool t_DidSucceed = (bool)a_Response[1];
		DebugUtils.Log("CWorldCupFixtureSelectPage : OnWorldCupPurchased " + t_ProductId + " = " + t_DidSucceed);
		if (!t_DidSucceed || t_ProductId != CInAppManager.PRODUCT_ID_WORLD_CUP_UNLOCK)
		{
			return;
		}
		GameFSM.m_IsWorldCupPurchased = true;
		NGUITools.SetActive(m_BuyWorldCupButton, false);
		Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
		Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// Plays the player's next cup match: the first undecided match of his team in the stage he has
	/// reached (six group matches, then one match a stage).
	/// </summary>
	public void OnPlayMatchClicked()
	{
		int t_Stage = Mathf.Max(0, GameFSM.m_UserNoOfMatchecsPlayed - GROUP_MATCHES_PER_TEAM + 1);
		CFixtures t_Fixture = GameFSM.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[t_Stage];
		foreach (CWorldTourTeam t_Match in t_Fixture.m_lstOfTeam)
		{
			if (t_Match.m_winningTeamID == -1 && (t_Match.m_team1ID == GameFSM.WorldCup_PlayerTeamID || t_Match.m_team2ID == GameFSM.WorldCup_PlayerTeamID))
			{
				GameFSM.UserTeamID = GameFSM.WorldCup_PlayerTeamID;
				GameFSM.OppositionTeamID = t_Match.m_team1ID == GameFSM.WorldCup_PlayerTeamID ? t_Match.m_team2ID : t_Match.m_team1ID;
				GameFSM.MatchID = t_Match.m_iMatchID;
				GameFSM.WorldCUPPlayClicked();
				return;
			}
		}
		DebugUtils.Warning("CWorldCupFixtureSelectPage : no match left for team " + GameFSM.WorldCup_PlayerTeamID);
	}

	public void OnRankTableClicked()
	{
		GameFSM.OnWorldCupFixtureRankTableClick();
	}

	public void OnCancelTournamentClicked()
	{
		GameFSM.OnWorldCupFixtureCancleTournamentClick();
	}

	public void OnMainMenuClicked()
	{
		GameFSM.OnWorldCupFixtureMainMenuClick();
	}

	#endregion
}
