/// <summary>
/// The teams of the event match being set up: the user's team and the opponent, read by the loading
/// scene when the match starts (CEventsManager.TriggerMatch).
/// </summary>
public static class CDataWDS
{
	public static int m_UserTeamId = -1;
	public static int m_opponentTeamId = -1;
}
