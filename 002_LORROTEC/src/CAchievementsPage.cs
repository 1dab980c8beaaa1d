/*
 * Shows the achievements list and lets the player claim rewards. OnStart refreshes the top bar and
 * sets the back button text from the previous FSM state. It then fetches the achievement
 * definitions and builds one grid row per achievement, only on the first visit.
 * UpdateStripElementData fills each row from its definition and from the saved progress in the
 * user profile, then attaches a claim handler. AchievementClaimed asks the manager to grant the
 * reward and redraws that single row from the updated status. The remaining handlers only start
 * FSM transitions.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAchievementsPage : CUIPage {

	public UIGrid m_AchievementsGrid;
	public GameObject m_AchievementsGridElement;

	private List<CObjectiveNode> m_ListOfAchivements;
	private List<CAchievementsGridElementData> m_ListOfAchievementGrid;

	public UILabel m_BackHomeButtonText;

	public CTopBarScript m_TopBarScriptScript = null;

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.ACHIEVEMENTS_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart ();

		if(m_TopBarScriptScript != null)
		{
			m_TopBarScriptScript.UpdateTopBar(true);
		}
		// Coming from the main menu the label reads HOME, from anywhere else BACK;
		// OnBackButtonClicked goes to the main menu in both cases.
		if (CGameFSM.PreviousState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
		{
			m_BackHomeButtonText.text = "HOME";
		}
		else
		{
			m_BackHomeButtonText.text = "BACK";
		}

		m_ListOfAchivements = CAchievementAndObjectiveManager.Instance.GetListOfAchievements();
		LoadAchievements();
	}

	void LoadAchievements()
	{
		if(m_ListOfAchievementGrid == null)
		{
			m_ListOfAchievementGrid = new List<CAchievementsGridElementData>();
		}

		// Rows are created only on the first visit and reused afterwards, so the row count stays
		// fixed at the list size seen then.
		if(m_ListOfAchievementGrid.Count <= 0)
		{
			for(int t_Index = 0; t_Index < m_ListOfAchivements.Count; t_Index++)
			{
				GameObject t_Go = NGUITools.AddChild(m_AchievementsGrid.gameObject, m_AchievementsGridElement);
				m_ListOfAchievementGrid.Add(t_Go.GetComponent<CAchievementsGridElementData>());
			}	
		}

		// Lays out the newly added children before their contents are filled.
		m_AchievementsGrid.Reposition();
		UpdateStripElementData();
	}

	void UpdateStripElementData()
	{
		int t_ListCounter = 0;

		CObjectiveAndAchievementSaveData t_AchievementData = CUserProfileRC.Instance.UserObjectivesData;
		foreach(CAchievementsGridElementData t_AchievementGridElement in m_ListOfAchievementGrid)
		{
			// m_ElementIndex ties the row back to its entry in m_ListOfAchivements, which
			// AchievementClaimed uses.
			t_AchievementGridElement.m_ElementIndex = t_ListCounter;
			t_AchievementGridElement.m_Id = m_ListOfAchivements[t_ListCounter].m_ObjectiveId;
			t_AchievementGridElement.m_AchievementsTitle.text = m_ListOfAchivements[t_ListCounter].m_ObjectiveName;
			t_AchievementGridElement.m_AchievementsDetail.text = m_ListOfAchivements[t_ListCounter].m_StringToShow;

			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("Gold");
			// Overwrites the text set just above, replacing every "Gold" with "Silver", e.g. "Earn
			// 500 Gold" becomes "Earn 500 Silver".
			t_AchievementGridElement.m_AchievementsDetail.text = regex.Replace(m_ListOfAchivements[t_ListCounter].m_StringToShow, "Silver");
			t_AchievementGridElement.m_CurrentAchievementState = t_AchievementData.GetAchievementDataStatus(m_ListOfAchivements[t_ListCounter].m_ObjectiveId);

			// Exactly one condition makes a row progressive: the target is that condition's value,
			// and progress is the saved value stored under the condition type.
			if(m_ListOfAchivements[t_ListCounter].m_LstOfConditionToTest.Count == 1)
			{
				t_AchievementGridElement.m_IsProgressiveType = true;
				t_AchievementGridElement.m_ProgressOutOf = m_ListOfAchivements[t_ListCounter].m_LstOfConditionToTest[0].m_ValueToTest;
				t_AchievementGridElement.m_CurrentProgress = t_AchievementData.m_ValuesToSaveForLocalChecks[m_ListOfAchivements[t_ListCounter].m_LstOfConditionToTest[0].m_ConditionType];
			}
			else
			{
				t_AchievementGridElement.m_IsProgressiveType = false;
			}

			

			t_AchievementGridElement.UpdateStripElements();

			// NGUI finds AchievementClaimed on this page by name and, on click, fills its single
			// parameter from the row's m_Instance field.
			EventDelegate t_MyDel = new EventDelegate(this,"AchievementClaimed");
			t_MyDel.parameters[0] = new EventDelegate.Parameter(t_AchievementGridElement,"m_Instance");
			t_AchievementGridElement.AddEventDelegate (t_MyDel);

			t_ListCounter ++;
		}
	}

	public void AchievementClaimed(CAchievementsGridElementData a_Instance)
	{
		CAchievementAndObjectiveManager.Instance.ClaimFromOverAllAchievementsRewards(a_Instance.m_Id);
		CObjectiveAndAchievementSaveData t_AchievementData = CUserProfileRC.Instance.UserObjectivesData;
		// The status is read again after the claim so the row shows what the manager saved.
		a_Instance.m_CurrentAchievementState = t_AchievementData.GetAchievementDataStatus(m_ListOfAchivements[a_Instance.m_ElementIndex].m_ObjectiveId);
		a_Instance.UpdateStripElements();
	}

	public void OnNextButtonClicked()
	{
		GameFSM.AchievementsPageNext();
	}

	public void OnBackButtonClicked()
	{
		CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE,false);
	}
	public void OnClickDailyObjective()
	{
		CGameFSM.Instance.TransitionTo(CGameState.StateEvents.DAILY_OBJECTIVE_STATE,false);
	}

	public void OnClickLeaderboard()
	{
		CGameFSM.Instance.OnLeaderBoardClicked();
	}

	public void OnClickProfile()
	{
		CGameFSM.Instance.OpenProfilePageClicked();
	}
}
