/*
 * Routes score query results to EventManager. For a Storage reply, the document list is sent with
 * the event that matches the request's m_Token. For a failure with app error code 2608, the user
 * and other-user score events are fired with a null payload instead. Listeners of those four
 * events can therefore receive either a list or null, and neither path calls ResetStorageData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

class NCBGetStorageScores : IGNetworkCallBack
{
    public NCBGetStorageScores(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        // base.OnSuccess is not called, and the document list is taken straight from the Storage
        // reply. Any other reply type does nothing, and the call token stays set.
        if (response is Storage)
        {
            IList<Storage.JSONDocument> jsonDocList = ((Storage)response).GetJsonDocList();

            // The token is cleared before dispatch, so listeners see NetwokCallToken as None.
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
            // A token not listed below fires no event, but its call token has already been
            // cleared.
            switch (m_Token)
            {
                case NetworkCall.GetHighestScoreMatches:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetTopScoreMatches, jsonDocList);
                    break;
                case NetworkCall.GetHighestScoreTournaments:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetTopScoreTournaments, jsonDocList);
                    break;
                case NetworkCall.GetUserScoreMatches:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetUserScoreMatches, jsonDocList);
                    break;
                case NetworkCall.GetUserScoreTournaments:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetUserScoreTournaments, jsonDocList);
                    break;
                case NetworkCall.GetOtherUserScoreTournaments:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetOtherUserScoreTournaments, jsonDocList);
                    break;
                case NetworkCall.GetOtherUserScoreMatches:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetOtherUserScoreMatches, jsonDocList);
                    break;
            }
        }
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        // The cast assumes an App42Exception.
        int exceptionCode = ((App42Exception)ex).GetAppErrorCode();

        // Only code 2608 fires events, and every other code does nothing beyond base.OnException.
        if (exceptionCode == 2608)
        {
            // The two highest-score tokens have no case here, so a 2608 failure for them fires
            // nothing. NetwokCallToken is not reset on this path.
            switch (m_Token)
            {
                case NetworkCall.GetUserScoreMatches:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetUserScoreMatches, null);
                    break;
                case NetworkCall.GetUserScoreTournaments:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetUserScoreTournaments, null);
                    break;
                case NetworkCall.GetOtherUserScoreTournaments:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetOtherUserScoreTournaments, null);
                    break;
                case NetworkCall.GetOtherUserScoreMatches:
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.GetOtherUserScoreMatches, null);
                    break;
            }
        }
    }
}
