/*
 * Keeps a game clock tied to a server timestamp: it stores the last server time in Unix seconds
 * together with the device's Unix time at that moment, and serverTimeAdjusted adds the device
 * seconds elapsed since then to the server value. The time comes from the App42 Timer service when
 * online, or from the device clock otherwise, and is fetched again each time the application
 * regains focus. Update watches a list of inventory items ordered by
 * CInventoryItem.CompareInventoryItemTasks and, once a time has been received, reports the head
 * item to the user inventory when its end time is reached. The other helpers turn end timestamps
 * into remaining seconds, progress fractions and countdown strings, all clamped at zero remaining.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.timer;

public class CGameTimer : MBSingleton<CGameTimer>, App42CallBack
{
    /// <summary>
    /// Re-sorted after every add and removal; only element 0's m_endTimeStamp is copied into
    /// nextProcessEndTime.
    /// </summary>
    public List<CInventoryItem> m_inventoryCallBackList; // To hold the list of all items and time stamps associated for the process completion check
    /// <summary>
    /// Arms CheckProcessCompletion; it is cleared when the head item is handled and set again
    /// whenever a new head item is loaded.
    /// </summary>
    bool checkForOnce = false;
    long nextProcessEndTime = 0;    // to avoid calculations for each frame 
    long lastServerTimeStamp = 0; // This timestamp received from server is correct as it recived at the beegining of the game.
    long localTimeStampAtServerCall = 0; // Used for caculating difference from Server 
	bool hasReceivedTimeOnce = false; // This is used to check if the timing calls has returned at least one from server
	
	// This is a flag to save the current timestamp into the local DB on the main menu
	bool m_bSaveInventoryOnMainMenu = false;

	// Date Specific
	ServerTimeService serverTimeService = ServerTimeService.APP42;
	private TimerService timerServiceApp42;

    private enum ServerTimeService
    {
        LOCAL_DEVICE,
        APP42,
    }
    
    /// <summary>
    /// The Unix epoch in UTC; every long timestamp in this class counts whole seconds from it.
    /// </summary>
    private DateTime orignDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    public DateTime date 
    {
        get
        {
            return DateTime.UtcNow; 
        }
    }

	public DateTime serverDate
	{
		get
		{
			DateTime time = new DateTime();
			time = orignDate;
			// Turns serverTimeAdjusted back into a UTC DateTime, so 86400 gives the day after the
			// epoch at midnight.
			time = time.AddSeconds (serverTimeAdjusted);
			return time;
		}
	}
	
	// TimeStamp locally
	long currentLocalTime
	{
		get
		{
			// The cast drops fractional seconds, so all differences below are in whole seconds.
			return (long)(date - orignDate).TotalSeconds;
		}
	}
	
	long timeDiffFromLocalTimeStamp
	{
		get
		{
			return currentLocalTime - localTimeStampAtServerCall;
		}
	}
	

	public long serverTimeAdjusted
    {
     	get
		{
			// PC builds skip the server anchor and run on the device clock alone.
			if(CDebugSettings.Instance != null && CDebugSettings.Instance.RunningForPCBuild)
            {
				return currentLocalTime;
			}
				
			// Example: the server said 1000 when the device read 5000; when the device reads 5030
			// this returns 1030.
			return lastServerTimeStamp + timeDiffFromLocalTimeStamp;
		}
	}
    
    public bool HasReceivedTimeOnce
    {
        get { return hasReceivedTimeOnce; }
        set { hasReceivedTimeOnce = value; }
    }

    public void OnInstanceCreated()
    {
		// Online, the response arrives later through OnSuccess or OnException; offline, the clock
		// switches to the device and is usable at once.
		if(Singleton<NetworkManager>.Instance.IsOnline)
        {
			// Create services
			timerServiceApp42 = Singleton<NetworkManager>.Instance.ServiceAPI.BuildTimerService();
            FetchServerTime_App42();
		}
        else
        {
            timerServiceApp42 = null;
            // Nothing shown sets this back to APP42, so later focus events keep using the device
            // clock.
            serverTimeService = ServerTimeService.LOCAL_DEVICE;
            FetchServerTime_LocalDevice();
        }

        // PC builds mark time as received at once, so Update and callers never wait for a server
        // reply.
        if (CDebugSettings.Instance != null && CDebugSettings.Instance.RunningForPCBuild)
        {
            hasReceivedTimeOnce = true;
        }
    }
    
    void OnApplicationFocus(bool focusStatus) {
        if (focusStatus)
        {
            switch (serverTimeService)
            {
                case ServerTimeService.LOCAL_DEVICE: FetchServerTime_LocalDevice(); break;
                case ServerTimeService.APP42: FetchServerTime_App42(); break;
                default: ServerTimeFetchFallBack(); break;
            }
        }
        else {
            // Losing focus stops Update from checking completions until a new time arrives after
            // focus returns; the App42 path restores the flag in OnSuccess, the other paths set it
            // immediately.
            hasReceivedTimeOnce = false;
        }

        if (CDebugSettings.Instance != null && CDebugSettings.Instance.RunningForPCBuild)
        {
            hasReceivedTimeOnce = true;
        }
    }
    
    void FetchServerTime_App42()
    {
		if(timerServiceApp42 == null)
        {
			DebugUtils.Warning ("App42 Timer service could not be created");
			return;
		}

		timerServiceApp42.GetCurrentTime (this);
	}
	
	public void OnSuccess (object response)
    {
		// Replies that arrive after the clock switched to device time are ignored.
		if( serverTimeService != ServerTimeService.APP42 )
        {
			return;
		}
		
		// Get TimeStamp from Server
   		com.shephertz.app42.paas.sdk.csharp.timer.Timer timeStamp = response as com.shephertz.app42.paas.sdk.csharp.timer.Timer;
   		// The as-cast means a response that is not a Timer is dropped without changing any state.
   		if(timeStamp != null)
        {
       		// Convert Server time to time stamp
			lastServerTimeStamp = (long)(timeStamp.GetCurrentTime().ToUniversalTime () - orignDate).TotalSeconds;
			
			// Update Local Timestamp To calcultate the diff later
			localTimeStampAtServerCall = currentLocalTime;
			HasReceivedTimeOnce = true;
            DebugUtils.Log("[App42] SERVER TIME RECIEVED " + lastServerTimeStamp, 12, DebugCategory.ALL);
        }
    }
    
    public void OnException(Exception ex)
    {
		if(serverTimeService != ServerTimeService.APP42 )
        {
			return;
		}

		// A failed request is sent again at once, and its reply comes back into one of these two
		// callbacks.
		FetchServerTime_App42();
	}
	
	void FetchServerTime_LocalDevice()
    {
		// The local time stamps are exactly same
		// So time calc will not be affected
		// No need to update HasReceivedTimeOnce flag to false as there will 
		// be no response. All callers can use it immediately like if it returned something.

		lastServerTimeStamp = currentLocalTime;
		localTimeStampAtServerCall = currentLocalTime;

        DebugUtils.Log("[LocalDevice] SERVER TIME RECIEVED " + lastServerTimeStamp, 12, DebugCategory.ALL);

        hasReceivedTimeOnce = true;
    }
    
    /// <summary>
    /// Reached only from the default branch in OnApplicationFocus; like the device path, it anchors
    /// both stamps to the device clock.
    /// </summary>
    void ServerTimeFetchFallBack()
    {
        lastServerTimeStamp = currentLocalTime;
        localTimeStampAtServerCall = currentLocalTime;

        DebugUtils.Log("[FALLBACK!!!] SERVER TIME RECIEVED " + lastServerTimeStamp, 0, DebugCategory.ALL);

        hasReceivedTimeOnce = true;
    }

	public DateTime GetDateBySeconds(long seconds)
	{
        DateTime time = new DateTime();
		time = DateTime.SpecifyKind(orignDate, DateTimeKind.Utc);
		// Example: 86400 seconds gives the day after the epoch at midnight UTC.
		time = time.AddSeconds(seconds);
		return time;
	}

	// returns the timestamp which will be used as a reference
	// The difference betw timestamps is consistant as local device
	// So the game has consistant clock
	public long ServerTimeFromOriginDate(DateTime a_originDate){
		// Subtracts the device anchor from the seconds since a_originDate; with the epoch passed
		// in this matches serverTimeAdjusted outside PC builds.
		return lastServerTimeStamp + ((long)(date - a_originDate).TotalSeconds - localTimeStampAtServerCall);
	}
    
    //Update is called once per frame
    public void Update()
    {
        if(m_inventoryCallBackList != null && m_inventoryCallBackList.Count > 0 && hasReceivedTimeOnce == true )
        {
            // The cached end time keeps the list sorting and the completion work out of every
            // frame until the head item is due.
            if(nextProcessEndTime <= serverTimeAdjusted)
            {
                CheckProcessCompletion();
            }
        }

    }

	public float GetProgressValue(long a_startTimeStamp, long a_endTimeStamp)
	{
		// Example: start 100, end 200, now 150 gives 0.5; only the lower bound is clamped, so now
		// 250 gives 1.5.
		float a_progressValue = (float)(serverTimeAdjusted - a_startTimeStamp) / (float)(a_endTimeStamp - a_startTimeStamp);
		return a_progressValue > 0.0f ? a_progressValue : 0.0f;
	}
	
	public long GetSecondsRemainingLeft(long a_endTimeStamp)
	{
		long a_remainingTime = a_endTimeStamp - serverTimeAdjusted;	
		return a_remainingTime > 0 ? a_remainingTime : 0;
	}

    /// <summary>
    /// Gives the same clamped value as GetSecondsRemainingLeft, only as a double.
    /// </summary>
    public double GetLeftSeconds(long a_endTimeStamp)
    {
        long a_remainingTime = a_endTimeStamp - serverTimeAdjusted;
        a_remainingTime = a_remainingTime > 0 ? a_remainingTime : 0;

        TimeSpan t = TimeSpan.FromSeconds(a_remainingTime);
        return t.TotalSeconds;
    }
	
	public string GetTimeLeftNormal(long a_endTimeStamp)
	{
		long a_remainingTime = a_endTimeStamp - serverTimeAdjusted;
		
		a_remainingTime = a_remainingTime > 0 ? a_remainingTime : 0;
		TimeSpan t = TimeSpan.FromSeconds(a_remainingTime);
		
		// Shows the two largest units with no labels: 90061 s (1 d 1 h 1 m 1 s) gives "01:01", 125
		// s gives "02:05" and 42 s gives "00:42".
		if(t.Days > 0) 
		{
			return string.Format("{0:D2}:{1:D2}", t.Days, t.Hours);
		}
		else if(t.Hours > 0) 
		{
			return string.Format("{0:D2}:{1:D2}", t.Hours, t.Minutes);
		}
		else if (t.Minutes > 0) 
		{
			return string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
		}
		else
			return string.Format("00:{0:D2}",t.Seconds);
	}
	
	public string GetTimeLeft(long a_endTimeStamp)
	{
		long a_remainingTime = a_endTimeStamp - serverTimeAdjusted;

        a_remainingTime = a_remainingTime > 0 ? a_remainingTime : 0;
        TimeSpan t = TimeSpan.FromSeconds(a_remainingTime);

        // Same unit choice as GetTimeLeftNormal, but labelled: 3700 s gives "01 h 01 m".
        if (t.Days > 0)
        {
            return string.Format("{0:D2} day {1:D2} h", t.Days, t.Hours);
        }
        else if (t.Hours > 0)
        {
            return string.Format("{0:D2} h {1:D2} m", t.Hours, t.Minutes);
        }
        else if (t.Minutes > 0)
        {
            return string.Format("{0:D2} min {1:D2} s", t.Minutes, t.Seconds);
        }
        else
            return string.Format("{0:D2} s", t.Seconds);
	}


    public string GetTimeString(long a_TimeStamp)
    {
        // Formats a duration, not an end timestamp, and does not clamp; a negative input fails
        // every > 0 check and prints its negative seconds, e.g. -5 gives "-05 s".
        TimeSpan t = TimeSpan.FromSeconds(a_TimeStamp);

        if (t.Days > 0)
        {
            return string.Format("{0:D2} day {1:D2} h", t.Days, t.Hours);
        }
        else if (t.Hours > 0)
        {
            return string.Format("{0:D2} h {1:D2} min", t.Hours, t.Minutes);
        }
        else if (t.Minutes > 0)
        {
            return string.Format("{0:D2} min {1:D2} s", t.Minutes, t.Seconds);
        }
        else
            return string.Format("{0:D2} s", t.Seconds);
    }
    
    //Setting the initialization values
    public void ResetInventoryCallBackList()
    {
        m_inventoryCallBackList = null;
        // A new list is created, so any holder of the old reference keeps the old items;
        // nextProcessEndTime is left as it was, but Update ignores an empty list.
        m_inventoryCallBackList = new List<CInventoryItem>();
    }

    public void AddItemForProcess(CInventoryItem a_InventoryItem)
    {
        if (m_inventoryCallBackList == null)
        {
            m_inventoryCallBackList = new List<CInventoryItem>();
        }
        m_inventoryCallBackList.Add(a_InventoryItem);
        // Sorting after each add and re-arming checkForOnce makes Update wait on whichever item
        // the comparer places first.
        m_inventoryCallBackList.Sort(CInventoryItem.CompareInventoryItemTasks);
        nextProcessEndTime = m_inventoryCallBackList[0].m_endTimeStamp;
        checkForOnce = true;
    }

    public bool SaveInventoryOnMainMenu
    {
        get { return m_bSaveInventoryOnMainMenu; }
        set{ m_bSaveInventoryOnMainMenu = value;}
    }
    
    void CheckProcessCompletion()
    {
		// Only enter this block once.
        if (nextProcessEndTime <= serverTimeAdjusted && checkForOnce==true)
        {
			checkForOnce = false;
            // The head item's placeholder id is reported as complete before the item is removed
            // from the list.
            CGameFSM.Instance.UserInventory.ProcessInventoryComplete(m_inventoryCallBackList[0].m_PlaceHolderId, true);
            m_inventoryCallBackList.RemoveAt(0);            
            // Take care of null situation, just for precautuions
            if (m_inventoryCallBackList.Count > 0)
            {
                nextProcessEndTime = m_inventoryCallBackList[0].m_endTimeStamp;
				checkForOnce = true;
            }
		
			// If the list is now empty, checkForOnce stays false until AddItemForProcess or
			// RemoveItemFromProcess sets it again.
			if (m_inventoryCallBackList.Count > 0)
            {
                m_inventoryCallBackList.Sort(CInventoryItem.CompareInventoryItemTasks);
                nextProcessEndTime = m_inventoryCallBackList[0].m_endTimeStamp;
            }
        }
    }
    
    public void RefreshListAfterAnimationOver()
    {
        RefreshByState();
    }
    
    public void RemoveItemFromProcess(CInventoryItem cInventoryItem, bool a_doNotRefresh = false)
    {
        // Needs the list to exist already; removing an item that is not in it changes nothing, and
        // an emptied list leaves nextProcessEndTime and checkForOnce as they were.
        m_inventoryCallBackList.Remove(cInventoryItem);
        if (m_inventoryCallBackList.Count > 0)
        {
            m_inventoryCallBackList.Sort(CInventoryItem.CompareInventoryItemTasks);
            nextProcessEndTime = m_inventoryCallBackList[0].m_endTimeStamp;
			checkForOnce = true;
        }

        if(a_doNotRefresh == false)
        {
            RefreshByState();
        }
    }

    public bool IsTimePassed(string a_TimeInString)
    {
        string format = "dd/MM/yy,HH:mm:ss";
        DateTime dt;
        // The text must be day/month/two-digit-year, a comma, then 24-hour time; it is read as
        // device local time.
        bool success = DateTime.TryParseExact(a_TimeInString, format, null, System.Globalization.DateTimeStyles.AssumeLocal, out dt);
        if (success == false)
        {
            // Text that cannot be parsed counts as already passed.
            return true;
        }
        
        long timeStamp = (long)(dt.ToUniversalTime() - orignDate).TotalSeconds;
        long remaining = timeStamp - serverTimeAdjusted;
        remaining = remaining > 0 ? remaining : 0;

        // A time equal to the current server time also counts as passed, because zero remaining is
        // not above zero.
        if (remaining > 0)
        {
            return false;
        }
        return true;
    }

    public DateTime GetDateTimeFromString(string a_TimeInString)
    {
        string format = "dd/MM/yy,HH:mm:ss";
        DateTime dt;
        bool success = DateTime.TryParseExact(a_TimeInString, format, null, System.Globalization.DateTimeStyles.AssumeLocal, out dt);

        if (success == true)
            return dt;

        DebugUtils.Log("Can not parse the time ==> " + a_TimeInString, 0, DebugCategory.ALL);
        // On a parse failure the current local device time is returned, after logging the text.
        return System.DateTime.Now;
    }

    public string GetTimeLeftForPromo(DateTime a_endTime)
    {
       long timeStamp = (long)(a_endTime.ToUniversalTime() - orignDate).TotalSeconds;
       long remaining = timeStamp - serverTimeAdjusted;
    
       remaining = remaining > 0 ? remaining : 0;
        TimeSpan t = TimeSpan.FromSeconds(remaining);

        // Zero remaining gives "0"; below an hour the minute format is used even at zero minutes,
        // so 45 s gives "00 min 45 s".
        if (t.Days == 0 && t.Hours == 0 && t.Minutes == 0 && t.Seconds == 0)
            return "0";

        if (t.Days > 0)
       {
            return string.Format("{0:D2} day {1:D2} h", t.Days, t.Hours);
       }
       else if (t.Hours > 0)
       {
            return string.Format("{0:D2} h {1:D2} min", t.Hours, t.Minutes);
       }
       else
            return string.Format("{0:D2} min {1:D2} s", t.Minutes, t.Seconds);
    }

    public string GetTimeLeftForPromoNew(DateTime a_endTime)
    {
        long timeStamp = (long)(a_endTime.ToUniversalTime() - orignDate).TotalSeconds;
        long remaining = timeStamp - serverTimeAdjusted;

        remaining = remaining > 0 ? remaining : 0;
        TimeSpan t = TimeSpan.FromSeconds(remaining);

        // Always four two-digit fields: 90061 s gives "01:01:01:01"; a day count of 100 or more
        // takes more digits.
        return string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", t.Days, t.Hours, t.Minutes, t.Seconds);
    }

    public string GetTimeLeftForSOTD(DateTime a_endTime)
    {
        long timeStamp = (long)(a_endTime.ToUniversalTime() - orignDate).TotalSeconds;
        long remaining = timeStamp - serverTimeAdjusted;

        remaining = remaining > 0 ? remaining : 0;
        TimeSpan t = TimeSpan.FromSeconds(remaining);

        if (t.Days == 0 && t.Hours == 0 && t.Minutes == 0 && t.Seconds == 0)
            return "00:00:00";

        // With a day or more left, seconds are dropped: 90061 s gives "01d:01h:01m".
        if (t.Days > 0)
        {
            return string.Format("{0:D2}d:{1:D2}h:{2:D2}m", t.Days, t.Hours, t.Minutes);
        }
        else
            return string.Format("{0:D2}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);
    }


    public string GetTimeLeftForDailyBonus(DateTime a_endTime)
    {
        long timeStamp = (long)(a_endTime.ToUniversalTime() - orignDate).TotalSeconds;
        long remaining = timeStamp - serverTimeAdjusted;

        remaining = remaining > 0 ? remaining : 0;
        TimeSpan t = TimeSpan.FromSeconds(remaining);

        if (t.Days == 0 && t.Hours == 0 && t.Minutes == 0 && t.Seconds == 0)
            return "00:00";

        // Two or more days shows only the day count, e.g. "2 DAYS", and exactly one whole day
        // shows "1 DAY", dropping the hours; below a minute the minute format is used, so 30 s
        // gives "00m:30s".
        if (t.Days > 1)
        {
            return t.Days + " DAYS";
        }
        else if (t.Days > 0)
        {
            return t.Days + " DAY";
        }
        else if (t.Hours > 0)
        {
            return string.Format("{0:D2}h:{1:D2}m", t.Hours, t.Minutes);
        }
        else if (t.Minutes > 0)
        {
            return string.Format("{0:D2}m:{1:D2}s", t.Minutes, t.Seconds);
        }
        else
            return string.Format("{0:D2}m:{1:D2}s", t.Minutes, t.Seconds);
    }

    public string GetTimeLeftDailySpin(long a_endTimeStamp)
    {
        long remaining = a_endTimeStamp - serverTimeAdjusted;

        // Clamped to zero, so an end time already passed prints "00m:00s".
        remaining = remaining > 0 ? remaining : 0;
        TimeSpan t = TimeSpan.FromSeconds(remaining);

        // With a day or more left this prints the whole hours, so 90000 s (1 day 1 h) shows "25
        // HOURS".
        if (t.Days > 0)
        {
            return (int)t.TotalHours + " HOURS";
        }
        if (t.Hours > 0)
        {
            return string.Format("{0:D2}h:{1:D2}m", t.Hours, t.Minutes);
        }
        else if (t.Minutes > 0)
        {
            return string.Format("{0:D2}m:{1:D2}s", t.Minutes, t.Seconds);
        }
        else
            return string.Format("{0:D2}m:{1:D2}s", t.Minutes, t.Seconds);
    }


    void RefreshByState()
    {
    }  
}
