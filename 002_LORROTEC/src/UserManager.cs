using System;
using System.Collections;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

/// <summary>
/// The player's App42 account: logging in, creating an account and resetting the password. A login keeps
/// the credentials in PlayerPrefs (loginId, loginPassword, loginEmail), from which the game logs in again
/// at the next start, and fires EventManager's LoginCompleted with { bool failed, int errorCode }.
/// </summary>
public class UserManager : Singleton<UserManager>, ISingleton
{
    #region Constants
    private const string KEY_LOGIN_ID = "loginId";
    private const string KEY_LOGIN_PASSWORD = "loginPassword";
    private const string KEY_LOGIN_EMAIL = "loginEmail";
    private const string KEY_ISSUE_ON_LAST_LOGIN = "issueOnLastLogin";

    /// <summary>The game's code for "Network Not available" (CGameFSM.OnRegisterFailed); App42 reports 0.</summary>
    private const int ERROR_CODE_NETWORK_NOT_AVAILABLE = 6001;
    /// <summary>The game's code for "Abusive words not allowed in username" (CGameFSM.OnRegisterFailed).</summary>
    private const int ERROR_CODE_ABUSIVE_WORDS = 6003;
    #endregion

    #region Variables
    private UserService m_UserService;
    private bool m_bIsLoggedin = false;
    private bool m_bIsNewUser = false;
    private string m_UserName = string.Empty;
    #endregion

    private UserManager()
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
    /// True once a login (or an account creation) succeeded in this session.
    /// </summary>
    public bool IsLoggedin
    {
        get { return m_bIsLoggedin; }
    }

    /// <summary>
    /// True for an account created in this session, or one the server holds no game data for: its default
    /// documents are created instead of loaded.
    /// </summary>
    public bool IsNewUser
    {
        get { return m_bIsNewUser; }
        set { m_bIsNewUser = value; }
    }

    /// <summary>
    /// The App42 user name of the logged-in player (the uid of every user document); empty when logged out.
    /// </summary>
    public string UserName
    {
        get { return m_UserName; }
    }
    #endregion

    #region methodsFurther_Functionality
    /// <summary>
    /// Builds the App42 user service again from NetworkManager's service factory.
    /// </summary>
    public void ReInitialize()
    {
        if (Singleton<NetworkManager>.Instance.ServiceAPI == null)
        {
            DebugUtils.Warning("UserManager : the Service API object was null");
            return;
        }
        m_UserService = Singleton<NetworkManager>.Instance.ServiceAPI.BuildUserService();
        DebugUtils.Log("UserManager Instance Created", (int)DebugLev.DEBUG, DebugCategory.ALL);
    }

    /// <summary>
    /// Logs in with a user name (or e-mail) and password; LoginCompleted follows.
    /// </summary>
    public void LoginUsingShepHertz(string a_LoginId, string a_Password)
    {
        DebugUtils.Log("UserManager.LoginUsingShepHertz : " + a_LoginId, (int)DebugLev.TRACE, DebugCategory.ALL);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoginUser;
        GetUserService().Authenticate(a_LoginId, a_Password, new UserCallBack(NetworkCall.LoginUser, a_Password));
    }

    /// <summary>
    /// Creates the account (the team name is its user name). CGameFSM.RegisterUserCallBack gets the result;
    /// on success the new player is logged in and LoginCompleted follows.
    /// </summary>
    public void CreateShepHertzUser(string a_TeamName, string a_Password, string a_Email)
    {
        DebugUtils.Log("UserManager.CreateShepHertzUser : " + a_TeamName + " : " + a_Email, (int)DebugLev.TRACE, DebugCategory.ALL);
        if (AbusiveData.Instance.HoldsAbusiveWord(a_TeamName))
        {
            CGameFSM.Instance.StartCoroutine(RefuseAbusiveName());
            return;
        }
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.RegisterUser;
        GetUserService().CreateUser(a_TeamName, a_Password, a_Email, new UserCallBack(NetworkCall.RegisterUser, a_Password));
    }

    /// <summary>
    /// Asks the server to mail a new password; ResetPasswordResponse follows with { bool failed, int errorCode }.
    /// </summary>
    public void ResetUserPassword(string a_Email)
    {
        DebugUtils.Log("UserManager.ResetUserPassword : " + a_Email, (int)DebugLev.TRACE, DebugCategory.ALL);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.RequestResetPassword;
        GetUserService().ResetUserPassword(a_Email, new UserCallBack(NetworkCall.RequestResetPassword, string.Empty));
    }

    /// <summary>
    /// A team name with an abusive word never reaches the server: the refusal comes a frame later, as the
    /// server's answer would, after the registering popup is up.
    /// </summary>
    private IEnumerator RefuseAbusiveName()
    {
        yield return null;
        OnUserCallFailed(NetworkCall.RegisterUser, ERROR_CODE_ABUSIVE_WORDS, "abusive words in the team name");
    }

    private UserService GetUserService()
    {
        if (m_UserService == null)
        {
            ReInitialize();
        }
        return m_UserService;
    }

    /// <summary>
    /// The player is logged in as a_user: kept for this session and in PlayerPrefs for the next start.
    /// </summary>
    private void SetLoggedIn(User a_user, string a_Password, bool a_bIsNewUser)
    {
        m_bIsLoggedin = true;
        m_bIsNewUser = a_bIsNewUser;
        m_UserName = a_user.GetUserName();

        PlayerPrefs.SetString(KEY_LOGIN_ID, m_UserName);
        PlayerPrefs.SetString(KEY_LOGIN_PASSWORD, a_Password);
        PlayerPrefs.SetString(KEY_LOGIN_EMAIL, a_user.GetEmail());
        PlayerPrefs.DeleteKey(KEY_ISSUE_ON_LAST_LOGIN);
        DebugUtils.Log("UserManager : logged in as " + m_UserName + " : IsNewUser = " + m_bIsNewUser, DebugHighlight.IMPORTANT);
    }

    private void ClearToken(NetworkCall a_call)
    {
        if (Singleton<NetworkManager>.Instance.NetwokCallToken == a_call)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        }
    }
    #endregion

    #region == Response Handlers ==
    private void OnUserCallSucceeded(NetworkCall a_call, User a_user, string a_Password)
    {
        ClearToken(a_call);
        switch (a_call)
        {
            case NetworkCall.LoginUser:
                SetLoggedIn(a_user, a_Password, false);
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.LoginCompleted, new object[] { false, 0 });
                break;
            case NetworkCall.RegisterUser:
                CGameFSM.Instance.RegisterUserCallBack(false, 0);
                SetLoggedIn(a_user, a_Password, true);
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.LoginCompleted, new object[] { false, 0 });
                break;
            case NetworkCall.RequestResetPassword:
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ResetPasswordResponse, new object[] { false, 0 });
                break;
        }
    }

    private void OnUserCallFailed(NetworkCall a_call, int a_appErrorCode, string a_message)
    {
        ClearToken(a_call);
        DebugUtils.Log("UserManager : " + a_call + " failed : appErrorCode = " + a_appErrorCode + " : " + a_message, (int)DebugLev.WARNING, DebugCategory.ALL);
        switch (a_call)
        {
            case NetworkCall.LoginUser:
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.LoginCompleted, new object[] { true, a_appErrorCode });
                break;
            case NetworkCall.RegisterUser:
                CGameFSM.Instance.RegisterUserCallBack(true, a_appErrorCode == 0 ? ERROR_CODE_NETWORK_NOT_AVAILABLE : a_appErrorCode);
                break;
            case NetworkCall.RequestResetPassword:
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ResetPasswordResponse, new object[] { true, a_appErrorCode });
                break;
        }
    }

    /// <summary>
    /// The App42 answer to one user request, handed back to the UserManager.
    /// </summary>
    private class UserCallBack : App42CallBack
    {
        private readonly NetworkCall m_Call;
        private readonly string m_Password;

        public UserCallBack(NetworkCall a_call, string a_Password)
        {
            m_Call = a_call;
            m_Password = a_Password;
        }

        public void OnSuccess(object a_response)
        {
            User l_user = a_response as User;
            if (l_user == null)
            {
                Singleton<UserManager>.Instance.OnUserCallFailed(m_Call, -1, "unexpected answer " + a_response);
                return;
            }
            Singleton<UserManager>.Instance.OnUserCallSucceeded(m_Call, l_user, m_Password);
        }

        public void OnException(Exception a_exception)
        {
            App42Exception l_app42Exception = a_exception as App42Exception;
            Singleton<UserManager>.Instance.OnUserCallFailed(m_Call, l_app42Exception != null ? l_app42Exception.GetAppErrorCode() : -1, a_exception.Message);
        }
    }
    #endregion
}
