using UnityEngine;

/// <summary>
/// The FTUE skill cards shown once in play: the batsman's skill card when the player first bats
/// (GamePlayStartHandler) and the bowler's accuracy card when he first bowls (BowlingInputDone).
/// Whether each was shown is kept in PlayerPrefs, so each shows once per player.
/// </summary>
public class FTUECardManager : MBSingleton<FTUECardManager>
{
	#region Constants
	private const string KEY_BATSMAN_SKILL_SHOWN = "FTUE_Batsman_Skill_Shown";
	private const string KEY_BOWLER_ACCURACY_SHOWN = "FTUE_Bowler_Accuracy_Shown";
	#endregion

	#region Fields
	public bool m_FTUE_Batsman_Skill_Shown = false;
	public bool m_FTUE_Bowler_Accuracy_Shown = false;
	#endregion

	#region Unity Functions
	void Awake()
	{
		m_FTUE_Batsman_Skill_Shown = PlayerPrefs.GetInt(KEY_BATSMAN_SKILL_SHOWN, 0) == 1;
		m_FTUE_Bowler_Accuracy_Shown = PlayerPrefs.GetInt(KEY_BOWLER_ACCURACY_SHOWN, 0) == 1;
	}
	#endregion

	#region Public Methods
	public void FTUEBatsmanSkill()
	{
		ShowCard(CUIPage.EUIPageId.FTUE_BATSMAN_SKILL);
		m_FTUE_Batsman_Skill_Shown = true;
		PlayerPrefs.SetInt(KEY_BATSMAN_SKILL_SHOWN, 1);
	}

	public void FTUEBowlerAccuracy()
	{
		ShowCard(CUIPage.EUIPageId.FTUE_BOWLER_ACCURACY);
		m_FTUE_Bowler_Accuracy_Shown = true;
		PlayerPrefs.SetInt(KEY_BOWLER_ACCURACY_SHOWN, 1);
	}
	#endregion

	#region Implimentation
	private void ShowCard(CUIPage.EUIPageId a_PageId)
	{
		DebugUtils.Log("FTUE card " + a_PageId, (int)DebugLev.DEBUG, DebugCategory.ALL);
		CUIManager aUIManager = CObjectBehaviourSingleton<CUIManager>.Instance;
		if (aUIManager != null)
		{
			aUIManager.AddPage(a_PageId);
		}
	}
	#endregion
}
