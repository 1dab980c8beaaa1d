using System;

/// <summary>
/// The overs and the difficulty of one world tour match, by its match id:
/// {"m_iMatchID":"1","m_Overs":"2","m_Difficulty":"Level1"}.
/// </summary>
[Serializable]
public class WorldTourMatchInfo
{
	public int m_iMatchID;
	public int m_Overs;
	public CIGTeam.ETeamLevelDifficulty m_Difficulty;

	public WorldTourMatchInfo()
	{
	}

	public WorldTourMatchInfo(int a_iMatchID, int a_iOvers, CIGTeam.ETeamLevelDifficulty a_Difficulty)
	{
		m_iMatchID = a_iMatchID;
		m_Overs = a_iOvers;
		m_Difficulty = a_Difficulty;
	}

	public WorldTourMatchInfo(JSON a_objJSON)
	{
		m_iMatchID = Int32.Parse((string)a_objJSON["m_iMatchID"]);
		m_Overs = Int32.Parse((string)a_objJSON["m_Overs"]);
		m_Difficulty = CUtilities.ConvertStringToEnum<CIGTeam.ETeamLevelDifficulty>((string)a_objJSON["m_Difficulty"]);
	}
}
