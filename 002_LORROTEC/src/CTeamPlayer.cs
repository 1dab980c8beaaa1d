using System;

/// <summary>
/// One player of a team's squad: the player (card) id and, for the user's own team, the
/// placeholder id of the inventory card that fills the place.
/// </summary>
[Serializable]
public class CTeamPlayer
{
	#region Fields
	public int m_iID;
	public long m_PlaceHolderID;
	#endregion

	#region Constructors
	public CTeamPlayer()
	{
	}

	public CTeamPlayer(int a_iID)
	{
		m_iID = a_iID;
	}

	/// <summary>
	/// Copy constructor (CIGTeam copies its roster with it).
	/// </summary>
	public CTeamPlayer(CTeamPlayer a_Player)
	{
		m_iID = a_Player.m_iID;
		m_PlaceHolderID = a_Player.m_PlaceHolderID;
	}
	#endregion
}
