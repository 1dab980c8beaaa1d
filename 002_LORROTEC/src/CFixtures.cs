using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A fixture (trophy) of a tour season: a series of matches. Won when every match is played and the
/// user has at least m_iMinimumPoints (2 a win, 1 a draw); winning unlocks the fixtures and seasons
/// listed. Read from {"m_iID":"0","m_strName":"..","m_FixtureStatus":"DomesticBronze","m_bLock":"false",
/// "m_iMinimumPoints":"2","m_lstOfFixturesUnlock":[1],"m_lstOfSeasonUnlock":[],"m_lstOfTeam":[CWorldTourTeam,..]}.
/// </summary>
[Serializable]
public class CFixtures
{
	#region Enums
	public enum EFixtureStatus
	{
		DomesticBronze,
		DomesticSliver,
		DomesticGold,
		International
	}

	/// <summary>
	/// The result of the fixture just completed, shown once on the results and then reset to NONE.
	/// </summary>
	public enum EFixtureCompletedStatus
	{
		NONE,
		WIN,
		LOOSE
	}
	#endregion

	#region Members
	public int m_iID;
	public string m_strName = string.Empty;
	public EFixtureStatus m_FixtureStatus;
	public bool m_bLock = true;
	public bool m_bCompleted;
	public int m_iMinimumPoints;
	public int m_iUserPointForFixture;
	public int m_MatchPlayed;
	public int m_MatchWon;
	public int m_MatchDrawn;
	public EFixtureCompletedStatus m_bJustCompletedResult = EFixtureCompletedStatus.NONE;
	public List<int> m_lstOfFixturesUnlock = new List<int>();
	public List<int> m_lstOfSeasonUnlock = new List<int>();
	public List<CWorldTourTeam> m_lstOfTeam = new List<CWorldTourTeam>();
	#endregion

	#region Constructors
	public CFixtures()
	{
	}

	/// <summary>
	/// A copy with copies of its matches.
	/// </summary>
	public CFixtures(CFixtures a_fixture)
	{
		m_iID = a_fixture.m_iID;
		m_strName = a_fixture.m_strName;
		m_FixtureStatus = a_fixture.m_FixtureStatus;
		m_bLock = a_fixture.m_bLock;
		m_bCompleted = a_fixture.m_bCompleted;
		m_iMinimumPoints = a_fixture.m_iMinimumPoints;
		m_iUserPointForFixture = a_fixture.m_iUserPointForFixture;
		m_MatchPlayed = a_fixture.m_MatchPlayed;
		m_MatchWon = a_fixture.m_MatchWon;
		m_MatchDrawn = a_fixture.m_MatchDrawn;
		m_bJustCompletedResult = a_fixture.m_bJustCompletedResult;
		m_lstOfFixturesUnlock = new List<int>(a_fixture.m_lstOfFixturesUnlock);
		m_lstOfSeasonUnlock = new List<int>(a_fixture.m_lstOfSeasonUnlock);
		m_lstOfTeam = a_fixture.m_lstOfTeam.Select(aTeam => new CWorldTourTeam(aTeam)).ToList();
	}

	public CFixtures(JSON a_objJSON)
	{
		m_iID = Int32.Parse((string)a_objJSON["m_iID"]);
		m_strName = (string)a_objJSON["m_strName"] ?? string.Empty;
		m_FixtureStatus = CUtilities.ConvertStringToEnum<EFixtureStatus>((string)a_objJSON["m_FixtureStatus"]);
		m_bLock = Boolean.Parse((string)a_objJSON["m_bLock"]);
		m_iMinimumPoints = Int32.Parse((string)a_objJSON["m_iMinimumPoints"]);
		if (a_objJSON.ContainsKey("m_lstOfFixturesUnlock"))
		{
			m_lstOfFixturesUnlock = ((IEnumerable)a_objJSON["m_lstOfFixturesUnlock"]).OfType<JSON>().Select(aId => Int32.Parse((string)aId)).ToList();
		}
		if (a_objJSON.ContainsKey("m_lstOfSeasonUnlock"))
		{
			m_lstOfSeasonUnlock = ((IEnumerable)a_objJSON["m_lstOfSeasonUnlock"]).OfType<JSON>().Select(aId => Int32.Parse((string)aId)).ToList();
		}
		m_lstOfTeam = ((IEnumerable)a_objJSON["m_lstOfTeam"]).OfType<JSON>().Select(aTeam => new CWorldTourTeam(aTeam)).ToList();
	}
	#endregion

	#region Properties
	/// <summary>
	/// The user's points in this fixture so far.
	/// </summary>
	public int UserPointForFixture
	{
		get { return m_iUserPointForFixture; }
		set { m_iUserPointForFixture = value; }
	}
	#endregion
}
