/*
 * Loads the latest objectives. The first document's JSON, when there is one, goes to the same
 * FetchDailyObjectiveFromServerCallBack that the master-data callback uses. A failure opens a
 * network error popup.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

class NCBLoadLatestObjectives : IGNetworkCallBack
{
    public NCBLoadLatestObjectives(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        // A null or empty list skips the fetch callback but still resets storage data.
        if (jsonDocList != null && jsonDocList.Count > 0)
        {
            CUserProfileRC.Instance.UserObjectivesData.FetchDailyObjectiveFromServerCallBack(jsonDocList[0].GetJsonDoc().ToString());
        }
        ResetStorageData();
    }
    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        m_appErrorCode = ((App42Exception)ex).GetAppErrorCode();
        string mes = "";

        // The popup text carries the error code and the current call token.
        CGameFSM.Instance.NetworkErrorPopup("Objective Data Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " " + mes);
        ResetStorageData();
    }
}
