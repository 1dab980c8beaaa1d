/*
 * Sends the game's log lines to Unity's console: Log writes through Debug.Log, Warning through
 * Debug.LogWarning, and Error and LogError both through Debug.LogError. The highlight overload
 * frames an important message before handing it to Log at INFO level.
 */
using UnityEngine;

public enum DebugLev
{
	DEBUG,
	TRACE,
	INFO,
	WARNING,
	ERROR
}

public enum DebugCategory
{
	ALL,
	USER1,
	USER2,
	USER3,
	USER4,
	USER5,
	EVENTS
}

public enum DebugHighlight
{
	NORMAL,
	IMPORTANT
}

/// <summary>
/// The game's log, written to the engine's console; an important message is marked out.
/// </summary>
public static class DebugUtils
{
	public static void Log(object a_message, int a_level = 0, DebugCategory a_category = DebugCategory.ALL)
	{
		Debug.Log(a_message);
	}

	public static void Log(object a_message, DebugHighlight a_highlight, DebugCategory a_category = DebugCategory.ALL)
	{
		// For example, IMPORTANT with "Saved" logs "*** Saved ***", while NORMAL logs the message
		// unchanged.
		Log(a_highlight == DebugHighlight.IMPORTANT ? "*** " + a_message + " ***" : a_message, (int)DebugLev.INFO, a_category);
	}

	public static void Warning(object a_message)
	{
		Debug.LogWarning(a_message);
	}

	public static void Error(object a_message)
	{
		Debug.LogError(a_message);
	}

	public static void LogError(object a_message)
	{
		Debug.LogError(a_message);
	}
}
