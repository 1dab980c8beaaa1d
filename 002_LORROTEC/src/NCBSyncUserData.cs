using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Runs after the game document (RC profile, objectives, tours, World Cup, purchases) was synced to the
/// server: the server's doc id and save time are kept, and the device's copy takes the saved document; a World Cup
/// reset (CGameFSM.ResetWorldCupUserData) that waited for the save ends on the main menu.
/// </summary>
class NCBSyncUserData : IGNetworkCallBack
{
    public NCBSyncUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBSyncUserData.OnSucess Called!!!", 3, DebugCategory.USER4);
        base.OnSuccess(response);

        Singleton<StorageManager>.Instance.UserDataDocId = jsonDocList[0].GetDocId().ToString();
        CGameFSM.Instance.ServerUpdatedOnTimeGameData = jsonDocList[0].GetUpdatedAt();
        PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
        Singleton<StorageManager>.Instance.SaveOrUpdateDocumentByKeyValueInLocal(string.Empty, StorageManager.m_GameSpecificUserDataCollection, StorageManager.m_userIdKey, CGameFSM.Instance.LastLoggedInUser, FirstJsonDoc(), false, false);
        CGameFSM.Instance.EndWorldCupResetIfWaiting();

        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Syncing Game Data Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
