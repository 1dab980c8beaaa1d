using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The popup listing the objectives the player just completed (CGameFSM.ShowObjectives): each one's
/// name and description. Close takes it off the screen.
/// </summary>
public class CObjectivePopUpPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_ObjectivesLabel;

	#endregion

	#region DATA_MEMBERS

	private List<LORROTEC.Tuple<bool, CObjectiveNode>> m_CompletedObjectives = new List<LORROTEC.Tuple<bool, CObjectiveNode>>();

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.OBJECTIVE_POPUP_PAGE;
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Shows the objectives, one line each. The list is copied, since the caller clears its own.
	/// </summary>
	public void ShowCompletedObjectives(List<LORROTEC.Tuple<bool, CObjectiveNode>> a_CompletedObjectives)
	{
		m_CompletedObjectives = new List<LORROTEC.Tuple<bool, CObjectiveNode>>(a_CompletedObjectives);

		StringBuilder t_Text = new StringBuilder();
		foreach (LORROTEC.Tuple<bool, CObjectiveNode> t_Objective in m_CompletedObjectives)
		{
			if (t_Objective.Second == null)
			{
				continue;
			}
			if (t_Text.Length > 0)
			{
				t_Text.Append("\n");
			}
			t_Text.Append(t_Objective.Second.m_ObjectiveName).Append(" : ").Append(t_Objective.Second.m_StringToShow);
		}
		m_ObjectivesLabel.text = t_Text.ToString();
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnCloseButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.OBJECTIVE_POPUP_PAGE);
	}

	#endregion
}
