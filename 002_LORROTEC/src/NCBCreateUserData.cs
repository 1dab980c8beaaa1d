/*
 * Completes creation of a user data document. It stores the first returned document's id in
 * StorageManager and keeps its JSON in CGameFSM. It records its update time in CGameFSM and in
 * PlayerPrefs, keyed by the last logged-in user, and then passes the JSON to
 * PostUserDataLoadedCallback. It also raises a PlayerPrefs counter of created user files.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.storage;
using System;

class NCBCreateUserData : IGNetworkCallBack
{
    public NCBCreateUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBCreateUserData.OnSucess Called!!!", 3, DebugCategory.USER4);
        base.OnSuccess(response);

        // jsonDocList is read after base.OnSuccess has run, and at least one document is expected.
        Singleton<StorageManager>.Instance.UserDataDocId = jsonDocList[0].GetDocId().ToString();
        CGameSettings.GenericPopupText = "New user data created";

        CGameFSM.Instance.savedJsonResponseFromLoad = (JSON)jsonDocList[0].GetJsonDoc().ToString();
        // The parsed update time goes into both the local and the server fields, so the two start
        // out equal.
        CGameFSM.Instance.LocalLastSavedTimeUserData = CGameFSM.Instance.ServerUpdatedOnTimeUserData = DateTime.Parse(jsonDocList[0].GetUpdatedAt()).ToString();
        PlayerPrefs.SetString("LocalLastSavedTimeUserData_" + CGameFSM.Instance.LastLoggedInUser, CGameFSM.Instance.LocalLastSavedTimeUserData);
        CGameFSM.Instance.PostUserDataLoadedCallback(jsonDocList[0].GetJsonDoc().ToString(), true);

        //Save the time of user data
        PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());

        // The counter only rises while it is at most 2. It goes 0→1, 1→2 and 2→3, and once it
        // reaches 3 it stays there.
        if (PlayerPrefs.GetInt("NewUserFileCreated", 0) <= 2)
        {
            PlayerPrefs.SetInt("NewUserFileCreated", PlayerPrefs.GetInt("NewUserFileCreated", 0) + 1);
            DebugUtils.Log("NewUserFileVersion -> " + PlayerPrefs.GetInt("NewUserFileCreated", 0), 3, DebugCategory.USER4);
        }
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }
}
