using System.Collections.Generic;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

/// <summary>
/// First step of saving a tournament score (StorageManager.AddEventScoreData): the user's entry for the
/// tournament was looked up by its unq key. Fields of an existing entry that the new data does not carry are
/// kept; then the entry is saved (StorageManager.AddEventScoreDataAfterSearch).
/// </summary>
class NCBUpdateUserTourData : IGNetworkCallBack
{
    private readonly Dictionary<string, object> m_TourData;

    public NCBUpdateUserTourData(NetworkCall a_call, Dictionary<string, object> a_TourData)
    {
        m_Token = a_call;
        m_TourData = a_TourData;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        JSON l_existing = new JSON(FirstJsonDoc());
        for (int i = 0; i < l_existing.CountofObjectArray; i++)
        {
            KeyValuePair<string, JSON> l_field = l_existing.GetJsonObjectAtIndex(i);
            if (!m_TourData.ContainsKey(l_field.Key))
            {
                m_TourData.Add(l_field.Key, (string)l_field.Value);
            }
        }
        ResetStorageData();
        Singleton<StorageManager>.Instance.AddEventScoreDataAfterSearch(m_TourData);
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        // 2601: no entry for this tournament yet, so it is created.
        if (m_appErrorCode == 2601)
        {
            ResetStorageData();
            Singleton<StorageManager>.Instance.AddEventScoreDataAfterSearch(m_TourData);
            return;
        }
        DebugUtils.Log("NCBUpdateUserTourData : looking up the tournament entry failed, Exception: " + m_appErrorCode + " " + ex.Message, (int)DebugLev.WARNING, DebugCategory.ALL);
        ResetStorageData();
    }
}
