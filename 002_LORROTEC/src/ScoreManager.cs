using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// The logged-in player's score: the one kept on the device (UserLocalScore, in PlayerPrefs per user) and
/// the one last saved to the server (Score). SaveScore sends the device's score to the player's score
/// document on App42; LoadScores reads every team's score from there (the leaderboard).
/// </summary>
public class ScoreManager : Singleton<ScoreManager>, ISingleton
{
    #region Constants
    private const string m_scoreCollection = "UserScoreProCricket";
    private const string m_scoreKey = "score";
    private const string KEY_USER_LOCAL_SCORE = "UserLocalScore_";
    #endregion

    #region Variables
    private StorageService m_StorageService;
    private int m_iScore = 0;
    #endregion

    private ScoreManager()
    {
    }

    #region Interface_Implementation
    /// <summary>
    /// Called when the singleton instance is created.
    /// </summary>
    public void OnInstanceCreated()
    {
        ReInitialize();
    }
    #endregion

    #region Properties
    /// <summary>
    /// The score the server holds for the player, as last saved by SaveScore.
    /// </summary>
    public int Score
    {
        get { return m_iScore; }
    }

    /// <summary>
    /// The player's score kept on the device (per user).
    /// </summary>
    public int UserLocalScore
    {
        get { return PlayerPrefs.GetInt(KEY_USER_LOCAL_SCORE + Singleton<UserManager>.Instance.UserName, 0); }
        set { PlayerPrefs.SetInt(KEY_USER_LOCAL_SCORE + Singleton<UserManager>.Instance.UserName, value); }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Builds the App42 storage service again (only while online, as StorageManager does).
    /// </summary>
    public void ReInitialize()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        if (Singleton<NetworkManager>.Instance.ServiceAPI == null)
        {
            DebugUtils.Warning("ScoreManager : the Service API object was null");
            return;
        }
        m_StorageService = Singleton<NetworkManager>.Instance.ServiceAPI.BuildStorageService();
        DebugUtils.Log("ScoreManager Instance Created", (int)DebugLev.DEBUG, DebugCategory.ALL);
    }

    /// <summary>
    /// Saves the device's score as the logged-in player's score on the server; Score follows once it is
    /// saved.
    /// </summary>
    public void SaveScore()
    {
        if (!Singleton<UserManager>.Instance.IsLoggedin || !Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        if (m_StorageService == null)
        {
            ReInitialize();
        }
        string l_userName = Singleton<UserManager>.Instance.UserName;
        int l_iScore = UserLocalScore;
        Dictionary<string, string> l_dictionary = new Dictionary<string, string>();
        l_dictionary.Add(StorageManager.m_userIdKey, l_userName);
        l_dictionary.Add(m_scoreKey, l_iScore.ToString());
        DebugUtils.Log("ScoreManager.SaveScore : " + l_userName + " = " + l_iScore, (int)DebugLev.TRACE, DebugCategory.ALL);
        m_StorageService.SaveOrUpdateDocumentByKeyValue(Singleton<StorageManager>.Instance.DbName, m_scoreCollection, StorageManager.m_userIdKey, l_userName, CUtilities.DictionaryToJson(l_dictionary), new SaveScoreCallBack(l_iScore));
    }

    /// <summary>
    /// Asks the server for every team's saved score; a_CallBack gets them (team name, score), highest first.
    /// </summary>
    public void LoadScores(Action<List<KeyValuePair<string, int>>> a_CallBack)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        if (m_StorageService == null)
        {
            ReInitialize();
        }
        m_StorageService.FindAllDocuments(Singleton<StorageManager>.Instance.DbName, m_scoreCollection, new LoadScoresCallBack(a_CallBack));
    }
    #endregion

    #region == Response Handlers ==
    /// <summary>
    /// The answer to one SaveScore.
    /// </summary>
    private class SaveScoreCallBack : App42CallBack
    {
        private readonly int m_iSavedScore;

        public SaveScoreCallBack(int a_iScore)
        {
            m_iSavedScore = a_iScore;
        }

        public void OnSuccess(object a_response)
        {
            Singleton<ScoreManager>.Instance.m_iScore = m_iSavedScore;
            DebugUtils.Log("ScoreManager : score " + m_iSavedScore + " saved", (int)DebugLev.TRACE, DebugCategory.ALL);
        }

        public void OnException(Exception a_exception)
        {
            App42Exception l_app42Exception = a_exception as App42Exception;
            DebugUtils.Log("ScoreManager : saving the score failed : appErrorCode = " + (l_app42Exception != null ? l_app42Exception.GetAppErrorCode() : -1) + " : " + a_exception.Message, (int)DebugLev.WARNING, DebugCategory.ALL);
        }
    }

    /// <summary>
    /// The answer to one LoadScores.
    /// </summary>
    private class LoadScoresCallBack : App42CallBack
    {
        private readonly Action<List<KeyValuePair<string, int>>> m_CallBack;

        public LoadScoresCallBack(Action<List<KeyValuePair<string, int>>> a_CallBack)
        {
            m_CallBack = a_CallBack;
        }

        public void OnSuccess(object a_response)
        {
            List<KeyValuePair<string, int>> l_scores = ((Storage)a_response).GetJsonDocList().Select(aDoc => new JSON(aDoc.GetJsonDoc()))
                .Select(aDoc => new KeyValuePair<string, int>((string)aDoc[StorageManager.m_userIdKey], (int)aDoc[m_scoreKey]))
                .OrderByDescending(aScore => aScore.Value).ToList();
            DebugUtils.Log("ScoreManager : " + l_scores.Count + " scores loaded", (int)DebugLev.TRACE, DebugCategory.ALL);
            m_CallBack(l_scores);
        }

        public void OnException(Exception a_exception)
        {
            DebugUtils.Log("ScoreManager : loading the scores failed : " + a_exception.Message, (int)DebugLev.WARNING, DebugCategory.ALL);
        }
    }
    #endregion
}
