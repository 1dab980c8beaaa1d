/*
 * Checks a DRM key document. The first document's id is stored in StorageManager, and its "val"
 * field, parsed as an integer, decides the outcome. Zero authenticates the key, and any other
 * value shows an already-registered popup. A failure shows a DRM popup chosen by m_appErrorCode.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;


class NCBLoadDRMUIDData : IGNetworkCallBack
{
    public NCBLoadDRMUIDData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);

        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;

        Singleton<StorageManager>.Instance.DRMDocId = jsonDocList[0].GetDocId().ToString();

        JSON jSON = new JSON(jsonDocList[0].GetJsonDoc().ToString());


        // "val" must hold a numeric string, otherwise the cast or int.Parse throws. For example,
        // "0" leads to OnKeyAuthanticated and "1" leads to the error popup.
        int isConsumed = int.Parse((string)jSON["val"]);
        DebugUtils.Log("Value = " + isConsumed);
        if (isConsumed == 0)
        {
            DRM_UIDManager.Instance.OnKeyAuthanticated();
        }
        else
        {
            DebugUtils.Log("Sorry! The Key seems to be consumed, Please Contact our Support team", 0, DebugCategory.ALL);
            DRM_UIDManager.Instance.ShowPopUp("ERROR", "This key is already registered. Please contact customer support if you are facing difficulties [help@game-support.example]");
        }

        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        // m_appErrorCode is used as it stands after base.OnException, because this class does not
        // set it. On 2601 the invalid-key popup is shown and the method returns before
        // ResetStorageData. Any other code shows ex.Message and then resets.
        if (m_appErrorCode == 2601)
        {
            DRM_UIDManager.Instance.ShowPopUp("Exception!!!", "The Said Key Is Invalid, Please Contact Our support team.");
            return;
        }
        else
        {
            DRM_UIDManager.Instance.ShowPopUp("Exception!!!", "Exception: " + ex.Message);
        }

        ResetStorageData();
    }
}
