/// <summary>
/// The game's local notifications, sent through LocalNotifier to the phone: a reminder after some
/// days without playing, cancelled when the game starts again.
/// </summary>
public class CLocalNotificationManager
{
	#region Constants
	// Ids of the game's notifications; CancelAllNotifications cancels each of them.
	const int NOTIFICATION_ID_INACTIVE = 1;
	static readonly int[] s_arrNotificationIds = { NOTIFICATION_ID_INACTIVE };

	const string NOTIFICATION_ICON = "app_icon";
	const string NOTIFICATION_TITLE = "Pro Cricket";
	const string NOTIFICATION_MESSAGE_INACTIVE = "Your team is waiting for you. Come back and play!";
	const long SECONDS_PER_DAY = 24L * 60L * 60L;
	#endregion

	#region Members
	static CLocalNotificationManager s_Instance;
	#endregion

	#region Singleton
	CLocalNotificationManager()
	{
	}

	/// <summary>
	/// The one notification manager, created on first use.
	/// </summary>
	public static CLocalNotificationManager p_GetInstance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new CLocalNotificationManager();
			}
			return s_Instance;
		}
	}
	#endregion

	#region Notifications
	/// <summary>
	/// Schedules the come-back reminder a_iDays days from now (the delay is given in seconds).
	/// </summary>
	public void NotifyInactiveForNumberOfDays(int a_iDays)
	{
		long aDelay = a_iDays * SECONDS_PER_DAY;
		DebugUtils.Log("CLocalNotificationManager: reminder in " + a_iDays + " day(s)", 3, DebugCategory.ALL);
		LocalNotifier.Notify(NOTIFICATION_ID_INACTIVE, NOTIFICATION_ICON, NOTIFICATION_TITLE, NOTIFICATION_MESSAGE_INACTIVE, aDelay);
	}

	/// <summary>
	/// Cancels every notification the game may have scheduled.
	/// </summary>
	public void CancelAllNotifications()
	{
		foreach (int aId in s_arrNotificationIds)
		{
			LocalNotifier.CancelNotification(aId);
		}
	}
	#endregion
}
