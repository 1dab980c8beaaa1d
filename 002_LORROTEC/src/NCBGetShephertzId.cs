/*
 * Both callbacks only end with ResetStorageData. Success skips base.OnSuccess, failure runs
 * base.OnException first, and no id is read from the reply.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

class NCBGetShephertzId : IGNetworkCallBack
{

    public NCBGetShephertzId(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        ResetStorageData();
    }
}
