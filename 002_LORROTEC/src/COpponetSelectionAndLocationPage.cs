using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quick match set-up: the player's team, the opponent, the stadium and the match length. The
/// player's team starts as his favourite (home) team and can be any country he has unlocked
/// (mCountryLock). The longer match lengths are in-app purchases and stay locked until bought.
/// </summary>
public class COpponetSelectionAndLocationPage : CUIPage
{
	#region CONSTANTS

	private const string COUNTRY_LOCK_KEY = "CountryLock";

	/// <summary>
	/// The PlayerPrefs flag that an in-app purchase sets for each match length of m_OversOptions;
	/// empty for the length that is free.
	/// </summary>
	private static readonly string[] OVERS_PURCHASE_KEY = new string[] { string.Empty, "QuickMatchMode_2", "QuickMatchMode_5", "QuickMatchMode_20" };

	/// <summary>
	/// The in-app product that unlocks each match length of m_OversOptions (CInAppManager sets the flag
	/// above when it is bought); empty for the length that is free.
	/// </summary>
	private static readonly string[] OVERS_PRODUCT_ID = new string[] { string.Empty, CInAppManager.OVERS_2, CInAppManager.OVERS_5, CInAppManager.OVERS_20 };

	#endregion

	#region PUBLIC_VARIABLES

	public static COpponetSelectionAndLocationPage Instance;

	/// <summary>
	/// Per country (index = team id - 1): 1 when the player may play as that country.
	/// </summary>
	public int[] mCountryLock = new int[CGameSettings.TOTAL_TEAMS];

	/// <summary>
	/// The match lengths on offer, the free one first, then the ones bought in-app (2, 5 and 20 overs;
	/// "DefaultOvers" holds the index of the one bought last).
	/// </summary>
	public List<COvers> m_OversOptions = new List<COvers>()
	{
		new COvers() { m_NumberOfOver = 1, m_PowerPlayOver = 1 },
		new COvers() { m_NumberOfOver = 2, m_PowerPlayOver = 1 },
		new COvers() { m_NumberOfOver = 5, m_PowerPlayOver = 2 },
		new COvers() { m_NumberOfOver = 20, m_PowerPlayOver = 6 },
	};

	/// <summary>
	/// The flags of the teams (in CGameSettings.TeamFlagIconName order).
	/// </summary>
	public Sprite[] m_TeamFlags;

	/// <summary>
	/// The lock icon of each country (index = team id - 1).
	/// </summary>
	public List<GameObject> m_CountryLockIcons = new List<GameObject>();

	public UILabel m_UserTeamLabel;
	public UILabel m_OpponentTeamLabel;
	public UILabel m_StadiumLabel;
	public UILabel m_OversLabel;

	#endregion

	#region DATA_MEMBERS

	private int m_UserTeamID = 1;
	private int m_OpponentTeamID = 2;
	private int m_StadiumID = 1;
	private int m_OversIndex = 0;

	#endregion

	#region PROPERTIES

	public COvers SelectedOvers
	{
		get { return m_OversOptions[m_OversIndex]; }
	}

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.OPPONENT_SELECTION_AND_LOCATION_PAGE;
		Instance = this;
		LoadCountryLock();
	}

	protected override void OnStart()
	{
		base.OnStart();
		int t_HomeTeamID = GameFSM.UserHomeFavTeamsId;
		if (IsCountryUnlocked(t_HomeTeamID))
		{
			m_UserTeamID = t_HomeTeamID;
		}
		if (m_OpponentTeamID == m_UserTeamID)
		{
			m_OpponentTeamID = (m_UserTeamID % CGameSettings.TOTAL_TEAMS) + 1;
		}
		int t_DefaultOvers = PlayerPrefs.GetInt("DefaultOvers", 0);
		m_OversIndex = IsOversUnlocked(t_DefaultOvers) ? t_DefaultOvers : 0;
		UpdateDataForUnlock();
		RefreshLabels();
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Shows the flag of a_TeamId on a_Sprite. Team id n has flag n-1; team 0 shows the first flag.
	/// </summary>
	public static void SetTeamSprite(int a_TeamId, UI2DSprite a_Sprite)
	{
		if (a_Sprite == null || Instance == null || Instance.m_TeamFlags == null)
		{
			return;
		}
		int t_Index = a_TeamId > 0 ? a_TeamId - 1 : 0;
		if (t_Index < Instance.m_TeamFlags.Length)
		{
			a_Sprite.sprite2D = Instance.m_TeamFlags[t_Index];
		}
	}

	/// <summary>
	/// Saves mCountryLock and shows a lock on each country still locked.
	/// </summary>
	public void UpdateDataForUnlock()
	{
		string[] t_Values = new string[mCountryLock.Length];
		for (int t_Index = 0; t_Index < mCountryLock.Length; t_Index++)
		{
			t_Values[t_Index] = mCountryLock[t_Index].ToString();
			if (t_Index < m_CountryLockIcons.Count && m_CountryLockIcons[t_Index] != null)
			{
				NGUITools.SetActive(m_CountryLockIcons[t_Index], mCountryLock[t_Index] == 0);
			}
		}
		PlayerPrefs.SetString(COUNTRY_LOCK_KEY, string.Join(",", t_Values));
	}

	public bool IsCountryUnlocked(int a_TeamID)
	{
		return a_TeamID >= 1 && a_TeamID <= mCountryLock.Length && mCountryLock[a_TeamID - 1] == 1;
	}

	/// <summary>
	/// The free match length is always open; the others once their purchase flag is set.
	/// </summary>
	public bool IsOversUnlocked(int a_OversIndex)
	{
		if (a_OversIndex < 0 || a_OversIndex >= m_OversOptions.Count)
		{
			return false;
		}
		if (a_OversIndex >= OVERS_PURCHASE_KEY.Length || string.IsNullOrEmpty(OVERS_PURCHASE_KEY[a_OversIndex]))
		{
			return a_OversIndex == 0;
		}
		return PlayerPrefs.GetInt(OVERS_PURCHASE_KEY[a_OversIndex], 0) == 1;
	}

	private void LoadCountryLock()
	{
		string[] t_Values = PlayerPrefs.GetString(COUNTRY_LOCK_KEY, string.Empty).Split(',');
		for (int t_Index = 0; t_Index < mCountryLock.Length && t_Index < t_Values.Length; t_Index++)
		{
			int t_Value;
			if (int.TryParse(t_Values[t_Index], out t_Value))
			{
				mCountryLock[t_Index] = t_Value;
			}
		}
	}

	private void RefreshLabels()
	{
		m_UserTeamLabel.text = CGameSettings.TeamName[m_UserTeamID - 1, 0];
		m_OpponentTeamLabel.text = CGameSettings.TeamName[m_OpponentTeamID - 1, 0];
		m_StadiumLabel.text = "STADIUM " + m_StadiumID;
		m_OversLabel.text = SelectedOvers.m_NumberOfOver + (SelectedOvers.m_NumberOfOver == 1 ? " OVER" : " OVERS");
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// Picks the player's team; a locked country is refused.
	/// </summary>
	public void OnUserTeamSelected(int a_TeamID)
	{
		if (!IsCountryUnlocked(a_TeamID) || a_TeamID == m_OpponentTeamID)
		{
			DebugUtils.Log("COpponetSelectionAndLocationPage : team " + a_TeamID + " can't be picked");
			return;
		}
		m_UserTeamID = a_TeamID;
		RefreshLabels();
	}

	public void OnOpponentSelected(int a_TeamID)
	{
		if (a_TeamID < 1 || a_TeamID > CGameSettings.TOTAL_TEAMS || a_TeamID == m_UserTeamID)
		{
			return;
		}
		m_OpponentTeamID = a_TeamID;
		RefreshLabels();
	}

	public void OnStadiumSelected(int a_StadiumID)
	{
		if (a_StadiumID < 1)
		{
			return;
		}
		m_StadiumID = a_StadiumID;
		RefreshLabels();
	}

	/// <summary>
	/// Picks a match length; one not bought yet is offered for purchase instead (once bought,
	/// CInAppManager opens the quick match again with it).
	/// </summary>
	public void OnOversSelected(int a_OversIndex)
	{
		if (!IsOversUnlocked(a_OversIndex))
		{
			DebugUtils.Log("COpponetSelectionAndLocationPage : match length " + a_OversIndex + " is locked");
			if (a_OversIndex > 0 && a_OversIndex < OVERS_PRODUCT_ID.Length)
			{
				Singleton<CInAppManager>.Instance.PurchaseNonConsumable(OVERS_PRODUCT_ID[a_OversIndex]);
			}
			return;
		}
		m_OversIndex = a_OversIndex;
		RefreshLabels();
	}

	public void OnNextButtonClicked()
	{
		GameFSM.TeamSelectionNextButtonClicked(m_UserTeamID, m_OpponentTeamID, m_StadiumID, SelectedOvers);
	}

	public void OnBackButtonClicked()
	{
		GameFSM.TeamSelectionBackButtonClicked();
	}

	#endregion
}
