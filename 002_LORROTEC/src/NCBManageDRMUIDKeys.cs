using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// Answer to a licence-key lookup made while managing the keys (StartDRMUIDKeyGemeration,
/// ContinueMakingKeys): it reports whether the key's document exists and, if so, whether it is used. It
/// creates and changes no key.
/// </summary>
class NCBManageDRMUIDKeys : IGNetworkCallBack
{
    public NCBManageDRMUIDKeys(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        JSON l_json = new JSON(FirstJsonDoc());
        string l_val = l_json.ContainsKey("val") ? (string)l_json["val"] : string.Empty;
        DebugUtils.Log("NCBManageDRMUIDKeys : key document " + jsonDocList[0].GetDocId() + " exists : val = " + l_val + (l_val == "0" ? " (unused)" : " (used)"), (int)DebugLev.INFO, DebugCategory.ALL);
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        if (m_appErrorCode == 2601)
        {
            DebugUtils.Log("NCBManageDRMUIDKeys : no such key in the licence store", (int)DebugLev.INFO, DebugCategory.ALL);
        }
        else
        {
            DebugUtils.Log("NCBManageDRMUIDKeys : key lookup failed, Exception: " + m_appErrorCode + " " + ex.Message, (int)DebugLev.WARNING, DebugCategory.ALL);
        }
        ResetStorageData();
    }
}
