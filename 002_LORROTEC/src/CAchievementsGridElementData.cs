/*
 * Holds the data and widgets for one row of the achievements list. CAchievementsPage fills the
 * public fields, then calls UpdateStripElements to show or hide the progress bar and label and to
 * set the completion tick from the status. AddEventDelegate connects the row's claim button to a
 * handler supplied by the page.
 */
using UnityEngine;

public class CAchievementsGridElementData : CObjectBehaviour {

	public int m_ElementIndex = 0;
	public int m_Id = 0;
	public UILabel m_AchievementsTitle;
	public UILabel m_AchievementsDetail;
	public CAchievementAndObjectiveManager.eObjectiveStatus m_CurrentAchievementState;
	public UIButton m_ClaimButton;

	public UILabel m_ProgressLabel;
	public UIProgressBar m_ProgressBar;

	public GameObject m_ActiveClaimButton;
	public GameObject m_DeactiveClaimButton;
	public GameObject m_AchievementCompletedTick;
	public GameObject m_ProgressBarAndLabelHolder;

	public float m_CurrentProgress = 0.0f;
	public float m_ProgressOutOf = 0.0f;

	public bool m_IsProgressiveType = false;

	/// <summary>
	/// Refers back to this component so an NGUI EventDelegate parameter can read the row by field
	/// name.
	/// </summary>
	public CAchievementsGridElementData m_Instance;

	private void Awake()
	{
		m_Instance = this;	
	}

	public void UpdateStripElements()
	{
		//If the achievement is the one that rewards a Duck in the box, hide the progress label
		if(m_AchievementsTitle.text.Contains("Duck"))
		{
			m_ProgressBarAndLabelHolder.SetActive (false);
		}
		else if(m_IsProgressiveType)
		{
			// A progressive achievement shows its bar only when the target is above 1; a target of
			// 1 or less hides it.
			if(m_ProgressOutOf > 1)
			{
				m_ProgressBarAndLabelHolder.SetActive (true);
				
			}
			else
			{
				m_ProgressBarAndLabelHolder.SetActive (false);
			}
		}
		else
		{
			m_ProgressBarAndLabelHolder.SetActive (false);
		}

		switch (m_CurrentAchievementState)
		{
		case CAchievementAndObjectiveManager.eObjectiveStatus.NotCompleted:	
		{
			m_ProgressLabel.text = string.Format("{0} / {1}",m_CurrentProgress , m_ProgressOutOf);
			// Float division, so 3 of 10 shows the label "3 / 10" and a bar value of 0.3.
			m_ProgressBar.value = m_CurrentProgress / m_ProgressOutOf;
			m_ActiveClaimButton.SetActive (false);
			m_DeactiveClaimButton.SetActive (false);
			m_AchievementCompletedTick.SetActive (false);	
		}
			break;

		// Completed and every other status show a full bar with the tick; both claim button
		// objects stay hidden for every status.
		case CAchievementAndObjectiveManager.eObjectiveStatus.Completed:
		default:
		{
			m_ProgressLabel.text = string.Format ("{0} / {1}", m_ProgressOutOf, m_ProgressOutOf);
			m_ProgressBar.value = m_ProgressOutOf / m_ProgressOutOf;
			m_ActiveClaimButton.SetActive (false);
			m_DeactiveClaimButton.SetActive (false);
			m_AchievementCompletedTick.SetActive (true);
		}
			break;
		}
	}

	public void AddEventDelegate(EventDelegate aEventDelegate)
	{
		// The page passes a delegate that calls its AchievementClaimed with this row.
		m_ClaimButton.onClick.Add(aEventDelegate);
	}

}
