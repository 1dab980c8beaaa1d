using UnityEngine;

/// <summary>
/// The game's shared settings and the state that the screens and the match pass between them: scenes,
/// screen shape, teams, the current match (innings, overs, ball and run state, the keeper's and the
/// fielders' state, shot feedback), which page a screen was reached from, and once-per-session flags.
/// Everything is static: one game runs at a time.
/// </summary>
public static class CGameSettings
{
	#region Enums
	/// <summary>
	/// The scenes. CSceneLoadingHandler loads BaseScene by its value as a build index (and the game
	/// scene is loaded the same way), and finds a loaded scene's root by the tag named after its member.
	/// Build indices: 0 the splash (None: nothing loaded yet; its root is tagged "None"), 1 BaseScene,
	/// 2 GameScene_00, 3 and 8 the loading scene (16:9 and 4:3), 4 and 6 the menu UI scene, 5 and 7 the
	/// game UI scene. LoadingScene, MenuSceneUI and GameSceneUI have two builds each (one per screen
	/// shape), which CSceneLoadingHandler picks itself, and EmptyScene is no scene (back from a match to
	/// the menu), so their values come after the build indices.
	/// </summary>
	public enum EGameScenes
	{
		None = 0,
		BaseScene = 1,
		GameScene_00 = 2,
		LoadingScene = 9,
		MenuSceneUI = 10,
		GameSceneUI = 11,
		EmptyScene = 12,
	}

	/// <summary>The screen shapes that have UI scenes of their own.</summary>
	public enum EResolution
	{
		Res_16_9,
		Res_4_3,
	}

	/// <summary>The direction of a player's shadow (CPlayerShadowObject); the game names none of them.</summary>
	public enum EShadowDirection
	{
	}

	/// <summary>The teams, by team id (1 based: the row of a team in TeamName is its id - 1).</summary>
	public enum ETeams
	{
		INDIA = 1,
		AUSTRALIA,
		ENGLAND,
		PAKISTAN,
		SOUTH_AFRICA,
		NEW_ZEALAND,
		SRI_LANKA,
		WEST_INDIES,
		BANGLADESH,
		ZIMBABWE,
		AFGHANISTAN,
		IRELAND,
		SCOTLAND,
		UAE,
	}

	/// <summary>The innings of a match.</summary>
	public enum EMatchInnings
	{
		FirstInning,
		SecondInning,
	}

	/// <summary>How the last wicket fell; NONE until one falls.</summary>
	public enum EWicketType
	{
		NONE,
		BOWLED,
		HitWicket,
	}

	/// <summary>The kind of the ball being bowled; NORMAL unless it is a no ball.</summary>
	public enum EBallType
	{
		NORMAL,
		NO_BALL,
	}

	/// <summary>The timing feedback of the batsman's shot; None until one is given.</summary>
	public enum ETimingFeedback
	{
		None,
		Missed,
	}

	/// <summary>The shot selection feedback of the batsman's shot; None until one is given.</summary>
	public enum EInlineFeedback
	{
		None,
		Perfect_Shot_Selection,
		Good_Shot_Selection,
		Fair_Shot_Selection,
	}

	/// <summary>Whether the shot got the "lucky" feedback.</summary>
	public enum EIsLuckyFeedback
	{
		None,
		Lucky,
	}

	/// <summary>The wicket keeper's sideways move to take the ball.</summary>
	public enum EWicketkeeperMovement
	{
		DoNotMove,
		LeftSideMovement,
		RightSideMovement,
	}

	/// <summary>Where the ball comes to the keeper from, for his run out / stumping animation.</summary>
	public enum EWKBallHitArea
	{
		FrontLeftArea,
		FrontRightArea,
		LeftSideArea,
		RightSideArea,
		BackLeftArea,
		BackRightArea,
	}

	/// <summary>The end a fielder throws at; None while there is no throw.</summary>
	public enum EFielderThrowAtEnd
	{
		None,
		StrikerEndDirectHit,
	}
	#endregion

	#region Platform and screen
	/// <summary>The Escape key of a joystick (the back button of a PC build).</summary>
	public static readonly KeyCode JoyEscape = KeyCode.JoystickButton1;

	// The platform part of the asset file names, set by setUIAssetPath.
	private static string m_strPlatformName;

	/// <summary>
	/// Sets where the UI asset files are: the platform part of their names (the bundles are built per
	/// platform). Called once at start; AppendPlatform uses it.
	/// </summary>
	public static void setUIAssetPath()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			m_strPlatformName = "iOS";
			break;
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.WindowsEditor:
			m_strPlatformName = "Windows";
			break;
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.OSXEditor:
			m_strPlatformName = "OSX";
			break;
		case RuntimePlatform.LinuxPlayer:
		case RuntimePlatform.LinuxEditor:
			m_strPlatformName = "Linux";
			break;
		default:
			m_strPlatformName = "Android";
			break;
		}
		DebugUtils.Log("UI asset platform: " + m_strPlatformName, (int)DebugLev.INFO, DebugCategory.ALL);
	}

	/// <summary>The name of an asset file built for this platform: "Stadium01" gives "Stadium01_Android".</summary>
	public static string AppendPlatform(string a_strName)
	{
		if (m_strPlatformName == null)
		{
			setUIAssetPath();
		}
		return a_strName + "_" + m_strPlatformName;
	}

	/// <summary>
	/// The UI scenes' shape that suits the screen: 16:9 for screens wider than 14:9 (16:10 and 3:2
	/// included), else 4:3.
	/// </summary>
	public static EResolution CurrentResolution
	{
		get { return GetLandscapeRatio() > 14f / 9f ? EResolution.Res_16_9 : EResolution.Res_4_3; }
	}

	/// <summary>True when the screen is neither exactly 16:9 nor exactly 4:3.</summary>
	public static bool someOtherResolution
	{
		get
		{
			string aRatio = GetAspectRatio(Mathf.Max(Screen.width, Screen.height), Mathf.Min(Screen.width, Screen.height));
			return aRatio != "16:9" && aRatio != "4:3";
		}
	}

	/// <summary>The aspect ratio of a_iWidth x a_iHeight in lowest terms: 1920, 1200 gives "8:5".</summary>
	public static string GetAspectRatio(int a_iWidth, int a_iHeight)
	{
		int aDivisor = GreatestCommonDivisor(a_iWidth, a_iHeight);
		if (aDivisor == 0)
		{
			return a_iWidth + ":" + a_iHeight;
		}
		return (a_iWidth / aDivisor) + ":" + (a_iHeight / aDivisor);
	}

	private static float GetLandscapeRatio()
	{
		int aLong = Mathf.Max(Screen.width, Screen.height);
		int aShort = Mathf.Min(Screen.width, Screen.height);
		return aShort > 0 ? (float)aLong / aShort : 16f / 9f;
	}

	private static int GreatestCommonDivisor(int a_iA, int a_iB)
	{
		a_iA = Mathf.Abs(a_iA);
		a_iB = Mathf.Abs(a_iB);
		while (a_iB != 0)
		{
			int aRest = a_iA % a_iB;
			a_iA = a_iB;
			a_iB = aRest;
		}
		return a_iA;
	}
	#endregion

	#region Teams
	/// <summary>The number of teams (rows of TeamName and TeamFlagIconName).</summary>
	public const int TOTAL_TEAMS = 14;

	/// <summary>Per team (row = team id - 1, in ETeams order): its name, and its short name.</summary>
	public static readonly string[,] TeamName = new string[TOTAL_TEAMS, 2]
	{
		{ "INDIA", "IND" },
		{ "AUSTRALIA", "AUS" },
		{ "ENGLAND", "ENG" },
		{ "PAKISTAN", "PAK" },
		{ "SOUTH AFRICA", "SA" },
		{ "NEW ZEALAND", "NZ" },
		{ "SRI LANKA", "SL" },
		{ "WEST INDIES", "WI" },
		{ "BANGLADESH", "BAN" },
		{ "ZIMBABWE", "ZIM" },
		{ "AFGHANISTAN", "AFG" },
		{ "IRELAND", "IRE" },
		{ "SCOTLAND", "SCO" },
		{ "UAE", "UAE" },
	};

	/// <summary>Per team (index = team id - 1, in ETeams order): the sprite name of its flag.</summary>
	public static readonly string[] TeamFlagIconName = new string[TOTAL_TEAMS]
	{
		"Flag_IND", "Flag_AUS", "Flag_ENG", "Flag_PAK", "Flag_SA", "Flag_NZ", "Flag_SL",
		"Flag_WI", "Flag_BAN", "Flag_ZIM", "Flag_AFG", "Flag_IRE", "Flag_SCO", "Flag_UAE",
	};

	/// <summary>The team id picked on the team selection page.</summary>
	public static int SelectedTeam = 0;

	/// <summary>The user's team name (from the account).</summary>
	public static string UserTeamName = string.Empty;
	#endregion

	#region Match set up
	/// <summary>The stadium of the match.</summary>
	public static int CurrentStadiumID = 1;
	/// <summary>The balls the match lasts: six per over.</summary>
	public static int MaxBallToLoopAGame = 6;
	/// <summary>The power play overs of the match.</summary>
	public static int PowerPlayOvers = 1;
	/// <summary>The innings being played.</summary>
	public static EMatchInnings ECurrentInning = EMatchInnings.FirstInning;
	/// <summary>True while the user bats in this innings, false while he bowls.</summary>
	public static bool IsPlayerBatting = true;
	/// <summary>True while a match is on.</summary>
	public static bool IsUserInGame = false;
	/// <summary>True when the user quit the match before its end.</summary>
	public static bool GameForceQuit = false;
	#endregion

	#region Ball and shot
	/// <summary>The kind of the ball being bowled.</summary>
	public static EBallType m_EBallType = EBallType.NORMAL;
	/// <summary>True when this ball is a free hit.</summary>
	public static bool m_bIsFreeHit = false;
	/// <summary>The time (Time.timeSinceLevelLoad) the bowler let the ball go.</summary>
	public static float m_TimeBallDetachedFromBowlerHand = 0f;
	/// <summary>True while the batsman can still hit this ball.</summary>
	public static bool BallCanBeHit = true;
	/// <summary>True when the bat hit the ball.</summary>
	public static bool m_bBallHit = false;
	/// <summary>True when the ball hit the batsman's body.</summary>
	public static bool m_bBallBodyHit = false;
	/// <summary>True when a shot was hit, until the fielding AI takes it up.</summary>
	public static bool m_bIsShotHit = false;
	/// <summary>True once the batsman's shot animation has played.</summary>
	public static bool m_bShotAnimationPlayed = false;
	/// <summary>True once the ball has bounced for the first time.</summary>
	public static bool IsFirstBounce = false;
	/// <summary>True when the shot went to the region the ball was bowled to.</summary>
	public static bool BallAndShotInSameRegion = false;
	/// <summary>The timing feedback of the shot.</summary>
	public static ETimingFeedback TimingFeedback = ETimingFeedback.None;
	/// <summary>The shot selection feedback of the shot.</summary>
	public static EInlineFeedback InlineFeedback = EInlineFeedback.None;
	/// <summary>The lucky feedback of the shot.</summary>
	public static EIsLuckyFeedback LuckyFeedback = EIsLuckyFeedback.None;
	/// <summary>How the striker got out.</summary>
	public static EWicketType WicketType = EWicketType.NONE;
	/// <summary>The wicket the ball would have taken on a ball that cannot get the striker out (no ball, free hit).</summary>
	public static EWicketType TempWicketType = EWicketType.NONE;
	#endregion

	#region Running between the wickets
	public static bool m_bBatsmanRunningStarted = false;
	public static bool m_bBatsmanCrossOverDone = false;
	public static bool m_bCancelTheRunNow = false;
	public static bool m_bQueueContinuousRun = false;
	public static bool m_bStrikerConsecutiveRun = false;
	public static bool m_bNonStrikerConsecutiveRun = false;
	public static bool m_bStrikerARunCompleted = false;
	public static bool m_bNonStrikerARunCompleted = false;
	#endregion

	#region Fielding and wicket keeping
	/// <summary>The distance (m) of the boundary from the middle of the pitch (the world origin).</summary>
	public static float m_BoundaryCheck = 65f;
	/// <summary>
	/// The middle of the striker's popping crease: the striker's stumps stand 10.06 m from the middle
	/// of the pitch (the keeper stands behind them, at z 11 to 19), the crease 1.22 m in front of them.
	/// </summary>
	public static Vector3 m_StrikerEndCreasePosition = new Vector3(0f, 0f, 8.84f);
	/// <summary>The end the fielders throw at.</summary>
	public static EFielderThrowAtEnd m_eThrowAt = EFielderThrowAtEnd.None;
	/// <summary>True when the keeper misses the ball.</summary>
	public static bool m_bWicketkeeperMissTheBall = false;
	/// <summary>The keeper's sideways move to the ball.</summary>
	public static EWicketkeeperMovement m_eWKSideMovement = EWicketkeeperMovement.DoNotMove;
	/// <summary>Where the ball comes to the keeper from.</summary>
	public static EWKBallHitArea m_eWKBallHitArea = EWKBallHitArea.FrontLeftArea;
	/// <summary>The speed of the keeper's animations; above 1 they are played faster.</summary>
	public static float m_WicketkeeperAnimationTargetSpeed = 1f;
	/// <summary>True once the keeper has broken the stumps for a stumping or run out.</summary>
	public static bool m_bOnWKStumped = false;
	#endregion

	#region Screens
	/// <summary>True while one of the animated buttons plays its press, so that no other one starts.</summary>
	public static bool m_CurrentButtonInUse = false;
	/// <summary>The text the generic popup shows for the step in progress.</summary>
	public static string GenericPopupText = string.Empty;
	/// <summary>True while the store shows a background mask behind it.</summary>
	public static bool shouldBgmask = false;

	// Pages left from the result page and back to it: the flag tells the page where it was reached
	// from, the game mode is the one to go back to.
	public static bool ComingFromResultPage = false;
	public static bool ComingFromResultPageToRankTable = false;
	public static bool ComingFromResultPageToScoreCard = false;
	public static bool ComingToResultPageFromRankTable = false;
	public static bool ComingToResultPageFromScoreCard = false;
	public static bool ComingToResultPageFromProfilePage = false;
	public static bool ComingToResultPageFromStoreOrManageTeam = false;
	public static CGameFSM.EGameMode GameModeBeforeGoingToRankTableFromResultPage;
	public static CGameFSM.EGameMode GameModeBeforeGoingToScoreCardFromResultPage;
	public static CGameFSM.EGameMode GameModeBeforeGoingToProfilePageFromResultPage;
	public static CGameFSM.EGameMode GameModeBeforeGoingToStoreOrManageTeamFromResultPage;
	#endregion

	#region Once per session
	/// <summary>True once the main menu showed its start popups (daily bonus, sale, superstar of the day).</summary>
	public static bool DailyBonusGridOnce = false;
	/// <summary>True once the sale popup was shown.</summary>
	public static bool salesPopUpOnce = false;
	/// <summary>True when the superstar of the day popup is not to be shown on the next main menu.</summary>
	public static bool isSuperStarOfTheDay = false;
	/// <summary>True once the daily bonus grid's data is loaded.</summary>
	public static bool isDailyBonusGridLoaded = false;
	/// <summary>True when the daily bonus grid was opened from the main menu.</summary>
	public static bool isDailyBonusFromMainMenu = false;
	#endregion

	#region FTUE
	/// <summary>True when the user pressed Skip in the FTUE.</summary>
	public static bool SkipFTUEClicked = false;
	/// <summary>True when the user pressed Next after completing the FTUE.</summary>
	public static bool NextPressedAfterCompletingFTUE = false;
	#endregion

	#region Time spent
	// Start times (Time.realtimeSinceStartup, as text) of the session and of the modes, moved on by
	// the length of a pause so that time in the background does not count.
	public static string startTimimg = string.Empty;
	public static string WorldTourStartTimimg = string.Empty;
	public static string WorldCupStartTimimg = string.Empty;
	public static string QuickstartTimimg = string.Empty;
	/// <summary>When the app was last paused (Time.realtimeSinceStartup).</summary>
	public static float timeAppPause = 0f;
	/// <summary>The length of the last pause.</summary>
	public static float timeDiff = 0f;
	/// <summary>The time spent in the last timed mode.</summary>
	public static float timeSpent = 0f;
	#endregion
}
