/// <summary>
/// What StorageManager is asked to create, load or update among the user's documents (the inventory
/// collection UserData and the game collection UserProfileProCricket).
/// </summary>
public enum LoadUpdateNetworkCall
{
    #region Create
    CreateInventory,
    CreateUserData,
    CreateInventoryAndUserProfile,
    #endregion

    #region Load
    LoadInventory,
    LoadUserData,
    LoadUserEventsData,
    LoadUserEventsDataOnly,
    #endregion

    #region Update inventory collection
    UpdateInventory,
    UpdateUserProfile,
    UpdateInventoryAndUserProfile,
    UpdateUserMail,
    UpdateUserMailInventoryProfile,
    UpdateUserSales,
    #endregion

    #region Update game collection
    UpdateUserDailyObjectives,
    UpdateUserProfileForRC,
    UpdateUserAchivementRC,
    UpdateUserLocalStoageRC,
    UpdateUserWorldTourDataRC,
    UpdateUserWorldCUPDataRC,
    UpdateUserRemoveAd,
    UpdateUserOnlyBattingMode,
    UpdateUserOnlyBattingLevel,
    UpdateUserPlayerCountryLevel,
    UpdateUserQuickMatch_Over_2,
    UpdateUserQuickMatch_Over_5,
    UpdateUserQuickMatch_Over_20,
    #endregion
}
