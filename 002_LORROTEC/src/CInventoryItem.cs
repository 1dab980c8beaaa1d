using System;
using System.Globalization;

/// <summary>
/// One card the player owns: its placeholder id (unique in the inventory; the squad refers to
/// cards by it), the player (card) id, the card level, and the end time stamp of the process the
/// card is going through (an upgrade; 0 when none). Saved in the inventory string as
/// "placeholderId,playerId,level,endTimeStamp".
/// </summary>
[Serializable]
public class CInventoryItem
{
	#region Fields
	public long m_PlaceHolderId;
	public int m_PlayerId;
	public int m_Level;
	public long m_endTimeStamp;
	#endregion

	#region Constructors
	public CInventoryItem()
	{
	}

	public CInventoryItem(long a_PlaceHolderId, int a_PlayerId, int a_Level, long a_EndTimeStamp)
	{
		m_PlaceHolderId = a_PlaceHolderId;
		m_PlayerId = a_PlayerId;
		m_Level = a_Level;
		m_endTimeStamp = a_EndTimeStamp;
	}
	#endregion

	#region Public Methods
	public string GetString()
	{
		return m_PlaceHolderId.ToString(CultureInfo.InvariantCulture) + ","
			+ m_PlayerId.ToString(CultureInfo.InvariantCulture) + ","
			+ m_Level.ToString(CultureInfo.InvariantCulture) + ","
			+ m_endTimeStamp.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Reads "placeholderId,playerId,level,endTimeStamp" (level and time stamp may be missing).
	/// </summary>
	public static CInventoryItem FromString(string a_strItem)
	{
		string[] aFields = a_strItem.Split(',');
		CInventoryItem aItem = new CInventoryItem();
		aItem.m_PlaceHolderId = long.Parse(aFields[0], CultureInfo.InvariantCulture);
		aItem.m_PlayerId = int.Parse(aFields[1], CultureInfo.InvariantCulture);
		if (aFields.Length > 2)
		{
			aItem.m_Level = int.Parse(aFields[2], CultureInfo.InvariantCulture);
		}
		if (aFields.Length > 3)
		{
			aItem.m_endTimeStamp = long.Parse(aFields[3], CultureInfo.InvariantCulture);
		}
		return aItem;
	}

	/// <summary>
	/// Orders cards by the end of their process, the soonest first (CGameTimer's process list).
	/// </summary>
	public static int CompareInventoryItemTasks(CInventoryItem a_First, CInventoryItem a_Second)
	{
		return a_First.m_endTimeStamp.CompareTo(a_Second.m_endTimeStamp);
	}
	#endregion
}
