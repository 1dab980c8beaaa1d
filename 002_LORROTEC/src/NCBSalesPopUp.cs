/*
 * Passes the sale master's server answer to SalePopup. The first document's text is taken into a
 * local, then the storage data is reset, and only then is the text given to
 * SalePopup.LoadDataCallBack. A failure shows the network error popup, and nothing is loaded.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Passes the first document's body, the sale offers and modes, to SalePopup.
/// </summary>
class NCBSalesPopUp : IGNetworkCallBack
{
    public NCBSalesPopUp(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        string l_json = FirstJsonDoc();
        ResetStorageData();
        SalePopup.Instance.LoadDataCallBack(l_json);
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Sale data failed to load, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
