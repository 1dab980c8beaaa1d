/*
 * Loads featured player data. The first document's JSON goes to
 * CSuperStarOfTheDayValue.LoadDataCallBack, and a failure opens a network error popup showing the
 * error code and call token.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

class NCBFeaturedPlayersData : IGNetworkCallBack
{
    public NCBFeaturedPlayersData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);

        // Reads document 0, so an empty list cannot be handled here.
        CSuperStarOfTheDayValue.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        m_appErrorCode = ((App42Exception)ex).GetAppErrorCode();
        string mes = "";

        CGameFSM.Instance.NetworkErrorPopup("Featured Player Data Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " " + mes);
        ResetStorageData();
    }
}
