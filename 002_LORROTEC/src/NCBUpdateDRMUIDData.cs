using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Answer to claiming a licence key ("val" set to "1" on its document): on success the key is registered
/// to this device; any failure is shown and the key is not registered.
/// </summary>
class NCBUpdateDRMUIDData : IGNetworkCallBack
{
    public NCBUpdateDRMUIDData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        ResetStorageData();
        DRM_UIDManager.Instance.OnKeyRegistered();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
        DRM_UIDManager.Instance.ShowPopUp("Exception!!!", "The key could not be registered. Exception: " + ex.Message);
    }
}
