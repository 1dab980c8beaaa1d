using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's game profile: team name, experience, match record, FTUE status, favourite team,
/// whether the starter cards were granted, team logo, sync version (RCProfileData), and the
/// objective data (UserObjectivesData).
/// It is kept on the device (PlayerPrefs "UserProfileRC": a JSON object with the game document's
/// keys pro2, dob2, storage2 and ach2) and loaded when first used, so the FTUE status is known at
/// start before anything is fetched. For a logged-in player whose game document
/// (UserProfileProCricket_&lt;user&gt;) is on the device, SaveAllData also merges these keys into
/// it and sends the game document to the server. The strings are those StorageManager sends (GetString,
/// ...ToCSVJSON) and CGameFSM reads back (SetUserProfile, SetUserDaliyObjective, setUserStorage,
/// setAchievement).
/// </summary>
public class CUserProfileRC
{
	#region Constants
	private const string KEY_LOCAL_PROFILE = "UserProfileRC";
	#endregion

	#region RCProfileData
	/// <summary>
	/// The profile; its string (pro2) is
	/// "XP,wins,losses,draws,teamName,FTUEStatus,favTeamId,cardsGranted,logoId,homeFavTeamId,syncVersion".
	/// </summary>
	[Serializable]
	public class CRCProfileData
	{
		#region Fields
		private string m_strTeamName = string.Empty;
		private int m_iGameXP;
		private int m_iMatchWin;
		private int m_iMatchLose;
		private int m_iMatchDraw;
		private CFTUEManager.eFTUEStatus m_eFTUEStatus = CFTUEManager.eFTUEStatus.Start;
		private int m_iFavTeamID = -1;
		private bool m_bFTUECardsGranted;
		private int m_iTeamLogoId;
		public int m_iSyncVersion;
		#endregion

		#region Properties
		public string TeamName
		{
			get { return m_strTeamName; }
			set { m_strTeamName = value ?? string.Empty; }
		}

		public int GameXP
		{
			get { return m_iGameXP; }
			set { m_iGameXP = value; }
		}

		public int MatchWin
		{
			get { return m_iMatchWin; }
			set { m_iMatchWin = value; }
		}

		public int MatchLose
		{
			get { return m_iMatchLose; }
			set { m_iMatchLose = value; }
		}

		public int MatchDraw
		{
			get { return m_iMatchDraw; }
			set { m_iMatchDraw = value; }
		}

		public bool FTUECardsGranted
		{
			get { return m_bFTUECardsGranted; }
			set { m_bFTUECardsGranted = value; }
		}

		public int TeamLogoId
		{
			get { return m_iTeamLogoId; }
			set { m_iTeamLogoId = value; }
		}
		#endregion

		#region Public Methods
		public CFTUEManager.eFTUEStatus GetFTUEStatus()
		{
			return m_eFTUEStatus;
		}

		public void SetFTUEStatus(CFTUEManager.eFTUEStatus a_eStatus)
		{
			m_eFTUEStatus = a_eStatus;
		}

		public void SetFAVTeamID(int a_iTeamID)
		{
			m_iFavTeamID = a_iTeamID;
		}

		/// <summary>
		/// The pro2 string. The team name loses the characters the reader splits or strips on
		/// (comma, semicolon, quote).
		/// </summary>
		public string GetString()
		{
			string aTeamName = m_strTeamName.Replace(",", string.Empty).Replace(";", string.Empty).Replace("\"", string.Empty);
			int aHomeFavTeam = (CGameFSM.Instance != null) ? CGameFSM.Instance.UserHomeFavTeamsId : PlayerPrefs.GetInt("UserHomeFavTeamsId", -1);
			return string.Join(",", new string[]
			{
				m_iGameXP.ToString(CultureInfo.InvariantCulture),
				m_iMatchWin.ToString(CultureInfo.InvariantCulture),
				m_iMatchLose.ToString(CultureInfo.InvariantCulture),
				m_iMatchDraw.ToString(CultureInfo.InvariantCulture),
				aTeamName,
				m_eFTUEStatus.ToString(),
				m_iFavTeamID.ToString(CultureInfo.InvariantCulture),
				m_bFTUECardsGranted.ToString(),
				m_iTeamLogoId.ToString(CultureInfo.InvariantCulture),
				aHomeFavTeam.ToString(CultureInfo.InvariantCulture),
				m_iSyncVersion.ToString(CultureInfo.InvariantCulture)
			});
		}

		/// <summary>
		/// Reads a pro2 string back as CGameFSM.SetUserProfile does: ';' and '"' dropped, fields by
		/// position, missing fields keep their value. The home team (field 9) is CGameFSM's.
		/// </summary>
		public void SetFromString(string a_strProfile)
		{
			string[] aWords = a_strProfile.Replace(";", string.Empty).Replace("\"", string.Empty).Split(',');
			for (int i = 0; i < aWords.Length; i++)
			{
				switch (i)
				{
				case 0: m_iGameXP = int.Parse(aWords[i], CultureInfo.InvariantCulture); break;
				case 1: m_iMatchWin = int.Parse(aWords[i], CultureInfo.InvariantCulture); break;
				case 2: m_iMatchLose = int.Parse(aWords[i], CultureInfo.InvariantCulture); break;
				case 3: m_iMatchDraw = int.Parse(aWords[i], CultureInfo.InvariantCulture); break;
				case 4: m_strTeamName = aWords[i]; break;
				case 5: m_eFTUEStatus = CUtilities.ConvertStringToEnum<CFTUEManager.eFTUEStatus>(aWords[i]); break;
				case 6: m_iFavTeamID = int.Parse(aWords[i], CultureInfo.InvariantCulture); break;
				case 7: m_bFTUECardsGranted = bool.Parse(aWords[i]); break;
				case 8: m_iTeamLogoId = Math.Max(0, int.Parse(aWords[i], CultureInfo.InvariantCulture)); break;
				case 10: m_iSyncVersion = int.Parse(aWords[i], CultureInfo.InvariantCulture); break;
				}
			}
		}
		#endregion
	}
	#endregion

	#region datamember's
	private static CUserProfileRC m_Instance = null;

	private CRCProfileData m_RCProfileData = new CRCProfileData();
	private CObjectiveAndAchievementSaveData m_UserObjectivesData = new CObjectiveAndAchievementSaveData();
	#endregion

	#region Properties
	/// <summary>
	/// The profile; created, and loaded from the device, on first use.
	/// </summary>
	public static CUserProfileRC Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new CUserProfileRC();
				m_Instance.LoadLocalData();
			}
			return m_Instance;
		}
	}

	public CRCProfileData RCProfileData
	{
		get { return m_RCProfileData; }
	}

	public CObjectiveAndAchievementSaveData UserObjectivesData
	{
		get { return m_UserObjectivesData; }
	}
	#endregion

	#region Constructor
	private CUserProfileRC()
	{
	}
	#endregion

	#region Public Methods
	public CFTUEManager.eFTUEStatus GetFTUEStatus()
	{
		return m_RCProfileData.GetFTUEStatus();
	}

	/// <summary>
	/// Sets the FTUE status (the section the game resumes the tutorial at) and, unless told not
	/// to, saves the profile.
	/// </summary>
	public void SetFTUEStatus(CFTUEManager.eFTUEStatus a_eStatus, bool a_bShouldSaveToFile = true)
	{
		DebugUtils.Log("Profile FTUE status " + m_RCProfileData.GetFTUEStatus() + " -> " + a_eStatus + " (save " + a_bShouldSaveToFile + ")", (int)DebugLev.DEBUG, DebugCategory.ALL);
		m_RCProfileData.SetFTUEStatus(a_eStatus);
		if (a_bShouldSaveToFile)
		{
			SaveAllData(true);
		}
	}

	public void SetFavouriteTeam(int a_iTeamID)
	{
		m_RCProfileData.SetFAVTeamID(a_iTeamID);
		SaveAllData(true);
	}

	/// <summary>
	/// Saves the profile and the objective data on the device; for a logged-in player whose game
	/// document is on the device, they are merged into it too and, when a_bShouldSyncToServer and
	/// online, the whole game document (with the tours) is sent to the server.
	/// </summary>
	public void SaveAllData(bool a_bShouldSyncToServer)
	{
		string aContent = CUtilities.DictionaryToJson(GetDocument());
		PlayerPrefs.SetString(KEY_LOCAL_PROFILE, aContent);
		PlayerPrefs.Save();
		DebugUtils.Log("Profile saved: " + aContent, (int)DebugLev.TRACE, DebugCategory.ALL);

		if (Singleton<UserManager>.Instance.IsLoggedin && CGameFSM.Instance != null
		    && !string.IsNullOrEmpty(Singleton<StorageManager>.Instance.ReadFromGameSpecificData()))
		{
			Singleton<StorageManager>.Instance.SaveOrUpdateDocumentByKeyValueInLocal(Singleton<StorageManager>.Instance.DbName, StorageManager.m_GameSpecificUserDataCollection, StorageManager.m_userIdKey, Singleton<UserManager>.Instance.UserName, aContent, false, a_bShouldSyncToServer);
			if (a_bShouldSyncToServer && Singleton<NetworkManager>.Instance.IsOnline)
			{
				Singleton<StorageManager>.Instance.SynGameCollectionToServer();
			}
		}
	}
	#endregion

	#region Implimentation
	private Dictionary<string, string> GetDocument()
	{
		Dictionary<string, string> aDocument = new Dictionary<string, string>();
		aDocument.Add(StorageManager.m_userProfileKeyRC, m_RCProfileData.GetString());
		aDocument.Add(StorageManager.m_userDaliyObjective, m_UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
		aDocument.Add(StorageManager.m_userStorageRC, m_UserObjectivesData.LocalStorageObjectToCSVJSON());
		aDocument.Add(StorageManager.KEY_ACHIEVEMENT_VERSION, m_UserObjectivesData.AchivementObjectToCSVJSON());
		return aDocument;
	}

	/// <summary>
	/// Loads the profile saved on the device, if any (a new player keeps the defaults: FTUE at
	/// Start).
	/// </summary>
	private void LoadLocalData()
	{
		string aContent = PlayerPrefs.GetString(KEY_LOCAL_PROFILE, string.Empty);
		if (string.IsNullOrEmpty(aContent))
		{
			DebugUtils.Log("No profile on the device: new profile", (int)DebugLev.DEBUG, DebugCategory.ALL);
			return;
		}

		try
		{
			JSON aDocument = new JSON(aContent);
			if (aDocument.ContainsKey(StorageManager.m_userProfileKeyRC))
			{
				m_RCProfileData.SetFromString((string)aDocument[StorageManager.m_userProfileKeyRC]);
			}
			m_UserObjectivesData.ReadFromCSVJSON(ReadKey(aDocument, StorageManager.m_userDaliyObjective), ReadKey(aDocument, StorageManager.m_userStorageRC), ReadKey(aDocument, StorageManager.KEY_ACHIEVEMENT_VERSION));
			DebugUtils.Log("Profile loaded from the device, FTUE status " + m_RCProfileData.GetFTUEStatus(), (int)DebugLev.DEBUG, DebugCategory.ALL);
		}
		catch (Exception e)
		{
			DebugUtils.Error("The profile saved on the device could not be read (" + e.Message + "): " + aContent);
		}
	}

	private static string ReadKey(JSON a_Document, string a_strKey)
	{
		return a_Document.ContainsKey(a_strKey) ? (string)a_Document[a_strKey] : string.Empty;
	}
	#endregion
}
