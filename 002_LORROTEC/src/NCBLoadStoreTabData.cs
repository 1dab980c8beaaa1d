/*
 * Loads store tab data. The first document's JSON goes to StoreTabData.LoadDataCallBack, and a
 * failure opens a network error popup with the error code and call token. A debug line is logged
 * when the callback object is built and again on success.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

class NCBLoadStoreTabData : IGNetworkCallBack
{

    public NCBLoadStoreTabData(NetworkCall a_call)
    {
        DebugUtils.Log("NCBLoadStoreData Called ........... !!!", 0, DebugCategory.ALL);
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBLoadStoreData Called :: OnSuccess Called........... !!!", 0, DebugCategory.ALL);
        base.OnSuccess(response);

        // Requires at least one document in the reply.
        StoreTabData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        m_appErrorCode = ((App42Exception)ex).GetAppErrorCode();
        string mes = "";

        CGameFSM.Instance.NetworkErrorPopup("Store Data Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " " + mes);
        ResetStorageData();
    }
}
