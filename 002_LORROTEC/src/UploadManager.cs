using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.upload;

/// <summary>
/// Fetches the game's files: the masters kept as files uploaded to App42 (the master table, the AI data),
/// found through the App42 upload service and downloaded from their URL, and the stadium asset bundles
/// shipped in StreamingAssets.
/// </summary>
public class UploadManager : MBSingleton<UploadManager>, App42CallBack
{
    #region Constants
    /// <summary>Set once both stadium bundles are on the device (CGameFSM skips their download then).</summary>
    private const string KEY_STADIUMS_DOWNLOADED = "stadium0102";
    #endregion

    #region Variables
    private UploadService m_UploadService;
    private NetworkCall m_eFileRequest = NetworkCall.None;
    private int m_iStadiumDownloadsPending = 0;
    private bool m_bStadiumDownloadFailed = false;

    /// <summary>False while a stadium bundle is being fetched; true once every one asked for is done.</summary>
    public bool isStadiumDownloaded = false;
    #endregion

    #region Interface_Implementation
    /// <summary>
    /// Sent by MBSingleton when it creates the instance.
    /// </summary>
    private void OnInstanceCreated()
    {
        ReInitialize();
    }
    #endregion

    #region methodsFurther_Functionality
    /// <summary>
    /// Builds the App42 upload service again (only while online, as StorageManager does).
    /// </summary>
    public void ReInitialize()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        if (Singleton<NetworkManager>.Instance.ServiceAPI == null)
        {
            DebugUtils.Warning("UploadManager : the Service API object was null");
            return;
        }
        m_UploadService = Singleton<NetworkManager>.Instance.ServiceAPI.BuildUploadService();
        DebugUtils.Log("UploadManager Instance Created", (int)DebugLev.DEBUG, DebugCategory.ALL);
    }

    /// <summary>
    /// Fetches the master table file (uploaded under the name StorageManager.KEY_MASTER_TABLE_VERSION); its
    /// text goes to MasterTableData.LoadDataCallBack.
    /// </summary>
    public void LoadMasterTableData()
    {
        RequestFile(NetworkCall.LoadMasterTableData, StorageManager.KEY_MASTER_TABLE_VERSION);
    }

    /// <summary>
    /// Downloads the uploaded file at a_url and hands its text to the master that a_call loads.
    /// </summary>
    public void HandleSuccess(string a_url, NetworkCall a_call)
    {
        DebugUtils.Log("UploadManager.HandleSuccess : " + a_call + " : " + a_url, (int)DebugLev.TRACE, DebugCategory.ALL);
        StartCoroutine(DownloadFile(a_url, a_call));
    }

    /// <summary>
    /// Fetches an asset bundle (a stadium) from StreamingAssets; isStadiumDownloaded turns true once every
    /// bundle asked for is done.
    /// </summary>
    public void DownloadAssetBundleFromStreamingAsset(string a_bundleName, int a_version)
    {
        isStadiumDownloaded = false;
        m_iStadiumDownloadsPending++;
        StartCoroutine(DownloadStreamingAssetBundle(a_bundleName, a_version));
    }

    private void RequestFile(NetworkCall a_call, string a_fileName)
    {
        if (m_UploadService == null)
        {
            ReInitialize();
        }
        if (m_UploadService == null)
        {
            DebugUtils.Warning("UploadManager : no upload service for " + a_call);
            return;
        }
        m_eFileRequest = a_call;
        Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;
        m_UploadService.GetFileByName(a_fileName, this);
    }

    private IEnumerator DownloadFile(string a_url, NetworkCall a_call)
    {
        WWW l_www = new WWW(a_url);
        yield return l_www;

        if (Singleton<NetworkManager>.Instance.NetwokCallToken == a_call)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        }
        if (!string.IsNullOrEmpty(l_www.error))
        {
            CGameFSM.Instance.NetworkErrorPopup("Downloading " + a_call + " failed: " + l_www.error);
            yield break;
        }

        switch (a_call)
        {
            case NetworkCall.LoadMasterTableData:
                MasterTableData.Instance.LoadDataCallBack(l_www.text);
                break;
            case NetworkCall.LoadBattingAIdata:
                BattingAIXMLdata.Instance.LoadDataCallBack(l_www.text);
                break;
            default:
                DebugUtils.Warning("UploadManager : no master takes the file of " + a_call);
                break;
        }
    }

    private IEnumerator DownloadStreamingAssetBundle(string a_bundleName, int a_version)
    {
        WWW l_www = new WWW("file://" + Path.Combine(Application.streamingAssetsPath, a_bundleName));
        yield return l_www;

        if (string.IsNullOrEmpty(l_www.error))
        {
            DebugUtils.Log("UploadManager : asset bundle " + a_bundleName + " version " + a_version + " downloaded (" + l_www.bytes.Length + " bytes)", (int)DebugLev.TRACE, DebugCategory.ALL);
        }
        else
        {
            m_bStadiumDownloadFailed = true;
            DebugUtils.Error("UploadManager : asset bundle " + a_bundleName + " version " + a_version + " failed: " + l_www.error);
        }

        m_iStadiumDownloadsPending--;
        if (m_iStadiumDownloadsPending == 0)
        {
            if (!m_bStadiumDownloadFailed)
            {
                PlayerPrefs.SetInt(KEY_STADIUMS_DOWNLOADED, 1);
            }
            m_bStadiumDownloadFailed = false;
            isStadiumDownloaded = true;
        }
    }
    #endregion

    #region App42 Callbacks
    /// <summary>
    /// The upload service found the file: the first one's URL is downloaded.
    /// </summary>
    public void OnSuccess(object a_response)
    {
        Upload l_upload = a_response as Upload;
        if (l_upload == null || l_upload.GetFileList().Count == 0)
        {
            OnException(new Exception("No file in the answer to " + m_eFileRequest));
            return;
        }
        HandleSuccess(l_upload.GetFileList()[0].GetUrl(), m_eFileRequest);
    }

    public void OnException(Exception a_exception)
    {
        App42Exception l_app42Exception = a_exception as App42Exception;
        int l_appErrorCode = l_app42Exception != null ? l_app42Exception.GetAppErrorCode() : -1;
        if (Singleton<NetworkManager>.Instance.NetwokCallToken == m_eFileRequest)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        }
        CGameFSM.Instance.NetworkErrorPopup("Loading the file of " + m_eFileRequest + " failed, Exception: " + l_appErrorCode + " Network Token: " + m_eFileRequest);
    }
    #endregion
}
