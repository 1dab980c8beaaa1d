using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Loads the server inventory document (inventory, profile, mails, sales) and keeps its doc id for later
/// updates. If a local save time exists, it uses the local file; otherwise it saves the server copy locally.
/// </summary>
class NCBLoadUserInventory : IGNetworkCallBack
{
    public NCBLoadUserInventory(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBLoadUserInventory.OnSucess Called!!!", 3, DebugCategory.USER3);
        base.OnSuccess(response);

        string l_serverJson = jsonDocList[0].GetJsonDoc().ToString();
        string l_updatedAt = jsonDocList[0].GetUpdatedAt();
        Singleton<StorageManager>.Instance.InventoryDocId = jsonDocList[0].GetDocId().ToString();
        CGameFSM.Instance.savedJsonResponseFromProfile = new JSON(l_serverJson);
        CGameFSM.Instance.ServerUpdatedOnTimeUserData = l_updatedAt;

        string l_inventoryJson = l_serverJson;
        // "0" (the default) means there is no local save for this user.
        if (!PlayerPrefs.GetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser, "0").Equals("0")
            && Singleton<StorageManager>.Instance.UserDataExists())
        {
            DebugUtils.Log("Loading Inventory from LOCAL", 3, DebugCategory.ALL);
            l_inventoryJson = Singleton<StorageManager>.Instance.ReadFromUserData();
        }
        else
        {
            Singleton<StorageManager>.Instance.SaveOrUpdateDocumentByKeyValueInLocal(string.Empty, StorageManager.m_userInventoryCollection, StorageManager.m_userIdKey, CGameFSM.Instance.LastLoggedInUser, l_serverJson, false, false);
        }
        PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser, l_updatedAt);

        ResetStorageData();
        CUserInventory.Instance.UserInventoryLoadedCallback(l_inventoryJson);
        DebugUtils.Log("NCBLoadUserInventory.OnSucess Ended!!!", 3, DebugCategory.USER3);
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        // 2601 means the server has no inventory for this user, so the user is marked new and default
        // data is created.
        if (m_appErrorCode == 2601)
        {
            ResetStorageData();
            Singleton<UserManager>.Instance.IsNewUser = true;
            Singleton<StorageManager>.Instance.CreateDefaultData(LoadUpdateNetworkCall.CreateInventoryAndUserProfile);
            return;
        }
        CGameFSM.Instance.NetworkErrorPopup("Loading User Inventory Failed, Exception: " + ex.Message);
        ResetStorageData();
    }
}
