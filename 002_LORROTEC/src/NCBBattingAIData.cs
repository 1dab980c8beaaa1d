/*
 * Receives the upload service reply for batting AI data and passes the URL of the first listed
 * file to UploadManager, tagged LoadBattingAIdata. A failure opens a network error popup, and both
 * paths end in ResetStorageData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.upload;

class NCBBattingAIData : IGNetworkCallBack
{
    public NCBBattingAIData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);

        // A reply that is not an Upload skips the hand-off but still resets storage data. An
        // Upload reply must list at least one file, because index 0 is read.
        if (response is Upload)
        {
            Upload upload = (Upload)response;
            IList<Upload.File> fileList = upload.GetFileList();

            MBSingleton<UploadManager>.Instance.HandleSuccess(fileList[0].GetUrl(), NetworkCall.LoadBattingAIdata);
        }
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        // The code is stored in the inherited m_appErrorCode so that the popup text can include it
        // with the current call token.
        m_appErrorCode = ((App42Exception)ex).GetAppErrorCode();
        string mes = "";

        CGameFSM.Instance.NetworkErrorPopup("Batting AI data Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " " + mes);
        ResetStorageData();
    }
}
