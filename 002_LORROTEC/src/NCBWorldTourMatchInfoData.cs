using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Passes the first document's body, the overs and difficulty of each world tour match, to
/// WorldTourMatchInfoData.
/// </summary>
class NCBWorldTourMatchInfoData : IGNetworkCallBack
{
    public NCBWorldTourMatchInfoData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        string l_json = FirstJsonDoc();
        ResetStorageData();
        WorldTourMatchInfoData.Instance.LoadDataCallBack(l_json);
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("World tour match info failed to load, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
