using System;

/// <summary>
/// Conversions between Unix time stamps (seconds since 1970-01-01 UTC, as CGameTimer keeps the
/// server time) and dates.
/// </summary>
public static class CTimeStampConversion
{
	private static readonly DateTime m_UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// The UTC date of a Unix time stamp in seconds.
	/// </summary>
	public static DateTime ConvertFromUnixTimestamp(long a_lTimeStamp)
	{
		return m_UnixEpoch.AddSeconds(a_lTimeStamp);
	}
}
