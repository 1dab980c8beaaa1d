using UnityEngine;

/// <summary>
/// Settings of the in-match camera: whether it switches to follow the play (the bowler's run-up,
/// the ball after the shot) or keeps to the fixed view, and where its views are.
/// </summary>
public class CCameraSetting
{
	/// <summary>The player's choice; the batting toss loads it from PlayerPrefs, bowling turns it on.</summary>
	public static bool m_SwitchInGameCamera = true;

	/// <summary>Broadcast view from behind the bowler's end, looking at the striker.</summary>
	public static readonly Vector3 m_BattingViewPosition = new Vector3(0f, 3.5f, -22f);
	public static readonly Vector3 m_BattingViewLookAt = new Vector3(0f, 1f, 9f);
	/// <summary>View from behind the striker's end, looking down the pitch at the bowler.</summary>
	public static readonly Vector3 m_BowlingViewPosition = new Vector3(0f, 3.5f, 20f);
	public static readonly Vector3 m_BowlingViewLookAt = new Vector3(0f, 0.5f, -6f);
	/// <summary>Where the camera sits relative to the bowler while following his run-up.</summary>
	public static readonly Vector3 m_BowlerFollowOffset = new Vector3(0.5f, 2.5f, -6f);
	/// <summary>Distance back from and height above the ball while following it.</summary>
	public static readonly float m_BallFollowDistance = 10f;
	public static readonly float m_BallFollowHeight = 5f;
	/// <summary>The cup ceremony view circles the middle of the pitch.</summary>
	public static readonly float m_CupCeremonyRadius = 12f;
	public static readonly float m_CupCeremonyHeight = 4f;
	public static readonly float m_CupCeremonyDegreesPerSecond = 20f;
}
