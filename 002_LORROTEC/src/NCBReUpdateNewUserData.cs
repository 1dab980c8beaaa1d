/*
 * Handles the answer to re-saving a new user's economy-based data. On success it resets the
 * storage data and then tells CGameFSM that the economy values are in the profile. On failure it
 * shows the network error popup and resets.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Runs after a new user's inventory and profile, re-initialised from the economy values, were saved.
/// </summary>
class NCBReUpdateNewUserData : IGNetworkCallBack
{
    public NCBReUpdateNewUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("####### Recived call back from server: ReInit User Data from Economy File.", (int)DebugLev.DEBUG, DebugCategory.ALL);
        base.OnSuccess(response);
        ResetStorageData();
        // Only the success path moves the game on; a failure stops at the popup.
        CGameFSM.Instance.PostEconnomyValuesSavedToProfile();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Saving New User Data Failed, Exception: " + m_appErrorCode + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken);
        ResetStorageData();
    }
}
