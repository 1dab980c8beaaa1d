using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the events of the events master and the user's progress in them: the event match being
/// played (stage, match, teams) and the matches played per event. The progress is kept in the user's
/// events document as {"events":[{"id":1,"stage":0,"matchId":0,"played":0}]}.
/// </summary>
public class CEventsManager : MBSingleton<CEventsManager>
{
	#region Members
	List<CEventBase> m_lstEvents = new List<CEventBase>();

	// Matches played by the user in each event, by event id.
	Dictionary<int, int> m_dictMatchesPlayed = new Dictionary<int, int>();
	// The last stage and match reached in each event, by event id.
	Dictionary<int, int> m_dictStage = new Dictionary<int, int>();
	Dictionary<int, int> m_dictMatchId = new Dictionary<int, int>();

	// The event match announced by MatchStarted, until TriggerMatch starts it.
	bool m_bEventMatchPending = false;
	int m_iPendingStage = 0;
	int m_iPendingMatchId = 0;
	#endregion

	#region Events
	public void ClearEvents()
	{
		m_lstEvents.Clear();
	}

	public void AddEvent(CEventBase a_event)
	{
		m_lstEvents.Add(a_event);
	}

	DateTime Now
	{
		get { return MBSingleton<CGameTimer>.Instance.serverDate; }
	}

	/// <summary>
	/// The id of the earliest event that has not ended yet (running or coming), or -1 when there is
	/// none.
	/// </summary>
	public int GetFirstEventID()
	{
		DateTime aNow = Now;
		CEventBase aFirst = m_lstEvents
			.Where(aEvent => aEvent.StartTime.HasValue && aEvent.EndTime.HasValue && aEvent.EndTime.Value > aNow)
			.OrderBy(aEvent => aEvent.StartTime.Value)
			.FirstOrDefault();
		return aFirst != null ? aFirst.ID : -1;
	}

	/// <summary>
	/// True when an event is running or coming.
	/// </summary>
	public bool IsEventAvailable()
	{
		return GetFirstEventID() != -1;
	}

	/// <summary>
	/// Start (UTC) of event a_iEventID, or null when the event is unknown or has no start.
	/// </summary>
	public DateTime? GetStartTime(int a_iEventID)
	{
		CEventBase aEvent = m_lstEvents.FirstOrDefault(aItem => aItem.ID == a_iEventID);
		return aEvent != null ? aEvent.StartTime : null;
	}

	/// <summary>
	/// End (UTC) of event a_iEventID; DateTime.MinValue (long past) when the event is unknown or has no
	/// end.
	/// </summary>
	public DateTime GetEndTime(int a_iEventID)
	{
		CEventBase aEvent = m_lstEvents.FirstOrDefault(aItem => aItem.ID == a_iEventID);
		return (aEvent != null && aEvent.EndTime.HasValue) ? aEvent.EndTime.Value : DateTime.MinValue;
	}
	#endregion

	#region Matches
	/// <summary>
	/// Announces the event match about to be loaded (a_bIsEventMatch), at stage a_iStage, match
	/// a_iMatchId; TriggerMatch starts it once the match scene is ready.
	/// </summary>
	public void MatchStarted(bool a_bIsEventMatch, int a_iStage, int a_iMatchId)
	{
		m_bEventMatchPending = a_bIsEventMatch;
		m_iPendingStage = a_iStage;
		m_iPendingMatchId = a_iMatchId;
		DebugUtils.Log("CEventsManager.MatchStarted: " + a_bIsEventMatch + " stage " + a_iStage + " match " + a_iMatchId, 12, DebugCategory.EVENTS);
	}

	/// <summary>
	/// Called when the scenes are ready for the announced event match (CSceneLoadingHandler.RestartGame
	/// after CGameFSM.ReStartMatch), with the teams that play. The match is counted for the running
	/// event (stage, match and one more match played) and the progress saved, then it is played again
	/// from the toss. Without an announced event match nothing happens.
	/// </summary>
	public void TriggerMatch(int a_iUserTeamId, int a_iOpponentTeamId)
	{
		if (!m_bEventMatchPending)
		{
			return;
		}
		m_bEventMatchPending = false;
		PlayMatchAgain(a_iUserTeamId, a_iOpponentTeamId);

		int aEventID = GetFirstEventID();
		if (aEventID == -1)
		{
			DebugUtils.Log("CEventsManager.TriggerMatch: no event running", 12, DebugCategory.EVENTS);
			return;
		}

		int aPlayed;
		m_dictMatchesPlayed.TryGetValue(aEventID, out aPlayed);
		m_dictMatchesPlayed[aEventID] = aPlayed + 1;
		m_dictStage[aEventID] = m_iPendingStage;
		m_dictMatchId[aEventID] = m_iPendingMatchId;
		DebugUtils.Log("CEventsManager.TriggerMatch: event " + aEventID + " teams " + a_iUserTeamId + " v " + a_iOpponentTeamId + ", match " + (aPlayed + 1), 12, DebugCategory.EVENTS);

		Singleton<StorageManager>.Instance.SaveOrUpdateUserDataForEvents();
	}

	/// <summary>
	/// The match goes back to its toss, between the teams given, or the last match's teams when none
	/// are (-1), with a fresh score.
	/// </summary>
	private void PlayMatchAgain(int a_iUserTeamId, int a_iOpponentTeamId)
	{
		CGameFSM aGameFSM = CGameFSM.Instance;
		if (a_iUserTeamId > 0 && a_iOpponentTeamId > 0)
		{
			aGameFSM.UserTeamID = a_iUserTeamId;
			aGameFSM.OppositionTeamID = a_iOpponentTeamId;
		}
		aGameFSM.MatchScoreManager.InitialiseTeams();
		aGameFSM.TransitionTo(CGameState.StateEvents.TOSS_STATE, false);
	}
	#endregion

	#region User progress
	/// <summary>
	/// The user's progress, as kept in the events document.
	/// </summary>
	public string ObjectToJsonUserProfile()
	{
		string aEvents = string.Join(",", m_dictMatchesPlayed.Keys.Select(aID =>
			"{\"id\":" + aID + ",\"stage\":" + StageOf(aID) + ",\"matchId\":" + MatchIdOf(aID) + ",\"played\":" + m_dictMatchesPlayed[aID] + "}").ToArray());
		return "{\"events\":[" + aEvents + "]}";
	}

	/// <summary>
	/// Replaces the user's progress with the one in a_strJSON, which may also come as a JSON string
	/// holding that text (as the events document stores it). Empty text clears it.
	/// </summary>
	public void ObjectFromJsonUserProfile(string a_strJSON)
	{
		m_dictMatchesPlayed.Clear();
		m_dictStage.Clear();
		m_dictMatchId.Clear();
		if (string.IsNullOrEmpty(a_strJSON))
		{
			return;
		}

		string aText = a_strJSON.Trim();
		if (aText.StartsWith("\""))
		{
			aText = (string)new JSON(aText);
		}
		JSON aJSON = new JSON(aText);
		if (!aJSON.ContainsKey("events"))
		{
			return;
		}
		foreach (JSON aEvent in aJSON["events"])
		{
			int aID = (int)aEvent["id"];
			m_dictMatchesPlayed[aID] = (int)aEvent["played"];
			m_dictStage[aID] = (int)aEvent["stage"];
			m_dictMatchId[aID] = (int)aEvent["matchId"];
		}
		DebugUtils.Log("CEventsManager: progress of " + m_dictMatchesPlayed.Count + " events loaded", 12, DebugCategory.EVENTS);
	}

	int StageOf(int a_iEventID)
	{
		int aStage;
		m_dictStage.TryGetValue(a_iEventID, out aStage);
		return aStage;
	}

	int MatchIdOf(int a_iEventID)
	{
		int aMatchId;
		m_dictMatchId.TryGetValue(a_iEventID, out aMatchId);
		return aMatchId;
	}
	#endregion
}
