/*
 * Loads the user's A/B test assignment. A Storage reply clears the pending call token and passes
 * the first document to ABTestData. App error 2601 asks ABTestManager for the active tests listed
 * in VersionData. Neither path calls the base handlers or ResetStorageData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

class NCBLoadUserABTestData : IGNetworkCallBack
{
    public NCBLoadUserABTestData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        if (response is Storage)
        {
            DebugUtils.Log("Has been assigned Variant => response: " + response, 9, DebugCategory.ALL);
            
            // A local list is read straight from the reply, because base.OnSuccess is not called,
            // and it must hold at least one document.
            IList<Storage.JSONDocument> jsonDocList = ((Storage)response).GetJsonDocList();
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
            ABTestData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        }
    }

    public override void OnException(System.Exception ex)
    {
        // base.OnException is not run, so any code other than 2601 is dropped without logging or a
        // popup.
        int exceptionCode = ((App42Exception)ex).GetAppErrorCode();

        if (exceptionCode == 2601)
        {
            DebugUtils.Log("Has not been assigned Variant => Assigning Variant ", 9, DebugCategory.ALL);
            Singleton<ABTestManager>.Instance.GetABTestData(VersionData.Instance.ActiveABTests);
        }
        else { }
    }
}
