/*
 * Handles the answer to the FTUE player-data load. On success it logs the first returned document
 * at TRACE and resets the storage data. On failure it shows the network error popup with the error
 * code and current call token, then resets too.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Answer to loading the FTUE player data.
/// </summary>
class NCBPlayerDataFTUE : IGNetworkCallBack
{
    public NCBPlayerDataFTUE(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        DebugUtils.Log("NCBPlayerDataFTUE : FTUE player data received : " + FirstJsonDoc(), (int)DebugLev.TRACE, DebugCategory.ALL);
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("FTUE player data failed to load, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
