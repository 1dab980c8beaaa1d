/*
 * Completes creation of a user inventory document. It stores the first document's id in
 * StorageManager, marks the inventory load complete in CGameFSM and saves the score when logged
 * in. It then records the document's update time and keeps its JSON as
 * savedJsonResponseFromProfile.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.storage;
using System;

class NCBCreateUserInventory : IGNetworkCallBack
{
    public NCBCreateUserInventory(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBCreateUserInventory.OnSucess Called!!!", 3, DebugCategory.USER4);
        base.OnSuccess(response);
        base.OnSuccess(response);

        Singleton<StorageManager>.Instance.InventoryDocId = jsonDocList[0].GetDocId().ToString();
        CGameSettings.GenericPopupText = "Inventory received";

        // The inventory-complete step runs first. The score is saved only for a logged-in user.
        CGameFSM.Instance.PostLoadUpdatedInventoryComplete();
        if (Singleton<UserManager>.Instance.IsLoggedin)
        {
            Singleton<ScoreManager>.Instance.SaveScore();
        }

        // Local and server user-data times are set to the same parsed value and persisted per
        // user.
        CGameFSM.Instance.LocalLastSavedTimeUserData = CGameFSM.Instance.ServerUpdatedOnTimeUserData = DateTime.Parse(jsonDocList[0].GetUpdatedAt()).ToString();
        PlayerPrefs.SetString("LocalLastSavedTimeUserData_" + CGameFSM.Instance.LastLoggedInUser, CGameFSM.Instance.LocalLastSavedTimeUserData);

        //Save the time of user data
        PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
        // The server copy of the inventory document just created.
        CGameFSM.Instance.savedJsonResponseFromProfile = new JSON(jsonDocList[0].GetJsonDoc().ToString());

        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }
}
