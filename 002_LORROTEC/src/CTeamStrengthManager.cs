using UnityEngine;

/// <summary>
/// Shown as the batting side walks out (TEAM_STRENGTH_ON_ENTRY): the strength of the user's team
/// and of the opponents in the match. A team's strength is the average of its players' strengths; a
/// player's strength is the better of his batting (power, ability, elevation, accuracy) and his
/// bowling (speed, accuracy, ability) averages. The debug overlay (CGameFSM.OnGUI) reads it too.
/// </summary>
public class CTeamStrengthManager : CUIPage
{
	#region PUBLIC_VARIABLES

	public static CTeamStrengthManager teamStrengthManager;

	public UILabel m_MyTeamStrengthLabel;
	public UILabel m_OppTeamStrengthLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.TEAM_STRENGTH_ON_ENTRY;
		teamStrengthManager = this;
	}

	protected override void OnStart()
	{
		base.OnStart();
		m_MyTeamStrengthLabel.text = getMyteamStrength().ToString();
		m_OppTeamStrengthLabel.text = getOppTeamStrength().ToString();
	}

	#endregion

	#region METHODS

	public int getMyteamStrength()
	{
		return GetTeamStrength(CMatchScoreManager.GetMatchScoreManagerInstance().m_UserMatchData);
	}

	public int getOppTeamStrength()
	{
		return GetTeamStrength(CMatchScoreManager.GetMatchScoreManagerInstance().m_OpponentMatchData);
	}

	/// <summary>
	/// The average strength of the team's players, rounded; 0 for a team with no players.
	/// </summary>
	private int GetTeamStrength(CMatchDataVO a_Team)
	{
		if (a_Team == null || a_Team.m_TeamData == null || a_Team.m_TeamData.Count == 0)
		{
			return 0;
		}
		float t_Total = 0f;
		int t_Count = 0;
		foreach (CMatchPlayerDataVO t_Player in a_Team.m_TeamData)
		{
			if (t_Player == null || t_Player.ModelPlayer == null)
			{
				continue;
			}
			t_Total += GetPlayerStrength(t_Player.ModelPlayer);
			t_Count++;
		}
		return t_Count > 0 ? Mathf.RoundToInt(t_Total / t_Count) : 0;
	}

	private float GetPlayerStrength(CIGModelPlayer a_Player)
	{
		CIGModelPlayer.CBattingSkills t_Batting = a_Player.PlayerBatting;
		CIGModelPlayer.CBowlingSkills t_Bowling = a_Player.PlayerBowling;
		float t_BattingStrength = (t_Batting.Power + t_Batting.Ability + t_Batting.Elevation + t_Batting.Accuracy) / 4f;
		float t_BowlingStrength = (t_Bowling.Speed + t_Bowling.Accuracy + t_Bowling.Ability) / 3f;
		return Mathf.Max(t_BattingStrength, t_BowlingStrength);
	}

	#endregion
}
