using System;
using System.Threading;

/// <summary>
/// A count down to a date, shown as text (the main menu's event timer: "Starts in :" / "Ends in :").
/// It runs on the clock, not on frames: Output gives the time left whenever it is read, and when the
/// time is up the count down stops and m_Callback runs once on a timer thread. So a callback should
/// only set a flag that the game loop handles (CMainMenuPage sets a flag read in OnFixGameUpdate).
/// </summary>
public class CCountDown
{
	#region Members
	private Action m_OnTimeUp;
	// The time was up before a callback was set (a date already past fires at once).
	private bool m_bTimeUpPending;
	private DateTime m_EndTime;
	// The caller's "now" minus the device clock at StartTimer: the count down keeps the caller's clock
	// (the server time) and only measures the elapsed time on the device.
	private TimeSpan m_ClockOffset;
	private Timer m_Timer;
	// The longest wait a Timer takes; a longer count down waits again when it fires.
	private static readonly TimeSpan m_MaxWait = TimeSpan.FromDays(40);
	private bool m_bEnabled;
	// Counts the StartTimer calls, so that a replaced timer that still fires is recognised.
	private int m_iRun;
	private readonly object m_Lock = new object();
	#endregion

	#region Properties
	/// <summary>
	/// Run once when the count down reaches zero. The callers set it right after StartTimer (which
	/// clears it); if the time was already up by then, setting it runs it at once.
	/// </summary>
	public Action m_Callback
	{
		get { lock (m_Lock) { return m_OnTimeUp; } }
		set
		{
			bool aRunNow;
			lock (m_Lock)
			{
				m_OnTimeUp = value;
				aRunNow = m_bTimeUpPending && value != null;
				if (aRunNow)
				{
					m_bTimeUpPending = false;
				}
			}
			if (aRunNow)
			{
				value();
			}
		}
	}

	/// <summary>True from StartTimer until the time is up.</summary>
	public bool IsEnabled
	{
		get { lock (m_Lock) { return m_bEnabled; } }
	}

	/// <summary>The time left: "2d 03:04:05", or "03:04:05" under a day; "00:00:00" once up.</summary>
	public string Output
	{
		get
		{
			// Whole seconds, rounded up: the count shows 00:00:00 only when the time is up.
			TimeSpan aLeft = TimeSpan.FromSeconds(Math.Ceiling(TimeLeft.TotalSeconds));
			if (aLeft.Days > 0)
			{
				return string.Format("{0}d {1:00}:{2:00}:{3:00}", aLeft.Days, aLeft.Hours, aLeft.Minutes, aLeft.Seconds);
			}
			return string.Format("{0:00}:{1:00}:{2:00}", aLeft.Hours, aLeft.Minutes, aLeft.Seconds);
		}
	}

	private TimeSpan TimeLeft
	{
		get
		{
			lock (m_Lock)
			{
				if (!m_bEnabled)
				{
					return TimeSpan.Zero;
				}
				TimeSpan aLeft = m_EndTime - (DateTime.UtcNow + m_ClockOffset);
				return aLeft > TimeSpan.Zero ? aLeft : TimeSpan.Zero;
			}
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Starts counting down to a_EndTime, a_Now being the current time on the same clock. A count down
	/// already running is replaced.
	/// </summary>
	public void StartTimer(DateTime a_EndTime, DateTime a_Now)
	{
		lock (m_Lock)
		{
			StopTimer();
			// A callback belongs to one count down: the caller sets it again after each StartTimer.
			m_OnTimeUp = null;
			m_bTimeUpPending = false;
			m_EndTime = a_EndTime;
			m_ClockOffset = a_Now - DateTime.UtcNow;
			m_bEnabled = true;
			m_iRun++;

			m_Timer = new Timer(OnTimeUp, m_iRun, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
			ArmTimer();
		}
		DebugUtils.Log("CCountDown started, ends " + a_EndTime + ", now " + a_Now, (int)DebugLev.TRACE, DebugCategory.EVENTS);
	}
	#endregion

	#region Private Methods
	// Sets the timer to fire when the time is up, or after m_MaxWait if that is sooner. Called under m_Lock.
	private void ArmTimer()
	{
		TimeSpan aLeft = m_EndTime - (DateTime.UtcNow + m_ClockOffset);
		if (aLeft < TimeSpan.Zero)
		{
			aLeft = TimeSpan.Zero;
		}
		else if (aLeft > m_MaxWait)
		{
			aLeft = m_MaxWait;
		}
		m_Timer.Change(aLeft, Timeout.InfiniteTimeSpan);
	}

	private void StopTimer()
	{
		if (m_Timer != null)
		{
			m_Timer.Dispose();
			m_Timer = null;
		}
		m_bEnabled = false;
	}

	private void OnTimeUp(object a_State)
	{
		Action aCallback;
		lock (m_Lock)
		{
			// A timer replaced by a later StartTimer may still fire once; only the current one counts.
			if (!m_bEnabled || (int)a_State != m_iRun)
			{
				return;
			}
			// Fired early (a long count down waits in parts, and clocks differ by a little): wait again.
			if (m_EndTime - (DateTime.UtcNow + m_ClockOffset) > TimeSpan.Zero)
			{
				ArmTimer();
				return;
			}
			StopTimer();
			aCallback = m_OnTimeUp;
			m_bTimeUpPending = aCallback == null;
		}
		if (aCallback != null)
		{
			aCallback();
		}
	}
	#endregion
}
