using UnityEngine;

/// <summary>
/// The coach buffs: while a batting (or bowling) coach is bought, every batting (or bowling) stat
/// shown on a card gets a flat bonus. Whether a coach is bought is kept in PlayerPrefs
/// (CoachBuffBatting / CoachBuffBowling = 1); nothing is bought by default.
/// </summary>
public static class CCoachBuff
{
	#region Constants
	private const string KEY_BATTING_BUFF = "CoachBuffBatting";
	private const string KEY_BOWLING_BUFF = "CoachBuffBowling";
	#endregion

	#region Fields
	/// <summary>Bonus added to each batting stat while the batting coach is bought.</summary>
	public static int _BuffStatsBatting = 5;
	/// <summary>Bonus added to each bowling stat while the bowling coach is bought.</summary>
	public static int _BuffStatsBowling = 5;
	#endregion

	#region Public Methods
	public static bool IsBuffBoughtBatting()
	{
		return PlayerPrefs.GetInt(KEY_BATTING_BUFF, 0) == 1;
	}

	public static bool IsBuffBoughtBowling()
	{
		return PlayerPrefs.GetInt(KEY_BOWLING_BUFF, 0) == 1;
	}
	#endregion
}
