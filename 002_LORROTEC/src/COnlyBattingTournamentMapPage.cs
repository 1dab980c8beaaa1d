using UnityEngine;

/// <summary>
/// The Batting Star map: a stage a country, every country but the player's favourite in team order
/// (stage 13 is the final). Each stage is a chase of a target in its overs; its play sets the chase up
/// (CGameFSM.OnlyBattingPlayClicked) and goes on to the toss, as a World Tour play does. A stage is open up to
/// the one after the player's level (PlayerPrefs "OnlyBattingLevel": the stages won, 0 at first).
/// </summary>
public class COnlyBattingTournamentMapPage : CUIPage
{
	#region PUBLIC_VARIABLES

	/// <summary>
	/// Per stage (stage 1 first): the overs of the chase and the target (the map prefab's values).
	/// </summary>
	public int[] m_StageOvers = new int[] { 1, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 5 };
	public int[] m_StageTargets = new int[] { 10, 12, 14, 16, 18, 24, 26, 28, 30, 40, 44, 48, 80 };

	/// <summary>
	/// The stages, a line each: stage, opponent, target and overs, and "locked" for a stage not open yet.
	/// </summary>
	public UILabel m_StagesLabel;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.ONLY_BATTING_TOURNAMENT_MAP_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart();
		string t_Stages = string.Empty;
		for (int t_Stage = 1; t_Stage <= m_StageTargets.Length; t_Stage++)
		{
			t_Stages += t_Stage + " " + CGameSettings.TeamName[GetOpponent(t_Stage) - 1, 0] + " " + m_StageTargets[t_Stage - 1]
				+ " in " + m_StageOvers[t_Stage - 1] + " overs" + (IsOpen(t_Stage) ? "\n" : ", locked\n");
		}
		m_StagesLabel.text = t_Stages;
	}

	#endregion

	#region METHODS

	/// <summary>
	/// The team id of a stage's opponent: the a_Stage-th team after leaving out the favourite.
	/// </summary>
	private int GetOpponent(int a_Stage)
	{
		return a_Stage < GameFSM.UserOnlyBatsFavTeamsId ? a_Stage : a_Stage + 1;
	}

	/// <summary>
	/// Whether a_Stage (1 based) is open: the stages won and the next one.
	/// </summary>
	private bool IsOpen(int a_Stage)
	{
		return a_Stage <= PlayerPrefs.GetInt("OnlyBattingLevel") + 1;
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// a_Stage is the stage (1 to the number of stages); a locked stage is refused.
	/// </summary>
	public void OnPlayClicked(int a_Stage)
	{
		if (!IsOpen(a_Stage))
		{
			DebugUtils.Log("COnlyBattingTournamentMapPage : stage " + a_Stage + " is locked");
			return;
		}
		GameFSM.OnlyBattingPlayClicked(a_Stage, m_StageTargets[a_Stage - 1], GameFSM.UserOnlyBatsFavTeamsId, GetOpponent(a_Stage), m_StageOvers[a_Stage - 1]);
		GameFSM.TransitionTo(CGameState.StateEvents.TOSS_STATE);
	}

	#endregion
}
