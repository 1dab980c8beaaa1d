/*
 * Finishes a Facebook id link write. Both success and failure run the base handler and then
 * ResetStorageData, and nothing from the reply is read.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

class NCBAddOrUpdateFacebookIdLink : IGNetworkCallBack
{
    public NCBAddOrUpdateFacebookIdLink(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }
}
