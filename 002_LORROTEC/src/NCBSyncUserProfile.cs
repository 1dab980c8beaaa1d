using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Runs after the whole inventory document (inventory, profile, mails, sales) was synced to the server:
/// the sync ends, the pending local changes are cleared and the server's doc id and save time are kept.
/// </summary>
class NCBSyncUserProfile : IGNetworkCallBack
{
    public NCBSyncUserProfile(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBSyncUserProfile.OnSucess Called!!!", 3, DebugCategory.USER4);
        base.OnSuccess(response);

        StorageManager l_storageManager = Singleton<StorageManager>.Instance;
        l_storageManager.InventoryDocId = jsonDocList[0].GetDocId().ToString();
        CGameFSM.Instance.ServerUpdatedOnTimeUserData = jsonDocList[0].GetUpdatedAt();
        PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
        PlayerPrefs.SetInt("LocalChange_" + CGameFSM.Instance.LastLoggedInUser, 0);
        l_storageManager.ShouldSyncToServer = false;
        l_storageManager.SyncToServerInProgress = false;

        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        Singleton<StorageManager>.Instance.SyncToServerInProgress = false;
        CGameFSM.Instance.NetworkErrorPopup("Syncing User Data Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
