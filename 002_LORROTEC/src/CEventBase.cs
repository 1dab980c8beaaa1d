using System;
using System.Globalization;

/// <summary>
/// One event of the events master: its id, name and period (UTC, "yyyy-MM-dd HH:mm:ss"). Read from
/// {"m_iID":"1","m_strName":"..","m_strStartTime":"2026-01-01 00:00:00","m_strEndTime":"2026-02-01 00:00:00"}.
/// </summary>
[Serializable]
public class CEventBase
{
	#region Constants
	const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
	#endregion

	#region Members
	int m_iID = -1;
	string m_strName = string.Empty;
	DateTime? m_StartTime;
	DateTime? m_EndTime;
	#endregion

	#region Properties
	public int ID { get { return m_iID; } }

	/// <summary>
	/// Start of the event (UTC), or null when the master gives none.
	/// </summary>
	public DateTime? StartTime { get { return m_StartTime; } }

	/// <summary>
	/// End of the event (UTC), or null when the master gives none.
	/// </summary>
	public DateTime? EndTime { get { return m_EndTime; } }
	#endregion

	/// <summary>
	/// Fills the event from its JSON; a time that is missing or does not parse stays null.
	/// </summary>
	public void Initilise(JSON a_objJSON)
	{
		m_iID = Int32.Parse((string)a_objJSON["m_iID"]);
		m_strName = (string)a_objJSON["m_strName"] ?? string.Empty;
		m_StartTime = ParseTime((string)a_objJSON["m_strStartTime"]);
		m_EndTime = ParseTime((string)a_objJSON["m_strEndTime"]);
		DebugUtils.Log("CEventBase " + m_iID + " " + m_strName + " : " + m_StartTime + " - " + m_EndTime, 12, DebugCategory.EVENTS);
	}

	static DateTime? ParseTime(string a_strTime)
	{
		DateTime aTime;
		if (a_strTime != null && DateTime.TryParseExact(a_strTime, TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out aTime))
		{
			return aTime;
		}
		return null;
	}
}
