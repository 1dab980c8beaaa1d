/*
 * Loads this user's events progress. It extracts the "evnt" field of the first stored document and
 * passes it to CEventsManager. When the request token is LoadUserEventsData, it then advances
 * CGameFSM past the events load. Error 2601 advances the FSM the same way instead of showing an
 * error popup.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;


class NCBLoadEventsUserData : IGNetworkCallBack
{
    public NCBLoadEventsUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        DebugUtils.Log("NCBLoadEventsUserData.OnSucess Called!!!\n", 3, DebugCategory.USER3);

        // Re-parses the raw reply text instead of using jsonDocList, walking app42 → response →
        // storage → jsonDoc[0] → evnt. A reply without that path throws here.
        JSON root = new JSON(response.ToString());
        JSON jsonObj = new JSON(root["app42"]["response"]["storage"].ToString());
        JSON jsonDoc = new JSON(jsonObj["jsonDoc"][0].ToString());
        string tempJSON = jsonDoc["evnt"].ToString();

        MBSingleton<CEventsManager>.Instance.ObjectFromJsonUserProfile(tempJSON);

        // Other tokens load the data without advancing the FSM.
        if (m_Token == NetworkCall.LoadUserEventsData)
        {
            CGameFSM.Instance.PostLoadUpdatedEventsDataComplete();
        }
        else { }

        DebugUtils.Log("NCBLoadEventsUserData.OnSucess Ended!!!", 3, DebugCategory.USER3);
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        // Depends on m_appErrorCode as left by base.OnException. This branch returns before
        // ResetStorageData, and other codes show ex.Message and then reset.
        if (m_appErrorCode == 2601)
        {
            if (m_Token == NetworkCall.LoadUserEventsData)
            {
                CGameFSM.Instance.PostLoadUpdatedEventsDataComplete();
            }
            else { }

            DebugUtils.Log("Event data for existing user dint exist", 0, DebugCategory.ALL);
            return;
        }
        else
        {
            CGameFSM.Instance.NetworkErrorPopup("Loading User Events Data Failed, Exception: " + ex.Message);
        }

        ResetStorageData();
    }
}
