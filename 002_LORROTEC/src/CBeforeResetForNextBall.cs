/// <summary>
/// The wait after a delivery is over (to see the outcome and the timing feedback) before the next
/// ball. When the wait ends, or the player skips it, CGameModuleHandler scores the delivery and
/// moves the match on.
/// </summary>
public class CBeforeResetForNextBall : CInGameState
{
	#region Fields
	public const float RESET_DELAY = 3f;

	private bool m_bResetNow;
	private bool m_bResetDone;
	#endregion

	/// <summary>Set before entering: true ends the wait at the first update.</summary>
	public void SetResetNow(bool a_bResetNow)
	{
		m_bResetNow = a_bResetNow;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		m_bResetDone = false;
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		if (!m_bResetDone && (m_bResetNow || m_fTimeInState >= RESET_DELAY))
		{
			ResetForNextBall();
		}
	}

	/// <summary>The skip button ends the wait at once.</summary>
	public void SkipButtonCalled()
	{
		if (!m_bResetDone)
		{
			ResetForNextBall();
		}
	}

	private void ResetForNextBall()
	{
		m_bResetDone = true;
		m_bResetNow = false;
		CGameModuleHandler.Instance.ResetForNextBall();
	}
}
