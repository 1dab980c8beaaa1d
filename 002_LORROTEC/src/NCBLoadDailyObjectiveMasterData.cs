/*
 * Loads daily objective master data. After base.OnSuccess, the first document's JSON goes to
 * FetchDailyObjectiveFromServerCallBack on CUserProfileRC's objectives data. A failure only runs
 * the base handler and resets storage data, with no popup.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

class NCBLoadDailyObjectiveMasterData : IGNetworkCallBack
{
    public NCBLoadDailyObjectiveMasterData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
    DebugUtils.Log("NCBLoadDailyObjectiveMasterData::OnSuccess!!", 5, DebugCategory.ALL);

        // No empty-list check here, unlike the latest-objectives callback.
        CUserProfileRC.Instance.UserObjectivesData.FetchDailyObjectiveFromServerCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }
	
    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }


}
