/*
 * Ends a daily-objective save. Success logs at TRACE; failure logs the error code and exception
 * message at WARNING. Both paths reset the storage data, and unlike most callbacks here a failure
 * shows no popup.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Answer to saving the user's daily objectives on the server.
/// </summary>
class NCBUpdateDailyObjective : IGNetworkCallBack
{
    public NCBUpdateDailyObjective(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        DebugUtils.Log("NCBUpdateDailyObjective : daily objectives saved", (int)DebugLev.TRACE, DebugCategory.ALL);
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        DebugUtils.Log("NCBUpdateDailyObjective : saving daily objectives failed, Exception: " + m_appErrorCode + " " + ex.Message, (int)DebugLev.WARNING, DebugCategory.ALL);
        ResetStorageData();
    }
}
