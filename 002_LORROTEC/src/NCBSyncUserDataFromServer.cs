/*
 * Applies the server copy of the game-specific user document. Its text, doc id and update time are
 * kept on CGameFSM, StorageManager and PlayerPrefs, and the local copy is overwritten with it.
 * CGameFSM.PostUserDataLoadedCallback then receives the text, with false as its second argument.
 * Only the first returned document is read, and a failure shows the network error popup instead.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Second step of a sync from the server: the server game document replaces the local one and is applied
/// to the game, without restarting the user-data load.
/// </summary>
class NCBSyncUserDataFromServer : IGNetworkCallBack
{
    public NCBSyncUserDataFromServer(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBSyncUserDataFromServer.OnSucess Called!!!", 3, DebugCategory.USER3);
        base.OnSuccess(response);

        string l_serverJson = jsonDocList[0].GetJsonDoc().ToString();
        Singleton<StorageManager>.Instance.UserDataDocId = jsonDocList[0].GetDocId().ToString();
        CGameFSM.Instance.savedJsonResponseFromLoad = new JSON(l_serverJson);
        CGameFSM.Instance.ServerUpdatedOnTimeGameData = jsonDocList[0].GetUpdatedAt();
        // The key includes the logged-in user, so each user on the device keeps their own
        // last-known server time for game data.
        PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());

        Singleton<StorageManager>.Instance.SaveOrUpdateDocumentByKeyValueInLocal(string.Empty, StorageManager.m_GameSpecificUserDataCollection, StorageManager.m_userIdKey, CGameFSM.Instance.LastLoggedInUser, l_serverJson, false, false);

        ResetStorageData();
        CGameFSM.Instance.PostUserDataLoadedCallback(l_serverJson, false);
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Syncing Game Data From Server Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
