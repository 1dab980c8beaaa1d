using UnityEngine;

/// <summary>
/// The user's level, worked out from the profile's XP (CUserProfileRC GameXP) and the economy's XP
/// table (EconomyValues.LevelXP), and the level the user was last shown (kept in PlayerPrefs
/// "LastUpdatedLevel_" + user), so a level reached since can be told apart.
/// </summary>
public class CExperiencePointsSystem
{
	#region Constants
	const string KEY_LAST_UPDATED_LEVEL = "LastUpdatedLevel";
	#endregion

	#region Members
	static CExperiencePointsSystem s_ExperiencePointsSystem;
	#endregion

	#region Singleton
	CExperiencePointsSystem()
	{
	}

	/// <summary>
	/// The one experience system, created on first use.
	/// </summary>
	public static CExperiencePointsSystem p_ExperiencePointsInstance
	{
		get
		{
			if (s_ExperiencePointsSystem == null)
			{
				s_ExperiencePointsSystem = new CExperiencePointsSystem();
			}
			return s_ExperiencePointsSystem;
		}
	}
	#endregion

	#region Levels
	/// <summary>
	/// Level 1 plus one for each threshold of EconomyValues.LevelXP the user's XP has reached: with
	/// thresholds {100, 250, 500} an XP of 260 is level 3.
	/// </summary>
	public int GetUserCurrentLevel()
	{
		int aXP = CUserProfileRC.Instance.RCProfileData.GameXP;
		int aLevel = 1;
		foreach (int aThreshold in EconomyValues.Instance.LevelXP)
		{
			if (aXP < aThreshold)
			{
				break;
			}
			aLevel++;
		}
		return aLevel;
	}

	/// <summary>
	/// Records the current level as the one the user was last shown, and keeps it in PlayerPrefs.
	/// </summary>
	public void SaveLastUpdatedLevel()
	{
		int aLevel = GetUserCurrentLevel();
		PlayerPrefs.SetInt(KEY_LAST_UPDATED_LEVEL + "_" + CGameFSM.Instance.LastLoggedInUser, aLevel);
		DebugUtils.Log("CExperiencePointsSystem: last updated level " + aLevel, 3, DebugCategory.ALL);
	}

	/// <summary>
	/// After a match's results have been shown: the level reached becomes the one last shown, so the
	/// next match starts counting from it.
	/// </summary>
	public void ResetExperiencePointsSystem()
	{
		SaveLastUpdatedLevel();
	}
	#endregion
}
