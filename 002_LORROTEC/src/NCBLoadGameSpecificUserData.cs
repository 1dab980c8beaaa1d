/*
 * Loads the game-specific user profile and decides which copy the game starts from. The server
 * JSON is kept in savedJsonResponseFromLoad on every success. If PlayerPrefs already has an update
 * time for this user, locally stored data is passed on. Otherwise a legacy offline file is moved
 * to a per-user name, and the server copy is saved locally and passed on. App error 2601 marks the
 * user new and creates default inventory and profile data.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using System.IO;


class NCBLoadGameSpecificUserData : IGNetworkCallBack
{
    public NCBLoadGameSpecificUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBLoadGameSpecificUserData.OnSucess Called!!!", 3, DebugCategory.USER3);
        base.OnSuccess(response);
        DebugUtils.Log("UpdatedOn=>" + jsonDocList[0].GetUpdatedAt());
        CGameFSM.Instance.savedJsonResponseFromLoad = new JSON(jsonDocList[0].GetJsonDoc().ToString());

        // A missing key reads as "0", and any other stored value counts as local data being
        // present.
        if (!PlayerPrefs.GetString("UpdatedOnGameDataLocal_" + CGameFSM.Instance.LastLoggedInUser, "0").Equals("0"))
        {
            DebugUtils.Log("Loading GameData from LOCAL", 3, DebugCategory.ALL);
            // The local path still overwrites the stored time with the server's time and records
            // it as ServerUpdatedOnTimeGameData.
            PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
            CGameFSM.Instance.ServerUpdatedOnTimeGameData = jsonDocList[0].GetUpdatedAt();
            CGameFSM.Instance.PostUserDataLoadedCallback(Singleton<StorageManager>.Instance.ReadFromGameSpecificData(), true);

        }
        else  //Else when no Local Data then save new data
        {

            // Moves the unsuffixed file to the same name plus "_" and the user id, then deletes
            // it, so this runs once. For user "abc", the file becomes UserProfileProCricket_abc.
            string offlinePathOld = Application.persistentDataPath + "/UserProfileProCricket";
            if (File.Exists(offlinePathOld))
            {
                string tempSavedData = File.ReadAllText(offlinePathOld);
                File.WriteAllText(offlinePathOld + "_" + CGameFSM.Instance.LastLoggedInUser, tempSavedData);
                File.Delete(offlinePathOld);
            }

            //Save the time of user data
            PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
            //Save Data
            Singleton<StorageManager>.Instance.SaveOrUpdateDocumentByKeyValueInLocal(string.Empty, "UserProfileProCricket", "uid", CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetJsonDoc().ToString(), false, false);

            // The server JSON is passed on directly, not re-read from local storage.
            CGameFSM.Instance.PostUserDataLoadedCallback(jsonDocList[0].GetJsonDoc().ToString(), true);
        }

        DebugUtils.Log("NCBLoadGameSpecificUserData.OnSucess Ended!!!", 3, DebugCategory.USER3);
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        // The 2601 branch starts default-data creation and returns without ResetStorageData. Other
        // codes show a popup with ex.Message and then reset.
        if (m_appErrorCode == 2601)
        {
            Singleton<UserManager>.Instance.IsNewUser = true;
            Singleton<StorageManager>.Instance.CreateDefaultData(LoadUpdateNetworkCall.CreateInventoryAndUserProfile);
            return;
        }
        else
        {
            CGameFSM.Instance.NetworkErrorPopup("Loading User Game Data Failed, Exception: " + ex.Message);
        }
        ResetStorageData();
    }
}
