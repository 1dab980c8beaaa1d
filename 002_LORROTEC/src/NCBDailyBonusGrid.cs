/*
 * Loads the daily bonus grid. The first document's JSON goes to DailyBonusGrid.LoadDataCallBack,
 * and a failure opens a network error popup with the error code and call token.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

class NCBDailyBonusGrid : IGNetworkCallBack
{
    public NCBDailyBonusGrid(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);

        // Assumes the reply holds at least one document.
        DailyBonusGrid.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        m_appErrorCode = ((App42Exception)ex).GetAppErrorCode();
        string mes = "";

        CGameFSM.Instance.NetworkErrorPopup("Daily Bonus Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " " + mes);
        ResetStorageData();
    }
}
