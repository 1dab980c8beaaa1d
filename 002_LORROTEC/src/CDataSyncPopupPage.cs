using UnityEngine;

/// <summary>
/// The data sync popup opened from the main menu's sync button (CGameFSM.OnSyncClicked). The player
/// either saves this device's progress to the server or loads the server's copy onto this device.
/// </summary>
public class CDataSyncPopupPage : CUIPage
{
	#region INITIALIZE

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.DataSync;
	}

	#endregion

	#region BUTTON HANDLERS

	/// <summary>
	/// Saves the progress on this device to the server.
	/// </summary>
	public void OnSyncToServerClicked()
	{
		DebugUtils.Log("CDataSyncPopupPage : sync to server");
		Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());
		OnCloseButtonClicked();
	}

	/// <summary>
	/// Replaces the progress on this device with the server's copy.
	/// </summary>
	public void OnSyncFromServerClicked()
	{
		DebugUtils.Log("CDataSyncPopupPage : sync from server");
		Singleton<StorageManager>.Instance.StartSyncFromServer();
		OnCloseButtonClicked();
	}

	public void OnCloseButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.DataSync);
	}

	#endregion
}
