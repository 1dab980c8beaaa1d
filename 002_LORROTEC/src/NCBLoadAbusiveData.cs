/*
 * Loads the blacklisted-word data. The first document's JSON goes to AbusiveData.LoadDataCallBack,
 * and a failure opens a network error popup with the error code and call token.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

class NCBLoadAbusiveData : IGNetworkCallBack
{
    public NCBLoadAbusiveData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);

        // Requires a non-empty document list.
        AbusiveData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        m_appErrorCode = ((App42Exception)ex).GetAppErrorCode();
        string mes = "";

        CGameFSM.Instance.NetworkErrorPopup("Black listed words failed to load, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " " + mes);
        ResetStorageData();
    }
}
