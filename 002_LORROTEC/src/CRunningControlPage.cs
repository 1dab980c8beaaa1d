using UnityEngine;

/// <summary>
/// The batting run buttons: one runs toward each end. While the batsmen run, a marker on the button
/// of the end they are heading to shows another run can follow (ConsecutiveRun). CGameFSM turns the
/// buttons off and on during the tutorial steps.
/// </summary>
public class CRunningControlPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public BoxCollider m_UpButtonCollider;
	public BoxCollider m_DownButtonCollider;

	/// <summary>
	/// Shown on the striker's or the non-striker's end button when another run can be taken.
	/// </summary>
	public GameObject m_StrikerEndRunMarker;
	public GameObject m_NonStrikerEndRunMarker;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.RUNNING_CONTROL_PAGE;
	}

	protected override void OnStart()
	{
		base.OnStart();
		NGUITools.SetActive(m_StrikerEndRunMarker, false);
		NGUITools.SetActive(m_NonStrikerEndRunMarker, false);
		EnableCollider();
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Marks the end at which the next run can be taken.
	/// </summary>
	public void ConsecutiveRun(bool a_StrikerEnd)
	{
		NGUITools.SetActive(m_StrikerEndRunMarker, a_StrikerEnd);
		NGUITools.SetActive(m_NonStrikerEndRunMarker, !a_StrikerEnd);
	}

	public void DisableCollider()
	{
		m_UpButtonCollider.enabled = false;
		m_DownButtonCollider.enabled = false;
	}

	public void EnableCollider()
	{
		m_UpButtonCollider.enabled = true;
		m_DownButtonCollider.enabled = true;
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnUpButtonClicked()
	{
		GameFSM.UpRunningControlClicked();
	}

	public void OnDownButtonClicked()
	{
		GameFSM.DownRunningControlClicked();
	}

	#endregion
}
