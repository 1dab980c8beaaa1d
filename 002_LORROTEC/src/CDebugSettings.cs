using UnityEngine;

/// <summary>
/// The developers' switches (set in the inspector of the scene's debug object). Every switch is off
/// by default, so a build that nobody touched plays as released; none of them may be turned on to get
/// past a purchase or a licence.
/// </summary>
public class CDebugSettings : MBSingleton<CDebugSettings>
{
	#region Start up
	/// <summary>At start, wipes PlayerPrefs and the saved files, so the game starts as a new user.</summary>
	public bool forceNewUserLogin = false;
	/// <summary>With forceNewUserLogin, also cleans the downloaded asset cache.</summary>
	public bool clearcahce = false;
	/// <summary>Loads the user's data only from the local files (no server reads).</summary>
	public bool m_bLoadOnlyFromLocal = false;
	/// <summary>The build runs on a PC: keyboard/joystick controls, the device clock, PC texts and icons.</summary>
	public bool RunningForPCBuild = false;
	/// <summary>Shows the debug overlay (resolution, team strengths, start up flags).</summary>
	public bool IsGUIActive = false;
	#endregion

	#region FTUE
	/// <summary>At the FTUE check, puts the FTUE back to FTUEResetPoint.</summary>
	public bool resetFTUE = false;
	/// <summary>The FTUE step resetFTUE goes back to.</summary>
	public CFTUEManager.eFTUEStatus FTUEResetPoint = CFTUEManager.eFTUEStatus.Start;
	/// <summary>At the FTUE check, marks the FTUE complete.</summary>
	public bool skipFTUE = false;
	#endregion

	#region Progress
	/// <summary>Unlocks every season and fixture of the tours.</summary>
	public bool m_bUnlockAllTour = false;
	/// <summary>
	/// The old switch that treated the world cup as bought (CGameFSM reads it while parsing the
	/// user's world cup data). A purchase is never passed by a switch, so it cannot be turned on.
	/// </summary>
	public bool WorldCupUnlocked
	{
		get { return false; }
	}
	/// <summary>When not 0, replaces the number of matches the user has played.</summary>
	public float UserNoOfMatchecPlayed = 0f;
	#endregion

	#region Match
	/// <summary>Plays m_iNumberOfBall balls instead of the full overs.</summary>
	public bool m_bOneBallOver = false;
	/// <summary>The number of balls a match lasts with m_bOneBallOver.</summary>
	public int m_iNumberOfBall = 1;
	/// <summary>Draws the fielding AI's trail.</summary>
	public bool isFieldingAITrailOn = false;
	/// <summary>Shows the world cup celebration cut scene after any match.</summary>
	public bool m_bShowWorldCupCutscene = false;
	#endregion

	#region Public Methods
	/// <summary>
	/// With m_bUnlockAllTour, unlocks every season of a_TourData and every fixture of them; otherwise
	/// leaves it as loaded.
	/// </summary>
	public void UnlockAllTour(CWorldTourData a_TourData)
	{
		if (!m_bUnlockAllTour || a_TourData == null || a_TourData.Tour == null)
		{
			return;
		}

		foreach (CSeason aSeason in a_TourData.Tour.m_lstOfSeason)
		{
			aSeason.m_bLock = false;
			foreach (CFixtures aFixture in aSeason.m_lstOfFixtures)
			{
				aFixture.m_bLock = false;
			}
		}
		DebugUtils.Log("CDebugSettings: all seasons and fixtures unlocked", (int)DebugLev.WARNING, DebugCategory.ALL);
	}
	#endregion
}
