using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A season (country) of a tour: its fixtures and which of them the user plays now. Read from
/// {"m_iID":"0","m_strName":"..","m_bLock":"false","m_bActive":"true","m_lstOfFixtures":[CFixtures,..]}.
/// </summary>
[Serializable]
public class CSeason
{
	#region Members
	public int m_iID;
	public string m_strName = string.Empty;
	public bool m_bLock = true;
	public bool m_bActive;
	public List<CFixtures> m_lstOfFixtures = new List<CFixtures>();
	public CFixtures m_iOnGoingFixture;
	int m_iSeasonPointsEarned;
	int m_iSeasonTotalPoints;
	#endregion

	#region Constructors
	public CSeason()
	{
	}

	/// <summary>
	/// A copy with copies of its fixtures; the ongoing fixture is the copy with the same id.
	/// </summary>
	public CSeason(CSeason a_season)
	{
		m_iID = a_season.m_iID;
		m_strName = a_season.m_strName;
		m_bLock = a_season.m_bLock;
		m_bActive = a_season.m_bActive;
		m_lstOfFixtures = a_season.m_lstOfFixtures.Select(aFixture => new CFixtures(aFixture)).ToList();
		if (a_season.m_iOnGoingFixture != null)
		{
			m_iOnGoingFixture = m_lstOfFixtures.FirstOrDefault(aFixture => aFixture.m_iID == a_season.m_iOnGoingFixture.m_iID);
		}
		m_iSeasonPointsEarned = a_season.m_iSeasonPointsEarned;
		m_iSeasonTotalPoints = a_season.m_iSeasonTotalPoints;
	}

	public CSeason(JSON a_objJSON)
	{
		m_iID = Int32.Parse((string)a_objJSON["m_iID"]);
		m_strName = (string)a_objJSON["m_strName"] ?? string.Empty;
		m_bLock = Boolean.Parse((string)a_objJSON["m_bLock"]);
		if (a_objJSON.ContainsKey("m_bActive"))
		{
			m_bActive = Boolean.Parse((string)a_objJSON["m_bActive"]);
		}
		m_lstOfFixtures = ((IEnumerable)a_objJSON["m_lstOfFixtures"]).OfType<JSON>().Select(aFixture => new CFixtures(aFixture)).ToList();
	}
	#endregion

	#region Properties
	/// <summary>
	/// The fixture the user plays now in this season, or null.
	/// </summary>
	public CFixtures OnGoingFixture
	{
		get { return m_iOnGoingFixture; }
		set { m_iOnGoingFixture = value; }
	}

	/// <summary>
	/// The user's points in all fixtures of the season.
	/// </summary>
	public int SeasonPointsEarned
	{
		get { return m_iSeasonPointsEarned; }
		set { m_iSeasonPointsEarned = value; }
	}

	/// <summary>
	/// The most points the season's matches can give.
	/// </summary>
	public int SeasonTotalPoints
	{
		get { return m_iSeasonTotalPoints; }
		set { m_iSeasonTotalPoints = value; }
	}
	#endregion
}
