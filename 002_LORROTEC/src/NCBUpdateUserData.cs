using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// Runs after the server saved an update of the user's documents: the device's copy of that collection takes
/// the saved document, the flows that waited for the save (the World Cup reset, an in-app purchase, objectives)
/// end, and the profile save is reported to the game.
/// </summary>
class NCBUpdateUserData : IGNetworkCallBack
{
    public NCBUpdateUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBUpdateUserData.OnSucess Called!!!", 3, DebugCategory.USER4);
        base.OnSuccess(response);
        string l_json = FirstJsonDoc();
        ResetStorageData();
        Storage l_storage = response as Storage;
        Singleton<StorageManager>.Instance.SaveOrUpdateDocumentByKeyValueInLocal(string.Empty, l_storage != null ? l_storage.GetCollectionName() : StorageManager.m_userInventoryCollection, StorageManager.m_userIdKey, CGameFSM.Instance.LastLoggedInUser, l_json, false, false);

        CGameFSM.Instance.EndWorldCupResetIfWaiting();
        if (CInAppManager.Instance.m_IsComingFromUserInventory)
        {
            CInAppManager.Instance.m_IsComingFromUserInventory = false;
        }
        if (Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments)
        {
            Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = false;
        }
        CGameFSM.Instance.PostUserProfileDataRC(l_json);
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Saving User Data Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
