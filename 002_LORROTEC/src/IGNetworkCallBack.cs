using System;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// Base of every NCB* callback: the App42 answer to one request (m_Token). OnSuccess keeps the documents of
/// a Storage answer in jsonDocList; OnException keeps the App42 error code in m_appErrorCode. A subclass
/// reads them and calls back the game, then calls ResetStorageData.
/// </summary>
public class IGNetworkCallBack : App42CallBack
{
    #region Variables
    protected NetworkCall m_Token = NetworkCall.None;
    protected IList<Storage.JSONDocument> jsonDocList;
    protected int m_appErrorCode;
    #endregion

    #region App42CallBack
    /// <summary>
    /// Keeps the documents of a Storage answer. Any other answer (an Upload, for example) leaves the list
    /// empty.
    /// </summary>
    public virtual void OnSuccess(object a_response)
    {
        m_appErrorCode = 0;
        Storage l_storage = a_response as Storage;
        jsonDocList = l_storage != null ? l_storage.GetJsonDocList() : null;
        DebugUtils.Log("IGNetworkCallBack.OnSuccess : m_Token = " + m_Token + " : documents = " + (jsonDocList != null ? jsonDocList.Count : 0), (int)DebugLev.DEBUG, DebugCategory.ALL);
    }

    /// <summary>
    /// Keeps the App42 error code (0: no network, 2601: no such document ...). An exception that is not an
    /// App42Exception gets -1.
    /// </summary>
    public virtual void OnException(Exception a_exception)
    {
        jsonDocList = null;
        App42Exception l_app42Exception = a_exception as App42Exception;
        m_appErrorCode = l_app42Exception != null ? l_app42Exception.GetAppErrorCode() : -1;
        DebugUtils.Log("IGNetworkCallBack.OnException : m_Token = " + m_Token + " : appErrorCode = " + m_appErrorCode + " : " + a_exception.Message, (int)DebugLev.WARNING, DebugCategory.ALL);
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Ends the request: forgets the answer, and clears the network token if it is still this request's (a
    /// request sent from inside the callback has set its own token, which is kept).
    /// </summary>
    protected void ResetStorageData()
    {
        jsonDocList = null;
        m_appErrorCode = 0;
        if (Singleton<NetworkManager>.Instance.NetwokCallToken == m_Token)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        }
    }

    /// <summary>
    /// The body of the first document of the answer, or an empty string when there is none.
    /// </summary>
    protected string FirstJsonDoc()
    {
        if (jsonDocList == null || jsonDocList.Count == 0)
        {
            return string.Empty;
        }
        return jsonDocList[0].GetJsonDoc().ToString();
    }
    #endregion
}
