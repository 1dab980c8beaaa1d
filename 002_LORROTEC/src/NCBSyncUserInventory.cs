/*
 * Records what the server sent back after an inventory sync. The first document's id becomes
 * StorageManager.InventoryDocId, and its update time is kept both in CGameFSM and in PlayerPrefs
 * under the user's key. The document body is not read, and a failure shows the network error
 * popup.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Runs after the inventory was synced to the server: the server's doc id and save time are kept.
/// </summary>
class NCBSyncUserInventory : IGNetworkCallBack
{
    public NCBSyncUserInventory(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBSyncUserInventory.OnSucess Called!!!", 3, DebugCategory.USER4);
        base.OnSuccess(response);

        Singleton<StorageManager>.Instance.InventoryDocId = jsonDocList[0].GetDocId().ToString();
        CGameFSM.Instance.ServerUpdatedOnTimeUserData = jsonDocList[0].GetUpdatedAt();
        PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());

        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Syncing Inventory Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
