using System.Collections.Generic;

/// <summary>
/// The game's event hub (Singleton&lt;EventManager&gt;). A listener registers a handler for an event; whoever
/// raises the event passes its arguments as an object array, which every registered handler receives
/// in the order of registration.
/// </summary>
public class EventManager
{
	#region enums

	public enum eGameEvents
	{
		// Login and account
		LoginCompleted,
		ResetPasswordResponse,
		FB_LogIn_Completed,
		NetworkConnectionGained,
		ALL_USER_DATA_RETRIVED,

		// In-app purchases
		ItemPurchased,
		ItemDescriptionReceived,
		ItemConsumed,
		RestoreTransactionDone,

		// Leaderboard scores
		GetTopScoreMatches,
		GetTopScoreTournaments,
		GetUserScoreMatches,
		GetUserScoreTournaments,
		GetOtherUserScoreMatches,
		GetOtherUserScoreTournaments
	}

	#endregion

	#region delegates

	public delegate void GameEventHandler(object[] a_arrObj);

	#endregion

	#region datamember's

	private Dictionary<eGameEvents, GameEventHandler> m_dictEventHandlers = new Dictionary<eGameEvents, GameEventHandler>();

	#endregion

	#region constructor

	private EventManager()
	{
	}

	#endregion

	#region Public Functions

	/// <summary>
	/// Adds a handler for the event. A handler that is already registered for it is not added again,
	/// so it is called once per trigger.
	/// </summary>
	public void RegisterEvent(eGameEvents a_event, GameEventHandler a_handler)
	{
		if (a_handler == null)
		{
			return;
		}

		GameEventHandler l_handlers;
		if (m_dictEventHandlers.TryGetValue(a_event, out l_handlers))
		{
			foreach (System.Delegate l_registered in l_handlers.GetInvocationList())
			{
				if (l_registered.Equals(a_handler))
				{
					DebugUtils.Log("EventManager : handler already registered for " + a_event, 0, DebugCategory.EVENTS);
					return;
				}
			}
			m_dictEventHandlers[a_event] = l_handlers + a_handler;
		}
		else
		{
			m_dictEventHandlers.Add(a_event, a_handler);
		}
	}

	/// <summary>
	/// Removes the handler from the event; a handler that is not registered is ignored.
	/// </summary>
	public void DeRegisterEvent(eGameEvents a_event, GameEventHandler a_handler)
	{
		GameEventHandler l_handlers;
		if (a_handler == null || !m_dictEventHandlers.TryGetValue(a_event, out l_handlers))
		{
			return;
		}

		l_handlers -= a_handler;
		if (l_handlers == null)
		{
			m_dictEventHandlers.Remove(a_event);
		}
		else
		{
			m_dictEventHandlers[a_event] = l_handlers;
		}
	}

	/// <summary>
	/// Calls every handler registered for the event with the given arguments. The handlers are those
	/// registered when the event is raised: one that a handler adds or removes meanwhile takes effect
	/// from the next trigger. A null argument list (TriggerEvent(e, null)) reaches the handlers as one
	/// null argument, so a handler can read a_arrObj[0] as "nothing received".
	/// </summary>
	public void TriggerEvent(eGameEvents a_event, params object[] a_arrObj)
	{
		if (a_arrObj == null)
		{
			a_arrObj = new object[] { null };
		}

		GameEventHandler l_handlers;
		if (m_dictEventHandlers.TryGetValue(a_event, out l_handlers))
		{
			DebugUtils.Log("EventManager : triggering " + a_event, 0, DebugCategory.EVENTS);
			l_handlers(a_arrObj);
		}
		else
		{
			DebugUtils.Log("EventManager : no handler registered for " + a_event, 0, DebugCategory.EVENTS);
		}
	}

	#endregion
}
