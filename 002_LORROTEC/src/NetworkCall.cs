/// <summary>
/// The request the game last sent to the App42 backend (NetworkManager.NetwokCallToken), and the request a
/// callback (IGNetworkCallBack.m_Token) answers.
/// </summary>
public enum NetworkCall
{
    /// <summary>
    /// No member is given a value, so None is 0, the default of an unset NetworkCall field, and
    /// every later member's number follows from its position; inserting or reordering members
    /// shifts the numbers of all that follow.
    /// </summary>
    None,

    #region User
    RegisterUser,
    LoginUser,
    RequestResetPassword,
    ChangePassword,
    Logout,
    GetShephertzId,
    GetFacebookIds,
    AddOrUpdateFacebookIdLink,
    #endregion

    #region Masters
    LoadVersionData,
    LoadMasterTableData,
    LoadMasterEconomyData,
    LoadAbusiveData,
    LoadPromotionData,
    LoadStoreUIData,
    LoadMasterEventData,
    LoadDailyObjectiveMasterData,
    LoadLatestObjectives,
    LoadFeaturedPlayersData,
    LoadDailyBonusGridData,
    /// <summary>
    /// Sent by SalePopup.LoadFromServer together with the sale document's key.
    /// </summary>
    LoadSalePopup,
    LoadWorldTourMatchInfoData,
    LoadBattingAIdata,
    LoadingBowlingAIdata,
    LoadAssetBundle,
    LoadPlayerDataFTUE,
    #endregion

    #region AB test
    LoadUserABTestData,
    AddOrUpdataUserABTestData,
    #endregion

    #region User data
    LoadUserInventory,
    LoadGameSpecificUserData,
    LoadUserEventsData,
    LoadUserEventsDataOnly,
    CreateUserInventory,
    CreateUserData,
    UpdateUserData,
    ReUpdateNewUserData,
    UpdateDailyObjective,
    UpdateUserCount,
    AddOrUpdataUserDataForEvents,
    #endregion

    #region Sync
    SyncUserData,
    SyncUserProfile,
    SyncUserInventory,
    SyncUserDataFromServer,
    SyncUserProfileFromServer,
    #endregion

    #region Licence
    LoadDRMUIDData,
    UpdateDRMUIDData,
    ManageDRMUIDKeys,
    #endregion

    #region Scores
    GetHighestScoreMatches,
    GetHighestScoreTournaments,
    GetUserScoreMatches,
    GetUserScoreTournaments,
    GetOtherUserScoreMatches,
    GetOtherUserScoreTournaments,
    GetStorageUserScoresMatch,
    GetStorageUserScoresTournament,
    GetStorageBuddyScoresMatch,
    GetStorageBuddyScoresTournament,
    #endregion
}
