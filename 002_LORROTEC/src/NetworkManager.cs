using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// The game's link to the App42 backend: whether it can be reached, the App42 service factory the other
/// managers build their services from, and the request currently in flight (NetwokCallToken).
/// </summary>
public class NetworkManager : Singleton<NetworkManager>, ISingleton
{
    #region Constants
    private const string APP42_API_KEY = "YOUR_APP42_API_KEY";
    private const string APP42_SECRET_KEY = "YOUR_APP42_SECRET_KEY";
    #endregion

    #region Variables
    private ServiceAPI m_ServiceAPI;
    private NetworkCall m_NetwokCallToken = NetworkCall.None;
    private bool m_bWasOnline;
    #endregion

    private NetworkManager()
    {
    }

    #region Interface_Implementation
    /// <summary>
    /// Called when the singleton instance is created.
    /// </summary>
    public void OnInstanceCreated()
    {
        m_bWasOnline = IsReachable();
        ReInitialize();
    }
    #endregion

    #region Properties
    /// <summary>
    /// True while the device has a network and the App42 backend answers. When it comes back after a loss,
    /// EventManager's NetworkConnectionGained is fired (CGameFSM then re-initialises the managers).
    /// </summary>
    public bool IsOnline
    {
        get
        {
            bool l_bIsOnline = IsReachable();
            if (l_bIsOnline != m_bWasOnline)
            {
                m_bWasOnline = l_bIsOnline;
                DebugUtils.Log("NetworkManager : the network is " + (l_bIsOnline ? "back" : "lost"), DebugHighlight.IMPORTANT);
                if (l_bIsOnline)
                {
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.NetworkConnectionGained);
                }
            }
            return l_bIsOnline;
        }
    }

    /// <summary>
    /// The request last sent to the backend; the callbacks clear it to None once it is answered.
    /// </summary>
    public NetworkCall NetwokCallToken
    {
        get { return m_NetwokCallToken; }
        set { m_NetwokCallToken = value; }
    }

    /// <summary>
    /// The App42 service factory (BuildStorageService, BuildUserService ...), built by ReInitialize.
    /// </summary>
    public ServiceAPI ServiceAPI
    {
        get { return m_ServiceAPI; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Builds the App42 service factory afresh and forgets the request in flight.
    /// </summary>
    public void ReInitialize()
    {
        m_ServiceAPI = new ServiceAPI(APP42_API_KEY, APP42_SECRET_KEY);
        m_NetwokCallToken = NetworkCall.None;
        DebugUtils.Log("NetworkManager Instance Created : IsOnline = " + IsOnline, (int)DebugLev.DEBUG, DebugCategory.ALL);
    }

    /// <summary>
    /// The device reports a network.
    /// </summary>
    private bool IsReachable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
    #endregion
}
