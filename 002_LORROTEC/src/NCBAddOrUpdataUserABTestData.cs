using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Runs after the user's A/B test document was saved on the server (the local copy is written when the
/// request is sent).
/// </summary>
class NCBAddOrUpdataUserABTestData : IGNetworkCallBack
{
    public NCBAddOrUpdataUserABTestData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        DebugUtils.Log("NCBAddOrUpdataUserABTestData : A/B test data saved : " + FirstJsonDoc(), (int)DebugLev.TRACE, DebugCategory.ALL);
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        DebugUtils.Log("NCBAddOrUpdataUserABTestData : saving A/B test data failed, Exception: " + m_appErrorCode + " " + ex.Message, (int)DebugLev.WARNING, DebugCategory.ALL);
        ResetStorageData();
    }
}
