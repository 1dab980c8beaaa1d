using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A tour: its seasons, the season the user plays now, its trophy counts, and the progress strings
/// the user document keeps ("season", "fixture", "fixtureTeam", "WorldCup_*Stage"), in the layouts
/// CGameFSM's readers (setWorldTourSeasonData, setWorldTourFixtureData, setWorldTourTeamData,
/// setWorldCup*StageData) take back. Read from {"m_iID":"0","m_lstOfSeason":[CSeason,..]}.
/// </summary>
[Serializable]
public class CWorldTour
{
	#region Constants
	// World cup stages: fixtures 0 to 3 of the cup's only season.
	const int WORLD_CUP_SEASON = 0;
	const int WORLD_CUP_GROUP_STAGE = 0;
	const int WORLD_CUP_QUALIFIERS = 1;
	const int WORLD_CUP_SEMI_FINALS = 2;
	const int WORLD_CUP_FINALS = 3;
	#endregion

	#region Members
	public int m_iID;
	public List<CSeason> m_lstOfSeason = new List<CSeason>();
	public CSeason m_iOnGoingSeason;
	int m_iTotalTrophyCount;
	int m_iTrophyWonCount;
	#endregion

	#region Constructors
	public CWorldTour()
	{
	}

	/// <summary>
	/// A copy with copies of its seasons; the ongoing season is the copy with the same id.
	/// </summary>
	public CWorldTour(CWorldTour a_tour)
	{
		m_iID = a_tour.m_iID;
		m_lstOfSeason = a_tour.m_lstOfSeason.Select(aSeason => new CSeason(aSeason)).ToList();
		if (a_tour.m_iOnGoingSeason != null)
		{
			m_iOnGoingSeason = GetSeasonByID(a_tour.m_iOnGoingSeason.m_iID);
		}
		m_iTotalTrophyCount = a_tour.m_iTotalTrophyCount;
		m_iTrophyWonCount = a_tour.m_iTrophyWonCount;
	}

	public CWorldTour(JSON a_objJSON)
	{
		m_iID = Int32.Parse((string)a_objJSON["m_iID"]);
		m_lstOfSeason = ((IEnumerable)a_objJSON["m_lstOfSeason"]).OfType<JSON>().Select(aSeason => new CSeason(aSeason)).ToList();
	}
	#endregion

	#region Properties
	/// <summary>
	/// The season the user plays now, or null.
	/// </summary>
	public CSeason OnGoingSeason
	{
		get { return m_iOnGoingSeason; }
		set { m_iOnGoingSeason = value; }
	}

	public int TotalTrophyCount
	{
		get { return m_iTotalTrophyCount; }
		set { m_iTotalTrophyCount = value; }
	}

	public int TrophyWonCount
	{
		get { return m_iTrophyWonCount; }
		set { m_iTrophyWonCount = value; }
	}
	#endregion

	#region Lookups
	/// <summary>
	/// The season with id a_iID, or null.
	/// </summary>
	public CSeason GetSeasonByID(int a_iID)
	{
		return m_lstOfSeason.FirstOrDefault(aSeason => aSeason.m_iID == a_iID);
	}

	/// <summary>
	/// The fixture with id a_iID of the ongoing season (fixture ids are unique within a season only),
	/// or null when there is no ongoing season or no such fixture.
	/// </summary>
	public CFixtures GetFixturesByID(int a_iID)
	{
		if (m_iOnGoingSeason == null)
		{
			return null;
		}
		return m_iOnGoingSeason.m_lstOfFixtures.FirstOrDefault(aFixture => aFixture.m_iID == a_iID);
	}
	#endregion

	#region Save strings
	/// <summary>
	/// "seasonId,lock,active;..." with lock 0 for unlocked and 1 for locked, active 1 or 0.
	/// </summary>
	public string GetSeasonString()
	{
		return string.Join(";", m_lstOfSeason.Select(aSeason =>
			aSeason.m_iID + "," + (aSeason.m_bLock ? 1 : 0) + "," + (aSeason.m_bActive ? 1 : 0)).ToArray());
	}

	/// <summary>
	/// "seasonId,fixtureId,lock;..." for every fixture, lock 1 for locked and 0 for unlocked.
	/// </summary>
	public string GetFixtureString()
	{
		List<string> aEntries = new List<string>();
		foreach (CSeason aSeason in m_lstOfSeason)
		{
			foreach (CFixtures aFixture in aSeason.m_lstOfFixtures)
			{
				aEntries.Add(aSeason.m_iID + "," + aFixture.m_iID + "," + (aFixture.m_bLock ? 1 : 0));
			}
		}
		return string.Join(";", aEntries.ToArray());
	}

	/// <summary>
	/// "seasonId,fixtureId,matchId,status;..." for every match, status the number of its EMatchStatus.
	/// </summary>
	public string GetFixtureTeamString()
	{
		List<string> aEntries = new List<string>();
		foreach (CSeason aSeason in m_lstOfSeason)
		{
			foreach (CFixtures aFixture in aSeason.m_lstOfFixtures)
			{
				foreach (CWorldTourTeam aTeam in aFixture.m_lstOfTeam)
				{
					aEntries.Add(aSeason.m_iID + "," + aFixture.m_iID + "," + aTeam.m_iMatchID + "," + (int)aTeam.m_MatchStatus);
				}
			}
		}
		return string.Join(";", aEntries.ToArray());
	}

	public string WorldCupGroupStageTeamObjectToCSVJSON()
	{
		return WorldCupStageToCSV(WORLD_CUP_GROUP_STAGE);
	}

	public string WorldCupQualifiersTeamObjectToCSVJSON()
	{
		return WorldCupStageToCSV(WORLD_CUP_QUALIFIERS);
	}

	public string WorldCupSemiFinalsTeamObjectToCSVJSON()
	{
		return WorldCupStageToCSV(WORLD_CUP_SEMI_FINALS);
	}

	public string WorldCupFinalsTeamObjectToCSVJSON()
	{
		return WorldCupStageToCSV(WORLD_CUP_FINALS);
	}

	/// <summary>
	/// "tourId,seasonId,team1,team2,fixtureId,winner;..." for each match of a world cup stage, in slot
	/// order (the later stages are read back by slot). A tour without that stage gives "".
	/// </summary>
	string WorldCupStageToCSV(int a_iStage)
	{
		if (m_lstOfSeason.Count <= WORLD_CUP_SEASON || m_lstOfSeason[WORLD_CUP_SEASON].m_lstOfFixtures.Count <= a_iStage)
		{
			DebugUtils.Warning("CWorldTour " + m_iID + " has no world cup stage " + a_iStage);
			return string.Empty;
		}
		CSeason aSeason = m_lstOfSeason[WORLD_CUP_SEASON];
		CFixtures aFixture = aSeason.m_lstOfFixtures[a_iStage];
		return string.Join(";", aFixture.m_lstOfTeam.Select(aTeam =>
			m_iID + "," + aSeason.m_iID + "," + aTeam.m_team1ID + "," + aTeam.m_team2ID + "," + aFixture.m_iID + "," + aTeam.m_winningTeamID).ToArray());
	}
	#endregion
}
