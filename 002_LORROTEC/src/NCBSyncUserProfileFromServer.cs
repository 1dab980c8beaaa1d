/*
 * Applies the server copy of the user's inventory. The first document's text, id and update time
 * go to StorageManager, CGameFSM and PlayerPrefs, the local inventory document is overwritten, the
 * local-change flag is cleared and CUserInventory is rebuilt from the text. Only after that does
 * it start the game-collection sync, so the inventory is always in place before the game document
 * is fetched. A failure shows the popup and stops the chain.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// First step of a sync from the server: the server inventory document replaces the local one and the
/// inventory, then the game document is fetched (NCBSyncUserDataFromServer).
/// </summary>
class NCBSyncUserProfileFromServer : IGNetworkCallBack
{
    public NCBSyncUserProfileFromServer(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBSyncUserProfileFromServer.OnSucess Called!!!", 3, DebugCategory.USER3);
        base.OnSuccess(response);

        string l_serverJson = jsonDocList[0].GetJsonDoc().ToString();
        Singleton<StorageManager>.Instance.InventoryDocId = jsonDocList[0].GetDocId().ToString();
        CGameFSM.Instance.savedJsonResponseFromProfile = new JSON(l_serverJson);
        CGameFSM.Instance.ServerUpdatedOnTimeUserData = jsonDocList[0].GetUpdatedAt();
        PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());

        Singleton<StorageManager>.Instance.SaveOrUpdateDocumentByKeyValueInLocal(string.Empty, StorageManager.m_userInventoryCollection, StorageManager.m_userIdKey, CGameFSM.Instance.LastLoggedInUser, l_serverJson, false, false);
        // 0 records that the user has no unsent local changes, since the local copy now equals the
        // server's.
        PlayerPrefs.SetInt("LocalChange_" + CGameFSM.Instance.LastLoggedInUser, 0);
        Singleton<CUserInventory>.Instance.SetUserInventoryPC(new JSON(l_serverJson));

        ResetStorageData();
        Singleton<StorageManager>.Instance.SyncGameCollectionFromServer();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Syncing User Data From Server Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
