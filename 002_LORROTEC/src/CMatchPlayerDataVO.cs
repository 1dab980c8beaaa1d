using System;

/// <summary>
/// A player of a team in the current match: the player as the match uses him (looks, skills).
/// </summary>
[Serializable]
public class CMatchPlayerDataVO
{
	#region Members
	CIGModelPlayer m_ModelPlayer;
	#endregion

	public CMatchPlayerDataVO(CIGModelPlayer a_ModelPlayer)
	{
		m_ModelPlayer = a_ModelPlayer;
	}

	public CIGModelPlayer ModelPlayer
	{
		get { return m_ModelPlayer; }
	}
}
