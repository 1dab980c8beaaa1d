/*
 * Ends a user-count update. Success logs the first returned document at TRACE; failure logs the
 * error code and exception message at WARNING. Both paths reset the storage data, and no popup is
 * shown, so a failure does not interrupt play.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Answer to updating the count of users on the server.
/// </summary>
class NCBUpdateUserCount : IGNetworkCallBack
{
    public NCBUpdateUserCount(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        DebugUtils.Log("NCBUpdateUserCount : user count updated : " + FirstJsonDoc(), (int)DebugLev.TRACE, DebugCategory.ALL);
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        DebugUtils.Log("NCBUpdateUserCount : updating the user count failed, Exception: " + m_appErrorCode + " " + ex.Message, (int)DebugLev.WARNING, DebugCategory.ALL);
        ResetStorageData();
    }
}
