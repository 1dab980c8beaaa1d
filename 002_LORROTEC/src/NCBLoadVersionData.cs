using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Passes the version document (the latest version of every master) to VersionData as
/// { bool failed, int errorCode, string json }.
/// </summary>
class NCBLoadVersionData : IGNetworkCallBack
{
    public NCBLoadVersionData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        string l_json = FirstJsonDoc();
        ResetStorageData();
        VersionData.Instance.LoadVersionDataCallBack(new object[] { false, 0, l_json });
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        int l_appErrorCode = m_appErrorCode;
        ResetStorageData();
        VersionData.Instance.LoadVersionDataCallBack(new object[] { true, l_appErrorCode, string.Empty });
    }
}
