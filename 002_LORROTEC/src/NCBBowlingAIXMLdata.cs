/*
 * Receives the upload service reply for bowling AI XML data, logs the URL of the first listed file
 * and passes it to UploadManager, tagged LoadingBowlingAIdata. A failure opens a network error
 * popup, and both paths end in ResetStorageData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.upload;

class NCBBowlingAIXMLdata : IGNetworkCallBack
{
    public NCBBowlingAIXMLdata(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);

        // Non-Upload replies skip the hand-off. The file list must not be empty, because element 0
        // is read for both the log and the hand-off.
        if (response is Upload)
        {
            Upload upload = (Upload)response;
            IList<Upload.File> fileList = upload.GetFileList();

            Debug.Log("GotUrl: " + fileList[0].GetUrl());
            MBSingleton<UploadManager>.Instance.HandleSuccess(fileList[0].GetUrl(), NetworkCall.LoadingBowlingAIdata);
        }
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        m_appErrorCode = ((App42Exception)ex).GetAppErrorCode();
        string mes = "";

        CGameFSM.Instance.NetworkErrorPopup("Bowling AI data Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " " + mes);
        ResetStorageData();
    }
}
