using UnityEngine;

/// <summary>
/// The mailbox popup opened over the main menu (CGameFSM.OnMailBoxClicked): how many mails the
/// player has. Close takes it off the screen.
/// </summary>
public class CMailPage : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel m_MailCountLabel;
	public GameObject m_NoMailObject;

	#endregion

	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.MAILBOX_PAGE;
	}

	#endregion

	#region METHODS

	protected override void OnStart()
	{
		base.OnStart();
		int t_MailCount = CMail.Instance.LstMails.Count;
		m_MailCountLabel.text = t_MailCount.ToString();
		NGUITools.SetActive(m_NoMailObject, t_MailCount == 0);
	}

	#endregion

	#region BUTTON HANDLERS

	public void OnCloseButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.MAILBOX_PAGE);
	}

	#endregion
}
