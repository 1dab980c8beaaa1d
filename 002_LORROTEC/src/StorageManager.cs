/*
 * Reads and writes the player's data in the App42 storage service and mirrors it into per-user
 * files under Application.persistentDataPath. Many request methods first set NetworkManager's
 * NetwokCallToken to a NetworkCall and pass the handler GetCallBack makes for it, so OnException
 * can tell which request failed and then reset the token. Player data lives in two documents keyed
 * by uid: an inventory document (inventory, profile, mail, sales) and a game-specific one (RC
 * profile, objectives, achievements, tour, World Cup and purchase state). In local-only or PC
 * builds, SaveOrUpdateDocumentByKeyValueInLocal merges keys into the local file and runs the
 * completion step the token names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;


/// <summary>
/// This controls Storage related calls of the app42 library.
/// </summary>
public class StorageManager:Singleton<StorageManager>,ISingleton
{
    /// <summary>
    /// Each Log call appends one entry as "&gt;&gt;" plus the message plus a newline. The field is
    /// private and nothing in the class resets it, so LoadingLogs returns everything logged so far.
    /// </summary>
    private static string loadingLogs=string.Empty;
    /// <summary>
    /// This is the suffix shared by every versioned key below. Those keys are static field
    /// initializers evaluated once when the type is first used, so assigning NewVersion later does
    /// not change them. With "101", KEY_LATESTDAILYOBJECTIVES becomes "latestObjectives2-101".
    /// </summary>
    public static string NewVersion = "101"; //Change Version  
    public static string VersionDataID = "ver-" + NewVersion;
    public static string KEY_ECONOMYMASTER_VERSION = "economyMaster-" + NewVersion;
    public static string KEY_DAILY_OBJECTIVE_VERSION =  "do2-" + NewVersion;
	public static string KEY_ESSENICATIONAL_ASSETBUNDLES = "eab2-" + NewVersion;
	public static string KEY_ASSETBUNDLES = "ab2-"+NewVersion;
	public static string KEY_OTHER_ASSETBUNDLES = "oab2-"+NewVersion;
    public static string KEY_ECONOMYDATA_VERSION = "ecoData1-" + NewVersion;
    public static string KEY_EVENTSDATA_VERSION = "wdm-" + NewVersion;
    public static string KEY_LATESTDAILYOBJECTIVES = "latestObjectives2-" + NewVersion;
	public static string KEY_ABUSIVEDATA_VERSION = "abuse-" + NewVersion;
    public static string KEY_MASTER_TABLE_VERSION = "mtd-" + NewVersion;
    public static string KEY_PROMOTION_DATA_VERSION = "promo2-" + NewVersion;
    public static string KEY_STORE_UI_DATA_VERSION = "storeTabData-" + NewVersion;
    public static string KEY_AB_TEST_VERSION = "test2-" + NewVersion;
    public static string KEY_BATTING_XML_VERSION = "battingXmlData-" + NewVersion;
    public static string KEY_WORLDTOURMATCHINFODATA_VERSION = "worldTourMatchInfo-" + NewVersion;
    public static string KEY_GAME_STORE_URL = "Game_Store_URL-" + NewVersion;
    public static string KEY_GAME_VERSION = "gm2And-" + NewVersion;

    #region Useful Constants
    /// <summary>
    /// Collection names double as local file prefixes. SaveOrUpdateDocumentByKeyValueInLocal writes
    /// persistentDataPath/&lt;collection&gt;_&lt;user&gt;, while ReadFromUserData and
    /// ReadFromGameSpecificData hard-code "UserData_" and "UserProfileProCricket_". These two
    /// values must therefore stay in step with those readers.
    /// </summary>
    public const string m_userInventoryCollection = "UserData";
    public const string m_GameSpecificUserDataCollection = "UserProfileProCricket";
	public const string m_EventsUserDataCollection = "UserDataEventsProCricket";
    /// <summary>
    /// Every per-user document is found by this field. The create and sync methods also write it
    /// into the document body, holding UserManager's UserName.
    /// </summary>
    public const string m_userIdKey = "uid";
    /// <summary>
    /// These are fields of the inventory collection document. CompareLocalAndServerData parses pro1
    /// as comma values whose first two are silver and gold. It parses inv as ';'-separated entries
    /// whose first entry starts with the slot count.
    /// </summary>
    public const string m_userInventoryKey = "inv";
    public const string m_userProfileKey = "pro1";
    public const string m_userSalesKey = "sales";
    public const string m_userEventsDataKey = "evnt";
    public const string m_userMailKey = "pendingGiftCard";
    public const string m_fbIdKey = "fbId";
    public const string KEY_ACHIEVEMENT_VERSION = "ach2";
    public const string KEY_FEATURE_PALYER_VERSION = "featuredPlayersData";
    /// <summary>
    /// These are fields of the game-specific collection document, filled by UpdateGameCollection,
    /// CreateDefaultData and SynGameCollectionToServer. CompareLocalAndServerData reads experience
    /// from field 0 and the tutorial value from field 5 of pro2's first ';' part.
    /// </summary>
    public const string m_userProfileKeyRC = "pro2";
    public const string m_userStorageRC = "storage2";
    public const string m_userDaliyObjective = "dob2";
    public const string m_userSeasonKey = "season";
    public const string m_userFixtureKey = "fixture";
    public const string m_userFixtureTeamKey = "fixtureTeam";
    /// <summary>
    /// Holds a comma string built in three places: team id, matches played, two literal zeros,
    /// World Cups won and the purchase value. The compare step reads field 1 as matches played.
    /// </summary>
    public const string m_userWorldCup_infoKey = "WorldCup_UserInfo";
    public const string m_userWorldCupGroupStageKey = "WorldCup_GroupStage";
    public const string m_userWorldCupQualifierStageKey = "WorldCup_QualifierStage";
    public const string m_userWorldCupSemifinalStageKey = "WorldCup_SemifinalStage";
    public const string m_userWorldCupFinalStageKey = "WorldCup_FinalStage";
    public const string m_userRemoveAds_infoKey = "RemoveAds_Info";
    public const string m_userOnlyBatting_infoKey = "OnlyBatting_Info";
    public const string m_userOnlyBattingLevel_infoKey = "OnlyBattingLevel_Info";
    public const string m_userPlayerCountryLevel_infoKey = "PlayerCountryLevel_Info";
    /// <summary>
    /// These are the quick-match entries for 2, 5 and 20 overs. UpdateGameCollection fills them
    /// from PlayerPrefs, while the create and sync methods fill them from CGameFSM fields.
    /// </summary>
    public const string m_QuickMatchOver_2_infoKey = "QuickMatchOver_2";
    public const string m_QuickMatchOver_5_infoKey = "QuickMatchOver_5";
    public const string m_QuickMatchOver_20_infoKey = "QuickMatchOver_20";

    #endregion

    #region Variables
    /// <summary>
    /// Stays null until ReInitialize finds NetworkManager online with a ServiceAPI. Request methods
    /// dereference it directly, so ReInitialize must have succeeded first.
    /// </summary>
    com.shephertz.app42.paas.sdk.csharp.storage.StorageService m_StorageService;
    /// <summary>
    /// The database name is passed with every request and to the local writer.
    /// </summary>
    string m_dbName         = "MAIN";
    string m_masterTableCollection = "MasterTableData";
    string m_aBTestCollection = "ActiveABTestGm2";
	string m_eventCollection = "EventsData";
    string m_facebookCollection = "FacebookIdData";
    /// <summary>
    /// Server id of the inventory document, empty until assigned through InventoryDocId.
    /// UpdateCommonCollection sends nothing to the server while it is empty. The local
    /// LoadUserInventory and CreateUserInventory completions reset it to empty.
    /// </summary>
    string m_inventoryDocId = string.Empty;
    /// <summary>
    /// Id of the game-specific document. UpdateGameCollection sends keys to the server only when it
    /// is non-empty, and the local load and create completions clear it.
    /// </summary>
    string m_userDataDocId = string.Empty;
    /// <summary>
    /// Id of the DRM document that UpdateDRMUIDData writes to, set through DRMDocId.
    /// </summary>
    string m_drmDocId = string.Empty;
    /// <summary>
    /// Reset to false when a local UpdateUserData completion runs in
    /// SaveOrUpdateDocumentByKeyValueInLocal.
    /// </summary>
    public bool IsComingForObjectivesAndAchievments = false;

    /// <summary>
    /// Holds the text of the last success object or exception, overwritten by OnSuccess and
    /// OnException.
    /// </summary>
    string result = string.Empty;
    /// <summary>
    /// While true, OnException shows the in-app failure popup instead of its token-based handling.
    /// OnSuccess clears it; OnException does not.
    /// </summary>
    bool m_isStoringInAppPurcahseData = false;

    StringCipher m_encrytiponKeys;

    /// <summary>
    /// StartSyncToServer raises SyncToServerInProgress, and SaveOrUpdateDocumentByKeyValueInLocal
    /// raises ShouldSyncToServer when asked to. Neither is cleared within this class.
    /// </summary>
    public bool SyncToServerInProgress = false;
    public bool ShouldSyncToServer     = false;

    #endregion

    /// <summary>
    /// The constructor is private, so code outside the class cannot construct it; the instance is
    /// reached through the Singleton base.
    /// </summary>
    private StorageManager()
    {
    }

    #region Interface_Implementation
    /// <summary>
    /// Called when the singleton instance is created.
    /// </summary>
    public void OnInstanceCreated()
    {
        // The cipher is created before ReInitialize, so it exists even when ReInitialize returns
        // early because the network is unavailable.
        m_encrytiponKeys = new StringCipher();
        ReInitialize();
    }
    #endregion

    #region methodsFurther_Functionality

    /// <summary>
    /// Builds the storage service from NetworkManager's ServiceAPI. It returns early, leaving
    /// m_StorageService as it was, when NetworkManager is missing, offline or has no ServiceAPI, so
    /// it can be called again once the connection is up. On success it resets the shared call token
    /// to None, dropping whatever request was marked as pending.
    /// </summary>
    public void ReInitialize()
    {
        if (Singleton<NetworkManager>.Instance == null)
        {
            DebugUtils.Warning("NetworkManager Instance was null");
            return;
        }
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        if (Singleton<NetworkManager>.Instance.ServiceAPI == null)
        {
            DebugUtils.Warning("The Serive API object was null");
            return;
        }
        m_StorageService = Singleton<NetworkManager>.Instance.ServiceAPI.BuildStorageService();
        DebugUtils.Log("StorageManager Instance Created", (int)DebugLev.DEBUG, DebugCategory.ALL);
        if (Singleton<NetworkManager>.Instance != null)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        }
    }

    public static string LoadingLogs
    {
        get { return loadingLogs; }
    }

    public static void Log(string a_message)
    {
        loadingLogs += ">>" + a_message + "\n";
    }

    /// <summary>
    /// App name for Storage calls
    /// </summary>
    public string DbName
    {
        get
        {
            return m_dbName;
        }
    }

    /// <summary>
    /// Contains document Id which was retrived or created in the server.
    /// </summary>
    public string InventoryDocId
    {
        get
        {
            return m_inventoryDocId;
        }
        set
        {
            m_inventoryDocId = value;
        }
    }

    /// <summary>
    /// Contains document Id which was retrived or created in the server.
    /// </summary>
    public string UserDataDocId
    {
        get
        {
            return m_userDataDocId;
        }
        set
        {
            m_userDataDocId = value;
        }
    }

    public bool IsStoringInAppPurcahseData
    {
        get { return m_isStoringInAppPurcahseData; }
        set { m_isStoringInAppPurcahseData = value; }
    }
    #endregion

    /// <summary>
    /// Creates a new handler object for each request and passes it the call, so the handler knows
    /// which request it answers. LoadUserEventsData and LoadUserEventsDataOnly share
    /// NCBLoadEventsUserData, so only the call value tells them apart.
    /// </summary>
    private com.shephertz.app42.paas.sdk.csharp.App42CallBack GetCallBack(NetworkCall a_call)
    {
        IGNetworkCallBack l_retval = null;
        switch (a_call)
        {
            case NetworkCall.LoadUserABTestData:
                l_retval = new NCBLoadUserABTestData(a_call);
                break;
            case NetworkCall.AddOrUpdataUserABTestData:
                l_retval = new NCBAddOrUpdataUserABTestData(a_call);
                break; 
			case NetworkCall.AddOrUpdataUserDataForEvents:
				l_retval = new NCBAddOrUpdataUserDataForEvents(a_call);
				break;
            case NetworkCall.LoadUserInventory:
                l_retval = new NCBLoadUserInventory(a_call);
                break;
            case NetworkCall.LoadGameSpecificUserData:
                l_retval = new NCBLoadGameSpecificUserData(a_call);
                break;
			case NetworkCall.LoadUserEventsData:
				l_retval = new NCBLoadEventsUserData(a_call);
				break;
			case NetworkCall.LoadUserEventsDataOnly:
				l_retval = new NCBLoadEventsUserData(a_call);
				break;
			case NetworkCall.UpdateUserData:
                l_retval = new NCBUpdateUserData(a_call);
                break;
            case NetworkCall.LoadVersionData:
                l_retval = new NCBLoadVersionData(a_call);
                break;
            case NetworkCall.LoadAbusiveData:
                l_retval = new NCBLoadAbusiveData(a_call);
                break;
            case NetworkCall.LoadStoreUIData:
                l_retval = new NCBLoadStoreTabData(a_call);
                break;
            case NetworkCall.LoadMasterEconomyData:
                l_retval = new NCBLoadMasterEconomyData(a_call);
                break;
            case NetworkCall.LoadPromotionData:
                l_retval = new NCBLoadPromotionData(a_call);
                break;
			case NetworkCall.LoadMasterEventData:
				l_retval = new NCBLoadEventsData(a_call);
				break;
            case NetworkCall.LoadDailyObjectiveMasterData:
                l_retval = new NCBLoadDailyObjectiveMasterData(a_call);
                break;
            case NetworkCall.LoadLatestObjectives:
                l_retval = new NCBLoadLatestObjectives(a_call);
                break;
            case NetworkCall.CreateUserInventory:
                l_retval = new NCBCreateUserInventory(a_call);
                break;
            case NetworkCall.CreateUserData:
                l_retval = new NCBCreateUserData(a_call);
                break;
            case NetworkCall.AddOrUpdateFacebookIdLink:
                l_retval = new NCBAddOrUpdateFacebookIdLink(a_call);
                break;
            case NetworkCall.GetShephertzId:
                l_retval = new NCBGetShephertzId(a_call);
                break;
            case NetworkCall.GetFacebookIds:
                l_retval = new NCBGetFacebookIds(a_call);
                break;
            case NetworkCall.UpdateDailyObjective:
                l_retval = new NCBUpdateDailyObjective(a_call);
                break;
            case NetworkCall.LoadPlayerDataFTUE:
                l_retval = new NCBPlayerDataFTUE(a_call);
                break;
            case NetworkCall.UpdateUserCount:
                l_retval = new NCBUpdateUserCount(a_call);
                break;
            case NetworkCall.LoadDRMUIDData:
                l_retval = new NCBLoadDRMUIDData(a_call);
                break;
            case NetworkCall.UpdateDRMUIDData:
                l_retval = new NCBUpdateDRMUIDData(a_call);
                break;
            case NetworkCall.ReUpdateNewUserData:
                l_retval = new NCBReUpdateNewUserData(a_call);
                break;
            case NetworkCall.SyncUserData:
                l_retval = new NCBSyncUserData(a_call);
                break;
            case NetworkCall.SyncUserProfile:
                l_retval = new NCBSyncUserProfile(a_call);
                break;
            case NetworkCall.SyncUserInventory:
                l_retval = new NCBSyncUserInventory(a_call);
                break;
            case NetworkCall.SyncUserDataFromServer: 
                l_retval = new NCBSyncUserDataFromServer(a_call);
                break;
            case NetworkCall.SyncUserProfileFromServer: 
                l_retval = new NCBSyncUserProfileFromServer(a_call);
                break;
            case NetworkCall.ManageDRMUIDKeys: 
                l_retval = new NCBManageDRMUIDKeys(a_call);
                break;
            case NetworkCall.LoadFeaturedPlayersData: 
                l_retval = new NCBFeaturedPlayersData(a_call);
                break;
            case NetworkCall.LoadDailyBonusGridData: 
                l_retval = new NCBDailyBonusGrid(a_call);
                break;
            case NetworkCall.LoadSalePopup: 
                l_retval = new NCBSalesPopUp(a_call);
                break;
            case NetworkCall.LoadBattingAIdata: 
                l_retval = new NCBBattingAIData(a_call);
                break;
            case NetworkCall.LoadingBowlingAIdata: 
                l_retval = new NCBBowlingAIXMLdata(a_call);
                break;
            case NetworkCall.LoadWorldTourMatchInfoData: 
                l_retval = new NCBWorldTourMatchInfoData(a_call);
                break;
            // Calls with no case, such as NetworkCall.LoadMasterTableData, log a warning and
            // return null. The caller then passes that null to the storage service as the
            // callback.
            default:
                DebugUtils.Warning(string.Empty + a_call + " does not have callback class associated with it.");
                return null;
        }
        return l_retval;
     }

    /// <summary>
    /// Loads the game AB test data.
    /// </summary>
    public void LoadABData()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        // The token is set before the request so that OnException can recognise the failure. The
        // AB test document is looked up by the player's uid.
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadUserABTestData;
        m_StorageService.FindDocumentByKeyValue(m_dbName, m_aBTestCollection, m_userIdKey, UserManager.Instance.UserName, GetCallBack(Singleton<NetworkManager>.Instance.NetwokCallToken));
    }

    /// <summary>
    /// Stores one event score document, identified by a "unq" field of the form
    /// &lt;user&gt;_&lt;id&gt;. matchId wins over tournamentId when both are present; user "p1"
    /// with tournamentId 7 gives unq "p1_7" and an added matchId of "0". Tournament documents are
    /// first looked up by unq through NCBUpdateUserTourData, which receives the dictionary. Match
    /// documents are saved or updated straight away.
    /// </summary>
    public void AddEventScoreData(Dictionary<string, object> a_dictionary)
    {
        bool isTournamentData = false;
        if (a_dictionary == null)
        {
            DebugUtils.LogError("Null argument passed");
            return;
        }
        // The caller's dictionary is modified in place. Dictionary.Add throws if it already holds
        // uid, or unq, or matchId for tournament data.
        a_dictionary.Add(m_userIdKey, UserManager.Instance.UserName);
        string l_docKey = string.Empty;
        if (a_dictionary.ContainsKey("matchId"))
        {
            l_docKey = UserManager.Instance.UserName + "_" + a_dictionary["matchId"];
        }
        else if (a_dictionary.ContainsKey("tournamentId"))
        {
            l_docKey = UserManager.Instance.UserName + "_" + a_dictionary["tournamentId"];
            isTournamentData = true;
            // A tournament record carries matchId "0", which the event query in
            // LoadEventScoreDataUser filters on.
            a_dictionary.Add("matchId", "0");
        }
        else
        {
            DebugUtils.LogError("Key matchId/tournamentId missing");
            return;
        }

        a_dictionary.Add("unq", l_docKey);

        if (isTournamentData)
        {
            m_StorageService.FindDocumentByKeyValue(m_dbName, m_eventCollection, "unq", l_docKey, new NCBUpdateUserTourData(NetworkCall.UpdateUserData, a_dictionary));
        }
        else
        {
            m_StorageService.SaveOrUpdateDocumentByKeyValue(m_dbName, m_eventCollection, "unq", l_docKey, a_dictionary, GetCallBack(NetworkCall.UpdateUserData));
        }
    }

    /// <summary>
    /// Writes a dictionary that already carries "unq", as AddEventScoreData prepares it. Without
    /// that key, the indexer throws KeyNotFoundException.
    /// </summary>
    public void AddEventScoreDataAfterSearch(Dictionary<string, object> a_dictionary)
    {
        m_StorageService.SaveOrUpdateDocumentByKeyValue(m_dbName, m_eventCollection, "unq", a_dictionary["unq"].ToString(), a_dictionary, GetCallBack(NetworkCall.UpdateUserData));
    }

    /// <summary>
    /// LoadEventScoreDataUser decides between a buddy's scores and the player's own from whether
    /// the dictionary holds uid, not from which of these two methods was called.
    /// </summary>
    public void LoadEventScoreDataOtherUser(Dictionary<string, object> a_dictionary)
    {
        LoadEventScoreDataUser(a_dictionary);
    }

    /// <summary>
    /// Finds event score documents with a compound query. A uid in the dictionary means another
    /// player's scores are wanted, and tournamentId is checked before eventId. For example,
    /// {eventId: 5} with no uid builds (matchId == "0") AND ((eventId == 5) AND (uid == own name)),
    /// with GetStorageUserScoresMatch as the token. NCBGetStorageScores also receives that token.
    /// </summary>
    public void LoadEventScoreDataUser(Dictionary<string, object> a_dictionary)
    {
        bool isForBuddy = a_dictionary.ContainsKey(m_userIdKey);

        if (a_dictionary == null)
        {
            DebugUtils.LogError("Null argument passed");
            return;
        }
        string l_key = string.Empty;
        if (a_dictionary.ContainsKey("tournamentId"))
        {
            l_key = "tournamentId";
            Singleton<NetworkManager>.Instance.NetwokCallToken = isForBuddy ? NetworkCall.GetStorageBuddyScoresTournament : NetworkCall.GetStorageUserScoresTournament;
        }
        else if (a_dictionary.ContainsKey("eventId"))
        {
            l_key = "eventId";
            Singleton<NetworkManager>.Instance.NetwokCallToken = isForBuddy ? NetworkCall.GetStorageBuddyScoresMatch : NetworkCall.GetStorageUserScoresMatch;
        }
        else
        {
            DebugUtils.LogError("Key eventId/tournamentId missing");
            return;
        }

        // q1 and q2 are combined first. For events, q1 is then reused for the matchId filter and
        // wrapped around the earlier compound query.
        com.shephertz.app42.paas.sdk.csharp.storage.Query q1 = com.shephertz.app42.paas.sdk.csharp.storage.QueryBuilder.Build(l_key, a_dictionary[l_key], com.shephertz.app42.paas.sdk.csharp.storage.Operator.EQUALS);
        com.shephertz.app42.paas.sdk.csharp.storage.Query q2 = com.shephertz.app42.paas.sdk.csharp.storage.QueryBuilder.Build(m_userIdKey, isForBuddy ? a_dictionary[m_userIdKey] : UserManager.Instance.UserName, com.shephertz.app42.paas.sdk.csharp.storage.Operator.EQUALS);
        com.shephertz.app42.paas.sdk.csharp.storage.Query ft = com.shephertz.app42.paas.sdk.csharp.storage.QueryBuilder.CompoundOperator(q1, com.shephertz.app42.paas.sdk.csharp.storage.Operator.AND, q2);

        if (a_dictionary.ContainsKey("eventId"))
        {
            q1 = com.shephertz.app42.paas.sdk.csharp.storage.QueryBuilder.Build("matchId", "0", com.shephertz.app42.paas.sdk.csharp.storage.Operator.EQUALS);
            ft = com.shephertz.app42.paas.sdk.csharp.storage.QueryBuilder.CompoundOperator(q1, com.shephertz.app42.paas.sdk.csharp.storage.Operator.AND, ft);
        }

        m_StorageService.FindDocumentsByQuery(m_dbName, m_eventCollection, ft, new NCBGetStorageScores(Singleton<NetworkManager>.Instance.NetwokCallToken));
    }

    public void LoadEventTopScoreDataTournaments(Dictionary<string, object> a_dictionary)
    {
        LoadEventTopScoreDataMatches(a_dictionary);
    }

    /// <summary>
    /// Finds the top-score document whose "topScore_eventId" or "topScore_tournamentId" field
    /// equals the given id, checking eventId first. The dictionary must hold one of these keys;
    /// with neither, the lookup of the empty key throws.
    /// </summary>
    public void LoadEventTopScoreDataMatches(Dictionary<string, object> a_dictionary)
    {
        if (a_dictionary == null)
        {
            DebugUtils.LogError("Null argument passed");
            return;
        }
        string l_key = string.Empty;
        if (a_dictionary.ContainsKey("eventId"))
        {
            l_key = "eventId";
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.GetHighestScoreMatches;
        }
        else if (a_dictionary.ContainsKey("tournamentId"))
        {
            l_key = "tournamentId";
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.GetHighestScoreTournaments;
        }

        m_StorageService.FindDocumentByKeyValue(m_dbName, m_eventCollection, "topScore_" + l_key, a_dictionary[l_key], new NCBGetStorageScores(Singleton<NetworkManager>.Instance.NetwokCallToken));
    }


    /// <summary>
    /// Saves or updates the user's AB test data on the server and in the local cache.
    /// </summary>
    /// <param name="a_jsonToWrite">AB test data Json String</param>
    public void SaveOrUpdateUserABData(string a_jsonToWrite)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.AddOrUpdataUserABTestData;
        // The server write goes first. The same JSON then goes to the local ActiveABTestGm2 file,
        // which runs no completion step but raises ShouldSyncToServer.
        m_StorageService.SaveOrUpdateDocumentByKeyValue(m_dbName, m_aBTestCollection, m_userIdKey, UserManager.Instance.UserName, a_jsonToWrite, GetCallBack(Singleton<NetworkManager>.Instance.NetwokCallToken));
		SaveOrUpdateDocumentByKeyValueInLocal(m_dbName, m_aBTestCollection, m_userIdKey, UserManager.Instance.UserName, a_jsonToWrite, false, true);
    }

    public void LoadLatestDailyObjectives()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadLatestObjectives;
        m_StorageService.FindDocumentByKeyValue(m_dbName, m_masterTableCollection, "fid", KEY_LATESTDAILYOBJECTIVES, GetCallBack(NetworkCall.LoadLatestObjectives));
        // The flag is cleared as soon as the request is issued, not when the answer arrives.
        CGameFSM.Instance.m_FetchUpdatedDailyObjectives = false;
    }

    /// <summary>
    /// Generic lookup in the master table collection by its fid field. For example, LoadAbusiveData
    /// with KEY_ABUSIVEDATA_VERSION looks up fid "abuse-101" and answers through
    /// NCBLoadAbusiveData.
    /// </summary>
    public void LoadStorageDataFor(NetworkCall a_call, string a_strValue)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }

        Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;
        m_StorageService.FindDocumentByKeyValue(m_dbName, m_masterTableCollection, "fid", a_strValue, GetCallBack(a_call));
    }

    public void LoadStorageDataForXML(NetworkCall a_call, string a_strValue)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }

        Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;
        Debug.Log("m_dbName:"+m_dbName+",m_masterTableCollection:"+m_masterTableCollection);
        Debug.Log("m_dbName:"+m_dbName+",m_masterTableCollection:"+m_masterTableCollection);
    }
	
	/// <summary>
	/// Saves the events profile as {uid, evnt} in the events user collection, keyed by uid. The
	/// player must be online and logged in. If serialising the profile throws, the error is logged
	/// and the token is left untouched.
	/// </summary>
	public void SaveOrUpdateUserDataForEvents()
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			DebugUtils.Log("SaveOrUpdateUserDataForEvents:: USER NOT ONLINE, NOT SAVING ", 1, DebugCategory.EVENTS);
			return;
		}
		
		if (!Singleton<UserManager>.Instance.IsLoggedin)
		{
			DebugUtils.Log("SaveOrUpdateUserDataForEvents:: USER NOT LOGGED IN, NOT SAVING ", 1, DebugCategory.EVENTS);
			return;
		}				
		
		string l_userProfileJson = string.Empty;
		try
		{
			l_userProfileJson = CEventsManager.Instance.ObjectToJsonUserProfile();
		}
		catch(Exception ex)
		{
			Debug.LogError("SaveOrUpdateUserDataForEvents::"+ex.Message+ex.StackTrace);
			return;
		}
		
		Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.AddOrUpdataUserDataForEvents;
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add(m_userIdKey, UserManager.Instance.UserName);
		dictionary.Add(m_userEventsDataKey, l_userProfileJson);
		m_StorageService.SaveOrUpdateDocumentByKeyValue(m_dbName, m_EventsUserDataCollection, m_userIdKey, UserManager.Instance.UserName, dictionary, GetCallBack(Singleton<NetworkManager>.Instance.NetwokCallToken));
	}

    /// <summary>
    /// Loads the data from the server.
    /// </summary>
    /// <param name="a_loadUpdateNetworkCall">The user data is generaly stored in 3 different collections.
    /// Please ensure you use a specifyc method to load only user inventory or just user profile or get a compleate UserData object.</param>
    /// 
    public void LoadData(LoadUpdateNetworkCall a_loadUpdateNetworkCall)
    {
        DebugUtils.Log("LoadData called", (int)DebugLev.DEBUG, DebugCategory.ALL);
        // Each case marks the token and then finds the document by uid in its collection. Any
        // other LoadUpdateNetworkCall value does nothing.
        switch (a_loadUpdateNetworkCall)
        {
            case LoadUpdateNetworkCall.LoadInventory:
                Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadUserInventory;
                DebugUtils.Log("LoadUpdateNetworkCall.LoadInventory Called!!!!", (int)DebugLev.TRACE, DebugCategory.USER3);
                m_StorageService.FindDocumentByKeyValue(m_dbName, m_userInventoryCollection, m_userIdKey, UserManager.Instance.UserName, GetCallBack(NetworkCall.LoadUserInventory));
                
                break;
            case LoadUpdateNetworkCall.LoadUserData:
                DebugUtils.Log("LoadUpdateNetworkCall.LoadUserData Called!!!!", (int)DebugLev.TRACE, DebugCategory.USER3);
                Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadGameSpecificUserData;
                m_StorageService.FindDocumentByKeyValue(m_dbName, m_GameSpecificUserDataCollection, m_userIdKey, UserManager.Instance.UserName, GetCallBack(NetworkCall.LoadGameSpecificUserData));
                break;

			case LoadUpdateNetworkCall.LoadUserEventsData:
				DebugUtils.Log("LoadUpdateNetworkCall.LoadUserData Called!!!!", (int)DebugLev.TRACE, DebugCategory.USER3);
				Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadUserEventsData;
				m_StorageService.FindDocumentByKeyValue(m_dbName, m_EventsUserDataCollection, m_userIdKey, UserManager.Instance.UserName, GetCallBack(NetworkCall.LoadUserEventsData));
			break;


			// This case sets its own token but reuses the LoadUserEventsData handler, so the
			// difference is visible only through the shared token.
			case LoadUpdateNetworkCall.LoadUserEventsDataOnly:
				DebugUtils.Log("LoadUpdateNetworkCall.LoadUserDataOnly Called!!!!", (int)DebugLev.TRACE, DebugCategory.USER3);
				Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadUserEventsDataOnly;
				m_StorageService.FindDocumentByKeyValue(m_dbName, m_EventsUserDataCollection, m_userIdKey, UserManager.Instance.UserName, GetCallBack(NetworkCall.LoadUserEventsData));
			break;
        }
    }

    public string DRMDocId
    {
        get
        {
            return m_drmDocId;
        }
        set
        {
            m_drmDocId = value;
        }
    }

    /// <summary>
    /// Finds the DRMKeysCollection document whose fid equals UserKey.
    /// </summary>
    public void LoadDRMUIDData(string UserKey)
    {
        DebugUtils.Log("Load DRMUIDData Called", (int)DebugLev.TRACE, DebugCategory.ALL);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadDRMUIDData;
        m_StorageService.FindDocumentByKeyValue(m_dbName, "DRMKeysCollection", "fid", UserKey, GetCallBack(NetworkCall.LoadDRMUIDData));
    }

    /// <summary>
    /// Writes val "1" onto the DRM document named by DRMDocId, which must already hold that
    /// document's id because AddOrUpdateKeys targets a document by id.
    /// </summary>
    public void UpdateDRMUIDData()
    {
        DebugUtils.Log("Load DRMUIDData Called", (int)DebugLev.TRACE, DebugCategory.ALL);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.UpdateDRMUIDData;
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("val", "1");
        string json = CUtilities.DictionaryToJson(dictionary);
        m_StorageService.AddOrUpdateKeys(m_dbName, "DRMKeysCollection", DRMDocId, json, GetCallBack(NetworkCall.UpdateDRMUIDData));
    }

    /// <summary>
    /// Creates user inventory document into the specified user data db.
    /// </summary>
    public void CreateDefaultData(LoadUpdateNetworkCall a_LoadUpdateNetworkCall)
    {
		// In a PC build only the token is set, and nothing is written either to the server or
		// locally. This branch checks CreateInventory, while the send below is keyed on
		// CreateInventoryAndUserProfile.
		if (CDebugSettings.Instance.RunningForPCBuild)
        {
            if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateInventory)
                Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.CreateUserInventory;
            else if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateUserData)
                Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.CreateUserData;
            return;
        }
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            // When offline, the player sees the connectivity popup and nothing is created.
            CGameFSM.Instance.SetGenericPopupForLossOfInternetConnectivity(null);
            return;
        }
        // Every new document starts with the uid field.
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add(m_userIdKey, UserManager.Instance.UserName);
        switch (a_LoadUpdateNetworkCall)
        {
            case LoadUpdateNetworkCall.CreateInventoryAndUserProfile:
                
                // The new inventory is initialised before it is serialised, so its default
                // contents are what the document stores.
                CUserInventory.Instance.InitializeNewInventory();

                dictionary.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
                dictionary.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());

                break;
            case LoadUpdateNetworkCall.CreateUserData:
                DebugUtils.Log("Creating UserData...", (int)DebugLev.TRACE, DebugCategory.ALL);
                dictionary.Add(m_userProfileKeyRC, CUserProfileRC.Instance.RCProfileData.GetString());
                // A default daily objective is created before the objectives are serialised, so
                // the new document carries it.
                CUserProfileRC.Instance.UserObjectivesData.CreateDefaultDailyObjective();
                dictionary.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
                dictionary.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
                dictionary.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());
                dictionary.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());
                dictionary.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());
                dictionary.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString());
                // Built as team id, matches played, "0", "0", World Cups won and the purchase
                // value. For example, team 4 with 10 matches and 2 wins gives "4,10,0,0,2,"
                // followed by the purchase text.
                dictionary.Add(m_userWorldCup_infoKey, CGameFSM.Instance.WorldCup_PlayerTeamID.ToString() + "," + CGameFSM.Instance.m_UserNoOfMatchecsPlayed + ",0,0," + CGameFSM.Instance.m_NoOfWorldCupWon + "," + CGameFSM.Instance.m_IsWorldCupPurchased.ToString());
                dictionary.Add(m_userWorldCupGroupStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupGroupStageTeamObjectToCSVJSON());
                dictionary.Add(m_userWorldCupQualifierStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupQualifiersTeamObjectToCSVJSON());
                dictionary.Add(m_userWorldCupSemifinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupSemiFinalsTeamObjectToCSVJSON());
                dictionary.Add(m_userWorldCupFinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupFinalsTeamObjectToCSVJSON());
                dictionary.Add(m_userRemoveAds_infoKey, CGameFSM.Instance.m_IsRemoveAdPurchased.ToString());
                dictionary.Add(m_userOnlyBatting_infoKey, CGameFSM.Instance.m_IsOnlyBattingPurchased.ToString());
                dictionary.Add(m_userOnlyBattingLevel_infoKey, CGameFSM.Instance.m_OnlyBattingLevel.ToString());
                dictionary.Add(m_userPlayerCountryLevel_infoKey, CGameFSM.Instance.m_PlayerCountryLevel.ToString());
                dictionary.Add(m_QuickMatchOver_2_infoKey, CGameFSM.Instance.m_QuickMatch_Over_2.ToString());
                dictionary.Add(m_QuickMatchOver_5_infoKey, CGameFSM.Instance.m_QuickMatch_Over_5.ToString());
                dictionary.Add(m_QuickMatchOver_20_infoKey, CGameFSM.Instance.m_QuickMatch_Over_20.ToString());
                break;
        }

        string l_content = CUtilities.DictionaryToJson(dictionary);

        // The token is set only for CreateInventoryAndUserProfile and CreateUserData; for other values the
        // payload is built but not sent.
        if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateInventoryAndUserProfile)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.CreateUserInventory;
        }
        else if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateUserData)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.CreateUserData;
        }

        // In local-only mode, a PlayerPrefs counter records how many new user files were created.
        if (CDebugSettings.Instance.m_bLoadOnlyFromLocal)
        {
            PlayerPrefs.SetInt("NewUserFileCreated", (PlayerPrefs.GetInt("NewUserFileCreated", 0) + 1));
        }

        if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateInventoryAndUserProfile)
        {
            // The document goes to the server keyed by uid and also to the local file. The local
            // write runs no completion step and does not raise ShouldSyncToServer.
            m_StorageService.SaveOrUpdateDocumentByKeyValue(m_dbName, m_userInventoryCollection, m_userIdKey, UserManager.Instance.UserName, l_content, GetCallBack(NetworkCall.CreateUserInventory));
            SaveOrUpdateDocumentByKeyValueInLocal(m_dbName, m_userInventoryCollection, m_userIdKey, UserManager.Instance.UserName, l_content, false, false);
        }
        else if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateUserData)
        {
            if (PlayerPrefs.GetInt("ftueFirstPartComplete", 0) == 1)
            {
                // This runs after l_content was built, so the FTUE status set here is not part of
                // the document being sent.
                CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, false);
            }

            m_StorageService.SaveOrUpdateDocumentByKeyValue(m_dbName, m_GameSpecificUserDataCollection, m_userIdKey, UserManager.Instance.UserName, l_content, GetCallBack(NetworkCall.CreateUserData));
            SaveOrUpdateDocumentByKeyValueInLocal(m_dbName, m_GameSpecificUserDataCollection, m_userIdKey, UserManager.Instance.UserName, l_content, false, false);
            
        }
    }

    /// <summary>
    /// Updates the user inventory doucment.
    /// </summary>
    public void UpdateCommonCollection(LoadUpdateNetworkCall a_eUpdateCall)
    {
        // No inventory update is sent at all while the FTUE sits on the result page details step.
        if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
        {
            return;
        }
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.UpdateUserData;

        Dictionary<string, string> dictionary = new Dictionary<string, string>();

        // Only the keys for the chosen update go into the payload; values not listed leave the
        // dictionary empty.
        switch (a_eUpdateCall)
        {
            case LoadUpdateNetworkCall.UpdateInventory:
                dictionary.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
                break;

            case LoadUpdateNetworkCall.UpdateUserProfile:
                dictionary.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
                break;

            case LoadUpdateNetworkCall.UpdateInventoryAndUserProfile:
                dictionary.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
                dictionary.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
                break;

            case LoadUpdateNetworkCall.UpdateUserMail:
                dictionary.Add(m_userMailKey, CUserInventory.Instance.PendingGiftCards.GetString());
                break;

            case LoadUpdateNetworkCall.UpdateUserMailInventoryProfile:
                dictionary.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
                dictionary.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
                dictionary.Add(m_userMailKey, CUserInventory.Instance.PendingGiftCards.GetString());
                break;
            case LoadUpdateNetworkCall.UpdateUserSales:
                dictionary.Add(m_userSalesKey, CUserInventory.Instance.OfferDataSales.GetString());
                break;
        }
        string l_content = CUtilities.DictionaryToJson(dictionary);
        // PC and local-only builds write to the local UserData file with switchAsPerToken set. The
        // UpdateUserData completion therefore runs locally in place of a server response.
        if (CDebugSettings.Instance.RunningForPCBuild || CDebugSettings.Instance.m_bLoadOnlyFromLocal)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.UpdateUserData;
            SaveOrUpdateDocumentByKeyValueInLocal(m_dbName, m_userInventoryCollection, m_userIdKey, UserManager.Instance.UserName, l_content, true, true);
        }
        else
        {
            // On the server path, nothing is sent until the inventory document id is known.
            if (m_inventoryDocId != string.Empty)
            {
                m_StorageService.AddOrUpdateKeys(m_dbName, m_userInventoryCollection, m_inventoryDocId, l_content, GetCallBack(NetworkCall.UpdateUserData));
            }
        }
    }

    /// <summary>
    /// Rewrites inventory and profile after they were reinitialised from economy values. Locally,
    /// the ReUpdateNewUserData completion calls PostEconnomyValuesSavedToProfile. Otherwise the
    /// keys go to the document named by m_inventoryDocId.
    /// </summary>
    public void UpdateNewUserData_ReInitFromEconomy()
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.ReUpdateNewUserData;
        dictionary.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
        dictionary.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
        string l_content = CUtilities.DictionaryToJson(dictionary);

        if (CDebugSettings.Instance.m_bLoadOnlyFromLocal || CDebugSettings.Instance.RunningForPCBuild)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.ReUpdateNewUserData;
            SaveOrUpdateDocumentByKeyValueInLocal(m_dbName, m_userInventoryCollection, m_userIdKey, UserManager.Instance.UserName, l_content, true, true);
            return;

        }

        m_StorageService.AddOrUpdateKeys(m_dbName, m_userInventoryCollection, m_inventoryDocId, l_content, GetCallBack(NetworkCall.ReUpdateNewUserData));
    }

    /// <summary>
    /// Sends selected game-specific keys. Unlike UpdateCommonCollection, only m_bLoadOnlyFromLocal
    /// picks the local path. a_ShallChangeState decides whether the local write runs the
    /// UpdateUserData completion.
    /// </summary>
    public void UpdateGameCollection(LoadUpdateNetworkCall a_eUpdateCall, bool a_ShallChangeState = true)
    {
        DebugUtils.Log("UpdateGameCollection : a_eUpdateCall = " + a_eUpdateCall + " : a_ShallChangeState = " + a_ShallChangeState, (int)DebugLev.DEBUG, DebugCategory.ALL);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.UpdateUserData;
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        switch (a_eUpdateCall)
        {
            case LoadUpdateNetworkCall.UpdateUserDailyObjectives:
                dictionary.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
                break;

            case LoadUpdateNetworkCall.UpdateUserProfile:
                // UpdateUserProfile adds no key here, so the content stays empty. The server path
                // skips it, and the local write returns before touching the file.
                DebugUtils.Error("Do nont use this table to store user profile");
                break;
            case LoadUpdateNetworkCall.UpdateUserProfileForRC:
                dictionary.Add(m_userProfileKeyRC, CUserProfileRC.Instance.RCProfileData.GetString());
                dictionary.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
                dictionary.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
                dictionary.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());
                dictionary.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());
                dictionary.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());
                dictionary.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString());
                break;
            case LoadUpdateNetworkCall.UpdateUserAchivementRC:
                dictionary.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());
                break;

            case LoadUpdateNetworkCall.UpdateUserLocalStoageRC:
                dictionary.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
                break;

            case LoadUpdateNetworkCall.UpdateUserWorldTourDataRC:
                // With missing tour data, this case logs and adds nothing, which leads to the same
                // empty-content skip.
                if (CGameFSM.Instance.WorldTourData != null)
                {
                    if (CGameFSM.Instance.WorldTourData.Tour != null)
                    {
                        dictionary.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());
                        dictionary.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());
                        dictionary.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString());
                    }
                    else
                        DebugUtils.Log("THE WORLD TOUR DATA [TOUR] IS NULL !!!", (int)DebugLev.DEBUG, DebugCategory.ALL);
                }
                else
                {
                    DebugUtils.Log("THE WORLD TOUR DATA IS NULL !!!", (int)DebugLev.DEBUG, DebugCategory.ALL);
                }
                break;

            case LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC:
                DebugUtils.Log("Updating User WorldCup Data RC......", (int)DebugLev.TRACE, DebugCategory.USER1);
                dictionary.Add(m_userProfileKeyRC, CUserProfileRC.Instance.RCProfileData.GetString());
                dictionary.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
                dictionary.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
                dictionary.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());
                dictionary.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());
                dictionary.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());
                dictionary.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString());
                dictionary.Add(m_userWorldCup_infoKey, CGameFSM.Instance.WorldCup_PlayerTeamID.ToString() + "," + CGameFSM.Instance.m_UserNoOfMatchecsPlayed + ",0,0," + CGameFSM.Instance.m_NoOfWorldCupWon + "," + CGameFSM.Instance.m_IsWorldCupPurchased.ToString());
                dictionary.Add(m_userWorldCupGroupStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupGroupStageTeamObjectToCSVJSON());
                dictionary.Add(m_userWorldCupQualifierStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupQualifiersTeamObjectToCSVJSON());
                dictionary.Add(m_userWorldCupSemifinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupSemiFinalsTeamObjectToCSVJSON());
                dictionary.Add(m_userWorldCupFinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupFinalsTeamObjectToCSVJSON());
                break;

            case LoadUpdateNetworkCall.UpdateUserRemoveAd:
                dictionary.Add(m_userRemoveAds_infoKey, CGameFSM.Instance.m_IsRemoveAdPurchased.ToString());
                break;

            case LoadUpdateNetworkCall.UpdateUserOnlyBattingMode:
                dictionary.Add(m_userOnlyBatting_infoKey, CGameFSM.Instance.m_IsOnlyBattingPurchased.ToString());
                break;

            case LoadUpdateNetworkCall.UpdateUserPlayerCountryLevel:
                dictionary.Add(m_userPlayerCountryLevel_infoKey, CGameFSM.Instance.m_PlayerCountryLevel.ToString());
                break;
            case LoadUpdateNetworkCall.UpdateUserOnlyBattingLevel:
                // These cases read PlayerPrefs instead of CGameFSM fields. An unset key gives 0,
                // which is sent as "0".
                dictionary.Add(m_userOnlyBattingLevel_infoKey, PlayerPrefs.GetInt("OnlyBattingLevel").ToString());
                break;

            case LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_2:
                dictionary.Add(m_QuickMatchOver_2_infoKey, PlayerPrefs.GetInt("QuickMatchMode_2").ToString());
                break;
            case LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_5:
                dictionary.Add(m_QuickMatchOver_5_infoKey, PlayerPrefs.GetInt("QuickMatchMode_5").ToString());
                break;
            case LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_20:
                dictionary.Add(m_QuickMatchOver_20_infoKey,PlayerPrefs.GetInt("QuickMatchMode_20").ToString());
                break;
        }
        string l_content = string.Empty;
        if (dictionary.Count > 0)
        {
            l_content = CUtilities.DictionaryToJson(dictionary);
        }

        // Local-only mode writes the local file; otherwise the keys go to the server once the
        // game document's id is known, as UpdateCommonCollection sends the inventory's. An update
        // with nothing in it gives empty content and is skipped.
        if (CDebugSettings.Instance.m_bLoadOnlyFromLocal)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.UpdateUserData;
            SaveOrUpdateDocumentByKeyValueInLocal(m_dbName, m_GameSpecificUserDataCollection, m_userIdKey, UserManager.Instance.UserName, l_content, a_ShallChangeState, true);
        }
        else if (m_userDataDocId != string.Empty && l_content != string.Empty)
        {
            m_StorageService.AddOrUpdateKeys(m_dbName, m_GameSpecificUserDataCollection, m_userDataDocId, l_content, GetCallBack(NetworkCall.UpdateUserData));
        }
    }
    /// <summary>
    /// Pushes the whole inventory document (uid, inv, pro1, mail and sales) with SaveOrUpdate keyed
    /// by uid, so the server copy is created if it is missing. The answer goes to the
    /// SyncUserProfile handler. The token is not set, and SyncToServerInProgress is raised here but
    /// not cleared.
    /// </summary>
    public void StartSyncToServer(string UserSaveFileString)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        SyncToServerInProgress = true;

        if (UserManager.Instance.IsLoggedin)
        {
            // The score is saved only for a logged-in player, and before the inventory is sent.
            ScoreManager.Instance.SaveScore();
        }

        JSON _jsonObjLocal = new JSON(UserSaveFileString);

        DebugUtils.Log("SyncToServer Started.....", (int)DebugLev.TRACE, DebugCategory.ALL);
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add(m_userIdKey, UserManager.Instance.UserName);
        dictionary.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
        dictionary.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
        dictionary.Add(m_userMailKey, CUserInventory.Instance.PendingGiftCards.GetString());
        dictionary.Add(m_userSalesKey, CUserInventory.Instance.OfferDataSales.GetString());

        string l_contentUserData = CUtilities.DictionaryToJson(dictionary);
        m_StorageService.SaveOrUpdateDocumentByKeyValue(m_dbName, m_userInventoryCollection, m_userIdKey, UserManager.Instance.UserName, l_contentUserData, GetCallBack(NetworkCall.SyncUserProfile));
    }

    /// <summary>
    /// Pushes the complete game-specific document with the same fields as CreateDefaultData's
    /// CreateUserData case, answered by the SyncUserData handler. It checks neither connectivity
    /// nor login, and leaves the token as it was.
    /// </summary>
    public void SynGameCollectionToServer()
    {
        DebugUtils.Log("SynGameCollectionToServer Started.....", (int)DebugLev.TRACE, DebugCategory.ALL);
        Dictionary<string, string> _dictSyncData = new Dictionary<string, string>();
        _dictSyncData.Add(m_userIdKey, UserManager.Instance.UserName);
        _dictSyncData.Add(m_userProfileKeyRC, CUserProfileRC.Instance.RCProfileData.GetString());
        _dictSyncData.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
        _dictSyncData.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
        _dictSyncData.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());
        _dictSyncData.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());
        _dictSyncData.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());
        _dictSyncData.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString());
        _dictSyncData.Add(m_userWorldCup_infoKey, CGameFSM.Instance.WorldCup_PlayerTeamID.ToString() + "," + CGameFSM.Instance.m_UserNoOfMatchecsPlayed + ",0,0," + CGameFSM.Instance.m_NoOfWorldCupWon + "," + CGameFSM.Instance.m_IsWorldCupPurchased.ToString());
        _dictSyncData.Add(m_userWorldCupGroupStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupGroupStageTeamObjectToCSVJSON());
        _dictSyncData.Add(m_userWorldCupQualifierStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupQualifiersTeamObjectToCSVJSON());
        _dictSyncData.Add(m_userWorldCupSemifinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupSemiFinalsTeamObjectToCSVJSON());
        _dictSyncData.Add(m_userWorldCupFinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupFinalsTeamObjectToCSVJSON());
        _dictSyncData.Add(m_userRemoveAds_infoKey, CGameFSM.Instance.m_IsRemoveAdPurchased.ToString());
        _dictSyncData.Add(m_userOnlyBatting_infoKey, CGameFSM.Instance.m_IsOnlyBattingPurchased.ToString());
        _dictSyncData.Add(m_userOnlyBattingLevel_infoKey,CGameFSM.Instance.m_OnlyBattingLevel.ToString());
        _dictSyncData.Add(m_userPlayerCountryLevel_infoKey, CGameFSM.Instance.m_PlayerCountryLevel.ToString());
        _dictSyncData.Add(m_QuickMatchOver_2_infoKey, CGameFSM.Instance.m_QuickMatch_Over_2.ToString());
        _dictSyncData.Add(m_QuickMatchOver_5_infoKey, CGameFSM.Instance.m_QuickMatch_Over_5.ToString());
        _dictSyncData.Add(m_QuickMatchOver_20_infoKey,CGameFSM.Instance.m_QuickMatch_Over_20.ToString());


        string l_json = CUtilities.DictionaryToJson(_dictSyncData);
        m_StorageService.SaveOrUpdateDocumentByKeyValue(m_dbName, m_GameSpecificUserDataCollection, m_userIdKey, UserManager.Instance.UserName, l_json, GetCallBack(NetworkCall.SyncUserData));
    }


    /// <summary>
    /// Fetches the inventory document for a logged-in, online player. The answer goes to the
    /// SyncUserProfileFromServer handler.
    /// </summary>
    public void StartSyncFromServer()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            DebugUtils.Log("Trying to sync from server, But we are offline here...",(int)DebugLev.TRACE,DebugCategory.ALL);
            return;
        }
        if (UserManager.Instance.IsLoggedin)
        {
            DebugUtils.Log("Sync From Server Started....", (int)DebugLev.DEBUG, DebugCategory.ALL);
            m_StorageService.FindDocumentByKeyValue(m_dbName, m_userInventoryCollection, m_userIdKey, UserManager.Instance.UserName, GetCallBack(NetworkCall.SyncUserProfileFromServer));
        }
    }

    /// <summary>
    /// Fetches the game-specific document for a logged-in player without a connectivity check. The
    /// answer goes to the SyncUserDataFromServer handler.
    /// </summary>
    public void SyncGameCollectionFromServer()
    {
        if (UserManager.Instance.IsLoggedin)
        {
           DebugUtils.Log("Syncing...GameSpecificData from Server...",(int)DebugLev.DEBUG,DebugCategory.ALL);
           m_StorageService.FindDocumentByKeyValue(m_dbName, m_GameSpecificUserDataCollection, m_userIdKey, UserManager.Instance.UserName, GetCallBack(NetworkCall.SyncUserDataFromServer));
        }
    }
    
    #region == Response Handlers ==

    /// <summary>
    /// Called once the server respondes.
    /// </summary>
    /// <param name="obj">The app42 response object. Storage object if succesfully saved/updated the document.</param>
    public void OnSuccess(object obj)
    {
        DebugUtils.Log("OnSuccess : NetwokCallToken = " + Singleton<NetworkManager>.Instance.NetwokCallToken.ToString(), 7, DebugCategory.ALL);
        // The token is only logged, not reset, and the in-app flag is cleared for any successful
        // object.
        result = obj.ToString();
        IsStoringInAppPurcahseData = false;

        if (obj is com.shephertz.app42.paas.sdk.csharp.storage.Storage)
        {
            DebugUtils.Log(Singleton<NetworkManager>.Instance.NetwokCallToken.ToString(),(int)DebugLev.WARNING,DebugCategory.ALL);
        }
    }

    /// <summary>
    /// Page setup callback for the generic popup. It shows an in-app error with the current
    /// transaction id appended when one exists, and hides the cancel button.
    /// </summary>
    private void InAppServerSaveFailedPopup(CUIPage a_page)
    {
        string l_message = "Kindly contact our support team at support@gamesupport.example. Your transaction id is: ";
        if (CInAppManager.Instance != null && CInAppManager.Instance.CurrentTransactionId != null)
        {
            l_message += CInAppManager.Instance.CurrentTransactionId;
        }

        ((CGenericPopupPage)a_page).ShowPopUp(l_message, CGenericPopupPage.eMessageType.Error, "In-App Failure", CGenericPopupPage.EPopupId.Popup2, CGenericPopupPage.EPopupType.Other);
        ((CGenericPopupPage)a_page).m_CancleButton.SetActive(false);
    }

    /// <summary>
    /// Error handler for the Network manager. If the callback throws an error, this is called.
    /// </summary>
    /// <param name="e">App42Exception object has details of the error.</param>
    public void OnException(Exception e)
    {
        result = e.ToString();
        // OnException expects an App42Exception; any other exception type fails this cast with
        // InvalidCastException.
        com.shephertz.app42.paas.sdk.csharp.App42Exception ex = (com.shephertz.app42.paas.sdk.csharp.App42Exception)e;
        int appErrorCode = ex.GetAppErrorCode();

        DebugUtils.Log("NetworkManager.Instance.NetwokCallToken = " + Singleton<NetworkManager>.Instance.NetwokCallToken + " : IsStoringInAppPurcahseData = " + IsStoringInAppPurcahseData, 7, DebugCategory.ALL);

        // A pending in-app save takes precedence: the support popup is queued, the token is reset,
        // and the rest of the handling is skipped. The flag itself stays true.
        if (IsStoringInAppPurcahseData)
        {
            string[] ls_StringButton = new string[1];
            ls_StringButton[0] = "OK";

            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, InAppServerSaveFailedPopup);
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
            return;
        }
        // Only failures of the account, id-link and master-data calls listed here show the network
        // error popup with the app error code. All other tokens are only logged.
        switch (Singleton<NetworkManager>.Instance.NetwokCallToken)
        {
            case NetworkCall.RegisterUser:
            case NetworkCall.LoginUser:
            case NetworkCall.RequestResetPassword:
            case NetworkCall.ChangePassword:
            case NetworkCall.Logout:
            case NetworkCall.AddOrUpdateFacebookIdLink:
            case NetworkCall.GetShephertzId:
            case NetworkCall.GetFacebookIds:
            case NetworkCall.LoadMasterTableData:
            case NetworkCall.LoadDailyObjectiveMasterData:
            case NetworkCall.LoadAssetBundle:
                CGameFSM.Instance.NetworkErrorPopup("StorageManager failed to load, Exception: " + appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
                break;
            default:
                DebugUtils.Log("Else -> NetworkManager.Instance.NetwokCallToken: " + Singleton<NetworkManager>.Instance.NetwokCallToken, (int)DebugLev.INFO, DebugCategory.ALL);
            break;
        }
        // The token is reset whatever the outcome, so the next request starts from None.
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        // An app error code of 0 is logged as an error together with the exception message.
        if (appErrorCode == 0)
        {
            Debug.LogError(" appErrorCode  " + appErrorCode + " Why -> " + ex.Message);
        }
        else
        {
            DebugUtils.Log("NetworkManager.Instance.NetwokCallToken", (int)DebugLev.INFO, DebugCategory.ALL);
        }
    }

    #endregion Response Handlers

    /// <summary>
    /// Checks only for the local UserData file of the last logged-in user; the game-specific file
    /// is not considered.
    /// </summary>
    public bool UserDataExists()
    {
        string l_temppath = Application.persistentDataPath + "/UserData_" + CGameFSM.Instance.LastLoggedInUser;
        return File.Exists(l_temppath);
    }

    public string ReadFromUserData()
    {
        // Every file in persistentDataPath is logged before the read.
        foreach (string a_File in Directory.GetFiles(Application.persistentDataPath))
        {
            DebugUtils.Log("a_FileListInPersistentDataPath : a_File = " + a_File, (int)DebugLev.DEBUG, DebugCategory.ALL);
        }

        string SaveFilePath = Application.persistentDataPath + "/UserData_" + CGameFSM.Instance.LastLoggedInUser;
        if (File.Exists(SaveFilePath))
        {
            string l_content = File.ReadAllText(SaveFilePath);
            DebugUtils.Log("UserData -> " + l_content, (int)DebugLev.TRACE, DebugCategory.ALL);

            return l_content;
        }
        DebugUtils.Log("UserData Missing", (int)DebugLev.TRACE, DebugCategory.ALL);
        // A missing file gives an empty string rather than null, which CompareLocalAndServerData
        // treats as no local data.
        return string.Empty;
    }

    /// <summary>
    /// Works like ReadFromUserData, but for the UserProfileProCricket file and without listing the
    /// directory.
    /// </summary>
    public string ReadFromGameSpecificData()
    {
        string SaveFilePath = Application.persistentDataPath + "/UserProfileProCricket_" + CGameFSM.Instance.LastLoggedInUser;
        if (File.Exists(SaveFilePath))
        {
            string l_content = File.ReadAllText(SaveFilePath);
            DebugUtils.Log("UserProfileProCricket -> " + l_content, (int)DebugLev.TRACE, DebugCategory.ALL);

            return l_content;
        }
        DebugUtils.Log("UserProfileProCricket Missing : SaveFilePath = " + SaveFilePath, (int)DebugLev.TRACE, DebugCategory.ALL);
        return string.Empty;
    }

    //to compare serve and local data
    public DataCompareResult CompareLocalAndServerData()
    {
        // Argument order matters: the game-specific file comes first and the UserData file second.
        return CompareLocalAndServerData(ReadFromGameSpecificData(), ReadFromUserData());
    }

    public DataCompareResult CompareLocalAndServerDataOld(string a_OldFilePath)
    {
        // File.ReadAllText throws when the path does not exist.
        string l_content = File.ReadAllText(a_OldFilePath);
        // The same file content is used for both the game and user data.
        return CompareLocalAndServerData(l_content, l_content);
    }

    /// <summary>
    /// Compares the local game and user data with the server's documents field by field; an empty
    /// local string, or a document the server did not give, leaves an empty result (IsChanged false).
    /// </summary>
    private DataCompareResult CompareLocalAndServerData(string gameSpecificData, string userData)
    {
        // Every count in the result stays 0 unless a difference is found below.
        DataCompareResult l_result = new DataCompareResult();

        DebugUtils.Log("gameSpecificData - " + gameSpecificData, (int)DebugLev.DEBUG, DebugCategory.ALL);

        //local json
        JSON fromLocalGameData = null;
        JSON fromLocalUserData = null;
        
        if (gameSpecificData != null && gameSpecificData != string.Empty)
        {
            fromLocalGameData = new JSON(gameSpecificData);
            DebugUtils.Log("fromLocalGameData - " + fromLocalGameData.ToString(), (int)DebugLev.DEBUG, DebugCategory.ALL);
        }

        DebugUtils.Log("userData - " + userData, (int)DebugLev.DEBUG, DebugCategory.ALL);
        if (userData != null && userData != string.Empty)
        {
            fromLocalUserData = new JSON(userData);
            DebugUtils.Log("fromLocalUserData - " + fromLocalUserData.ToString(), (int)DebugLev.DEBUG, DebugCategory.ALL);
        }

        // The server side is whatever CGameFSM kept from the last load and profile responses; this
        // method sends no request.
        JSON fromServerGameData = CGameFSM.Instance.savedJsonResponseFromLoad;
        DebugUtils.Log("fromServerGameData - " + fromServerGameData, (int)DebugLev.DEBUG, DebugCategory.ALL);

        JSON fromServerProfileData = CGameFSM.Instance.savedJsonResponseFromProfile;
        DebugUtils.Log("fromServerProfileData - " + fromServerProfileData, (int)DebugLev.DEBUG, DebugCategory.ALL);

        // If any of the four JSON objects is missing, a fresh result is returned and no fields are
        // compared.
        if (fromLocalUserData == null || fromLocalGameData == null || fromServerGameData == null || fromServerProfileData == null)
        {
            DebugUtils.Log("Skiping comparision.....!!!", (int)DebugLev.ERROR, DebugCategory.ALL);
            if (fromServerGameData == null)
            {
                DebugUtils.Log("Skiping comparision.....!!!fromServerGameData.ToString() == \"\"", (int)DebugLev.ERROR, DebugCategory.ALL);
                if (fromServerProfileData == null)
                {
                    DebugUtils.Log("Skiping comparision.....!!!fromServerProfileData.ToString() == \"\"", (int)DebugLev.ERROR, DebugCategory.ALL);
                }
            }
            return new DataCompareResult();
        }

        //Resource level change
        DebugUtils.Log("Compare result - " + string.Compare((String)fromServerProfileData[m_userProfileKey], (String)fromLocalUserData[m_userProfileKey]), (int)DebugLev.DEBUG, DebugCategory.ALL);

        // Profile strings are compared exactly, with quotes and spaces included.
        if (string.Compare((String)fromServerProfileData[m_userProfileKey], (String)fromLocalUserData[m_userProfileKey]) == 0)
        {
        }
        else
        {
            DebugUtils.Log("Change in Pro1", (int)DebugLev.ERROR, DebugCategory.ALL);
            DebugUtils.Log("fromServer [\"pro1\"]" + (String)fromServerProfileData[m_userProfileKey], (int)DebugLev.DEBUG, DebugCategory.ALL);
            DebugUtils.Log("fromLocal [\"pro1\"]" + (String)fromLocalUserData[m_userProfileKey], (int)DebugLev.DEBUG, DebugCategory.ALL);
            l_result.IsChanged = true;
        }

        // Double quotes and spaces are stripped before comparing.
        string strSeverInv = fromServerProfileData[m_userInventoryKey].ToString().Replace("\"", string.Empty);
        // For example, a server value of 1, a and a local value of 1,a both reduce to 1,a and
        // count as equal.
        strSeverInv = strSeverInv.Replace(" ", string.Empty);
        string strLocalInv = fromLocalUserData[m_userInventoryKey].ToString().Replace("\"", string.Empty);
        strLocalInv = strLocalInv.Replace(" ", string.Empty);

        if (string.Compare(strSeverInv, strLocalInv) == 0)
        {
        }
        else
        {
            DebugUtils.Log("Change in inv", (int)DebugLev.ERROR, DebugCategory.ALL);
            DebugUtils.Log("inv Server ->" + strSeverInv, (int)DebugLev.ERROR, DebugCategory.ALL);
            DebugUtils.Log("inv Local  ->" + strLocalInv, (int)DebugLev.ERROR, DebugCategory.ALL);
            l_result.IsChanged = true;
        }

        //World tour major change
        if (string.Compare((String)fromServerGameData[m_userProfileKeyRC], (String)fromLocalGameData[m_userProfileKeyRC]) == 0)
        {
        }
        else
        {
            // A pro2 difference flags a change without logging.
            l_result.IsChanged = true;
        }

        // The five World Cup strings are joined with AND: any one of them that differs flags a
        // change.
        if (string.Compare((String)fromServerGameData[m_userWorldCup_infoKey], (String)fromLocalGameData[m_userWorldCup_infoKey]) == 0
                                && string.Compare((String)fromServerGameData[m_userWorldCupGroupStageKey], (String)fromLocalGameData[m_userWorldCupGroupStageKey]) == 0
                                && string.Compare((String)fromServerGameData[m_userWorldCupQualifierStageKey], (String)fromLocalGameData[m_userWorldCupQualifierStageKey]) == 0
                                && string.Compare((String)fromServerGameData[m_userWorldCupSemifinalStageKey], (String)fromLocalGameData[m_userWorldCupSemifinalStageKey]) == 0
                                && string.Compare((String)fromServerGameData[m_userWorldCupFinalStageKey], (String)fromLocalGameData[m_userWorldCupFinalStageKey]) == 0
                            )
        {
        }
        else
        {
            DebugUtils.Log("Change in WorldCupData", (int)DebugLev.ERROR, DebugCategory.ALL);
            l_result.IsChanged = true;
        }

        // The same AND rule applies here: a change in the season, the fixture or the fixture team
        // counts as a tour change.
        if (string.Compare((String)fromServerGameData[m_userSeasonKey], (String)fromLocalGameData[m_userSeasonKey]) == 0
            && string.Compare((String)fromServerGameData[m_userFixtureKey], (String)fromLocalGameData[m_userFixtureKey]) == 0
            && string.Compare((String)fromServerGameData[m_userFixtureTeamKey], (String)fromLocalGameData[m_userFixtureTeamKey]) == 0)
        {
        }
        else
        {
            DebugUtils.Log("Change in worldTourData", (int)DebugLev.ERROR, DebugCategory.ALL);
            l_result.IsChanged = true;
        }

        // Detailed values are parsed only when something differs; when nothing changed, every
        // count stays 0. The parsing relies on each field having the shape described at its key,
        // and int.Parse throws on anything non-numeric.
        if(l_result.IsChanged)
        {
            // pro1 is split on ';' and its first part on ','. For example, "120,5;..." gives
            // silver 120 and gold 5.
            string[] serverSplitString = fromServerProfileData[m_userProfileKey].ToString().Replace("\"", string.Empty).Split(new char[] { ';' });
            string[] serSplitString = serverSplitString[0].Split(new char[] { ',' });
            l_result.SilverServer = int.Parse(serSplitString[0]);
            l_result.GoldServer = int.Parse(serSplitString[1]);

            string[] localSplitString = fromLocalUserData[m_userProfileKey].ToString().Replace("\"", string.Empty).Split(new char[] { ';' });
            string[] locSplitString = localSplitString[0].Split(new char[] { ',' });
            l_result.SilverLocal = int.Parse(locSplitString[0]);
            l_result.GoldLocal = int.Parse(locSplitString[1]);

            string[] Inv = fromServerProfileData[m_userInventoryKey].ToString().Replace("\"", string.Empty).Split(new char[] { ';' });
            string[] chrSplitInvServer = Inv[0].Split(new char[] { ',' });
            l_result.InvSlotServer = int.Parse(chrSplitInvServer[0]);

            // The inventory count is the number of ';' parts minus 2. For example, "3,x;a;b;"
            // splits into "3,x", "a", "b" and "", giving 2 items and a slot value of 3.
            l_result.InventoryServer = Inv.Length - 2;

            string[] localInv = fromLocalUserData[m_userInventoryKey].ToString().Replace("\"", string.Empty).Split(new char[] { ';' });
            string[] localInvStringLoc = localInv[0].Split(new char[] { ',' });
            l_result.InvSlotLocal = int.Parse(localInvStringLoc[0]);

            l_result.InventoryLocal = localInv.Length - 2;

            string[] l_localSplitStringProfileKeyRC = fromLocalGameData[m_userProfileKeyRC].ToString().Replace("\"", string.Empty).Split(new char[] { ';' });
            string[] l_tempCharArrayLocLevelRC = l_localSplitStringProfileKeyRC[0].Split(new char[] { ',' });
            l_result.ExpLocal = int.Parse(l_tempCharArrayLocLevelRC[0]);
            // The tutorial value is kept as text from field 5 of the first pro2 part, so that part
            // needs at least six comma fields.
            l_result.TutorialCompleteLocal = l_tempCharArrayLocLevelRC[5];

            string[] l_serSplitStringProfileKey = fromServerGameData[m_userProfileKeyRC].ToString().Replace("\"", string.Empty).Split(new char[] { ';' });
            string[] l_tempCharArraySerLevel = l_serSplitStringProfileKey[0].Split(new char[] { ',' });
            l_result.ExpServer = int.Parse(l_tempCharArraySerLevel[0]);

            l_result.TutorialCompleteServer = l_tempCharArraySerLevel[5];

            string[] l_serWorldCupSplitStringProfileKey = fromServerGameData[m_userWorldCup_infoKey].ToString().Replace("\"", string.Empty).Split(new char[] { ';' });
            string[] l_tempCharArraySerWorldCupProfileKey = l_serWorldCupSplitStringProfileKey[0].Split(new char[] { ',' });
            // Only field 1 of the World Cup info, matches played, is read.
            l_result.WCNoMatchesPlayedServer = int.Parse(l_tempCharArraySerWorldCupProfileKey[1]);

            string[] l_LocWorldCupSplitStringProfileKey = fromLocalGameData[m_userWorldCup_infoKey].ToString().Replace("\"", string.Empty).Split(new char[] { ';' });
            string[] l_tempCharArrayLocWorldCupProfileKey = l_LocWorldCupSplitStringProfileKey[0].Split(new char[] { ',' });
            l_result.WCNoMatchesPlayedLocal = int.Parse(l_tempCharArrayLocWorldCupProfileKey[1]);

            // Each ';' part of the fixture team string is a comma list whose field 3 is a result
            // code: 1 counts a win, 2 a loss and 3 a draw. An empty field or any other code counts
            // nothing. For example, "a,b,c,1;a,b,c,2;a,b,c," gives one win and one loss.
            if (fromLocalGameData.ContainsKey(m_userFixtureTeamKey))
            {
                string l_localFixtureTeamKey = fromLocalGameData[m_userFixtureTeamKey].ToString();
                string[] l_chrLocFixtureTeamSplitKey = l_localFixtureTeamKey.Replace("\"", string.Empty).Split(new char[] { ';' });

                for (int count = 0; count < l_chrLocFixtureTeamSplitKey.Length; count++)
                {
                    string[] l_FixtureArrayLocalKey = l_chrLocFixtureTeamSplitKey[count].Replace("\"", string.Empty).Split(new char[] { ',' });
                    int exprResult = -1;
                    for (int fArray = 0; fArray < l_FixtureArrayLocalKey.Length; fArray++)
                    {
                        if (fArray == 3 && !l_FixtureArrayLocalKey[fArray].Equals(string.Empty) && l_FixtureArrayLocalKey[fArray] != null)
                        {
                            exprResult = int.Parse(l_FixtureArrayLocalKey[fArray]);
                            switch (exprResult)
                            {
                                case 1:
                                    l_result.WTNoMatchesWonLocal++;
                                    break;
                                case 2:
                                    l_result.WTNoMatchesLostLocal++;
                                    break;
                                case 3:
                                    l_result.WTNoMatchesDrawLocal++;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            // The server fixture team string is tallied by the same rule into the Server counters.
            if (fromServerGameData.ContainsKey(m_userFixtureTeamKey))
            {
                string l_serverFixtureTeamKey = fromServerGameData[m_userFixtureTeamKey].ToString();
                string[] l_chrSerFixtureTeamSplitKey = l_serverFixtureTeamKey.Replace("\"", string.Empty).Split(new char[] { ';' });

                for (int count = 0; count < l_chrSerFixtureTeamSplitKey.Length; count++)
                {
                    string[] l_FixtureArrayServerKey = l_chrSerFixtureTeamSplitKey[count].Replace("\"", string.Empty).Split(new char[] { ',' });
                    int exprResult = -1;
                    for (int fArray = 0; fArray < l_FixtureArrayServerKey.Length; fArray++)
                    {
                        if (fArray == 3 && !l_FixtureArrayServerKey[fArray].Equals(string.Empty) && l_FixtureArrayServerKey[fArray] != null)
                        {
                            exprResult = int.Parse(l_FixtureArrayServerKey[fArray]);
                            switch (exprResult)
                            {
                                case 1:
                                    l_result.WTNoMatchesWonServer++;
                                    break;
                                case 2:
                                    l_result.WTNoMatchesLostServer++;
                                    break;
                                case 3:
                                    l_result.WTNoMatchesDrawServer++;
                                    break;
                            }
                        }
                    }
                }
            }
        }

        DebugUtils.Log("result " + l_result.IsChanged, (int)DebugLev.ERROR, DebugCategory.ALL);
        return l_result;
    }

    /// <summary>
    /// Holds paired Local and Server figures from CompareLocalAndServerData. IsChanged says whether
    /// any compared field differed, and the figures are filled only when it is true.
    /// </summary>
    public class DataCompareResult
    {
        public int GoldLocal = 0;
        public int SilverLocal = 0;
        public long InventoryLocal = 0;
        public int InvSlotLocal = 0;
        public int ExpLocal = 0;
        public string TutorialCompleteLocal = string.Empty;
        public int WCNoMatchesPlayedLocal=0;
        public int WTNoMatchesWonLocal = 0;
        public int WTNoMatchesLostLocal = 0;
        public int WTNoMatchesDrawLocal =0;



        public int GoldServer = 0;
        public int SilverServer = 0;
        public long InventoryServer = 0;
        public int InvSlotServer = 0;
        public int ExpServer = 0;
        public string TutorialCompleteServer = string.Empty;
        public int WCNoMatchesPlayedServer = 0;
        public int WTNoMatchesWonServer = 0;
        public int WTNoMatchesLostServer = 0;
        public int WTNoMatchesDrawServer = 0;

        public bool IsChanged = false;
    }

    /// <summary>
    /// Fetches the DRMKeysCollection document whose fid is a fixed value and passes it to the
    /// ManageDRMUIDKeys handler.
    /// </summary>
    public void StartDRMUIDKeyGemeration(int reqNoOfKeys)
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("fid", "M8nsvNn8V7akehCQ");
        dictionary.Add("val", "0");
        string l_json = CUtilities.DictionaryToJson(dictionary);
        m_StorageService.FindDocumentByKeyValue(m_dbName, "DRMKeysCollection", "fid", "M8nsvNn8V7akehCQ", GetCallBack(NetworkCall.ManageDRMUIDKeys));
    }

    /// <summary>
    /// Fetches another DRMKeysCollection document by fid, again through the ManageDRMUIDKeys
    /// handler.
    /// </summary>
    public void ContinueMakingKeys(string uniquekey)
    {
        m_StorageService.FindDocumentByKeyValue(m_dbName, "DRMKeysCollection", "fid", uniquekey, GetCallBack(NetworkCall.ManageDRMUIDKeys));
    }

    /// <summary>
    /// Inserts the given JSON as a new document. The answer goes to StorageResponse rather than a
    /// GetCallBack handler, and the token is not set.
    /// </summary>
    public void InsertDRMUIDKey(string json)
    {
        m_StorageService.InsertJSONDocument(m_dbName, "DRMKeysCollection", json, new AssemblyCSharp.StorageResponse());
    }

    #region local
    /// <summary>
    /// Writes updatedJSON into the local file
    /// persistentDataPath/&lt;CollectionName&gt;_&lt;LastLoggedInUser&gt;, merging with any content
    /// already there. When switchAsPerToken is true, it then runs the completion step the current
    /// token names, in place of the server's answer.
    /// </summary>
    public void SaveOrUpdateDocumentByKeyValueInLocal(string DBName, string CollectionName, string KeyToBeUsed, string ValueToTheKey, string updatedJSON, bool switchAsPerToken = false, bool a_ShouldSyncToServer = true)
    {
        DebugUtils.Log(" CollectionName = " + CollectionName, (int)DebugLev.TRACE, DebugCategory.USER3);
        // When online, the save time is recorded in CGameFSM and PlayerPrefs even if updatedJSON
        // turns out to be empty.
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            CGameFSM.Instance.LocalLastSavedTimeUserData = DateTime.Now.ToString();
            PlayerPrefs.SetString("LocalLastSavedTimeUserData_" + CGameFSM.Instance.LastLoggedInUser, CGameFSM.Instance.LocalLastSavedTimeUserData);
        }

        // Empty content ends the call here, before the sync flag, the file write and the
        // completion step.
        if (string.IsNullOrEmpty(updatedJSON)) return;

        if (a_ShouldSyncToServer)
            ShouldSyncToServer = true;

        // For example, collection UserData and user "p1" give persistentDataPath/UserData_p1,
        // which is the file ReadFromUserData reads.
        string SaveFilePath = Application.persistentDataPath + "/" + CollectionName + "_" + CGameFSM.Instance.LastLoggedInUser;

        if (File.Exists(SaveFilePath))
        {
            string l_fileContent = File.ReadAllText(SaveFilePath);
            // An existing but empty file is left untouched, and nothing is written.
            if (!string.IsNullOrEmpty(l_fileContent))
            {
                JSON l_oldJson = new JSON(l_fileContent);
                Dictionary<string, string> l_localData = new Dictionary<string, string>();
                // Entries with an empty key or value are dropped from both the old and new sets,
                // so an update cannot clear a field by sending it empty.
                for (int i = 0; i < l_oldJson.CountofObjectArray; i++)
                {
                    if (!string.IsNullOrEmpty(l_oldJson.GetJsonObjectAtIndex(i).Key) && !string.IsNullOrEmpty((string)l_oldJson.GetJsonObjectAtIndex(i).Value))
                        l_localData.Add(l_oldJson.GetJsonObjectAtIndex(i).Key, (string)l_oldJson.GetJsonObjectAtIndex(i).Value);
                }

                JSON l_newJSON = new JSON(updatedJSON);

                Dictionary<string, string> l_serverData = new Dictionary<string, string>();
                for (int i = 0; i < l_newJSON.CountofObjectArray; i++)
                {
                    if (!string.IsNullOrEmpty(l_newJSON.GetJsonObjectAtIndex(i).Key) && !string.IsNullOrEmpty((string)l_newJSON.GetJsonObjectAtIndex(i).Value))
                        l_serverData.Add(l_newJSON.GetJsonObjectAtIndex(i).Key, (string)l_newJSON.GetJsonObjectAtIndex(i).Value);
                }

                // New values replace old ones key by key. For example, old {a:"1",b:"2"} merged
                // with {b:"3",c:"4"} gives {a:"1",b:"3",c:"4"}.
                foreach (KeyValuePair<string, string> entry in l_serverData)
                {
                    if (!string.IsNullOrEmpty(entry.Key))
                    {
                        if (l_localData.ContainsKey(entry.Key))
                        {
                            l_localData.Remove(entry.Key);
                            l_localData.Add(entry.Key, entry.Value);
                        }
                        else
                        {
                            l_localData.Add(entry.Key, entry.Value);
                        }
                    }
                }
                string message = CUtilities.DictionaryToJson(l_localData);
                DebugUtils.Log("Writing...In " + SaveFilePath + " Value-> " + updatedJSON, (int)DebugLev.TRACE, DebugCategory.ALL);
                DebugUtils.Log("dicContent = " + l_localData + "Content => " + message, (int)DebugLev.ERROR, DebugCategory.ALL);
                File.WriteAllText(SaveFilePath, message);
                // The user's LocalChange counter goes up only on this merge path, not when the
                // file is first created.
                PlayerPrefs.SetInt("LocalChange_" + CGameFSM.Instance.LastLoggedInUser, PlayerPrefs.GetInt("LocalChange_" + CGameFSM.Instance.LastLoggedInUser, 0) + 1);
            }
        }
        else
        {
            // A new file gets updatedJSON as given, without the empty-value filtering of the merge
            // path.
            using (FileStream fs = File.Create(SaveFilePath))
            {
                fs.Close();
                DebugUtils.Log("Creating & Writing...In " + SaveFilePath + " Value-> " + updatedJSON, (int)DebugLev.TRACE, DebugCategory.ALL);
                File.WriteAllText(SaveFilePath, updatedJSON);
            }
        }

        // Each listed case resets the token to None and then calls its completion; tokens not
        // listed are left as they are.
        if (switchAsPerToken)
        {
            switch (Singleton<NetworkManager>.Instance.NetwokCallToken)
            {
                case NetworkCall.LoadVersionData:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    // Completions that need data re-read the local file. For LoadVersionData and
                    // LoadUserInventory this is the UserData file, whatever collection was just
                    // written.
                    VersionData.Instance.LoadVersionDataCallBack(new object[] { false, 0, ReadFromUserData() });
                    break;
                case NetworkCall.LoadMasterEconomyData:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    EconomyValues.Instance.LoadDataCallBack(string.Empty);
                    break;
                case NetworkCall.LoadDailyObjectiveMasterData:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    break;
                case NetworkCall.LoadLatestObjectives:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    break;
                case NetworkCall.LoadAbusiveData:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    AbusiveData.Instance.LoadDataCallBack(string.Empty);
                    break;
                case NetworkCall.LoadUserInventory:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    // The load and create completions clear the document id, so server-path
                    // updates in UpdateCommonCollection and UpdateGameCollection send nothing
                    // until an id is set again.
                    InventoryDocId = string.Empty;
                    DebugUtils.Log("NetworkCall.LoadUserInventory " + Singleton<NetworkManager>.Instance.NetwokCallToken, (int)DebugLev.TRACE, DebugCategory.USER3);
                    CUserInventory.Instance.UserInventoryLoadedCallback(ReadFromUserData());
                    break;
                case NetworkCall.CreateUserInventory:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    InventoryDocId = string.Empty;
                    CGameSettings.GenericPopupText = "Inventory received";
                    CGameFSM.Instance.PostLoadUpdatedInventoryComplete();
                    break;
                case NetworkCall.LoadGameSpecificUserData:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    UserDataDocId = string.Empty;
                    CGameFSM.Instance.PostUserDataLoadedCallback(ReadFromGameSpecificData(), true);
                    break;
                case NetworkCall.CreateUserData:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    DebugUtils.Log("Storage Manager OnSuccess : CreateUserData", (int)DebugLev.DEBUG, DebugCategory.ALL);
                    UserDataDocId = string.Empty;
                    CGameSettings.GenericPopupText = "New user data created";
                    CGameFSM.Instance.PostUserDataLoadedCallback(ReadFromGameSpecificData(), true);
                    break;
                case NetworkCall.UpdateUserData:
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    // A local UpdateUserData completion also clears the in-app and objectives
                    // flags before calling the profile callback with an empty string.
                    CGameFSM.Instance.EndWorldCupResetIfWaiting();

                    DebugUtils.Log("StorageManager:: CInAppManager.Instance.m_IsComingFromUserInventory = " + CInAppManager.Instance.m_IsComingFromUserInventory, (int)DebugLev.TRACE, DebugCategory.ALL);                    
                    if(CInAppManager.Instance.m_IsComingFromUserInventory)
                    {
                        CInAppManager.Instance.m_IsComingFromUserInventory = false;                       
                    }
                    if (IsComingForObjectivesAndAchievments)
                    {
                        IsComingForObjectivesAndAchievments = false;
                    }
                    CGameFSM.Instance.PostUserProfileDataRC(string.Empty);

                    break;
                case NetworkCall.ReUpdateNewUserData:
                    DebugUtils.Log("####### Recived call back from server: ReInit User Data from Economy File.", (int)DebugLev.DEBUG, DebugCategory.ALL);
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    CGameFSM.Instance.PostEconnomyValuesSavedToProfile();
                    break;
            }
        }
    }
    #endregion
}
