using System.Collections.Generic;

/// <summary>
/// The user's mailbox: the cards waiting for a free inventory slot, as the user's inventory keeps them
/// (CUserInventory.PendingGiftCards, saved under "pendingGiftCard").
/// </summary>
public class CMail
{
	#region Members
	static CMail s_Instance;
	#endregion

	#region Singleton
	CMail()
	{
	}

	/// <summary>
	/// The mailbox, created on first use.
	/// </summary>
	public static CMail Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new CMail();
			}
			return s_Instance;
		}
	}
	#endregion

	#region Mails
	/// <summary>
	/// The waiting cards, (card id, card level) each.
	/// </summary>
	public List<KeyValuePair<int, int>> LstMails
	{
		get { return Singleton<CUserInventory>.Instance.PendingGiftCards.Cards; }
	}

	/// <summary>
	/// Removes the mails of cards that the master table no longer holds (left from an older master
	/// table; they could not be granted). When any went and a_bSave is set, the mailbox is saved to the
	/// user's inventory document.
	/// </summary>
	public void PurgeOldMails(bool a_bSave)
	{
		int aRemoved = LstMails.RemoveAll(aMail => Singleton<CMasterTables>.Instance.GetPlayerDataById(aMail.Key) == null);
		if (aRemoved > 0)
		{
			DebugUtils.Log("CMail: " + aRemoved + " old mails purged, " + LstMails.Count + " left", 3, DebugCategory.ALL);
			if (a_bSave)
			{
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserMail);
			}
		}
	}
	#endregion
}
