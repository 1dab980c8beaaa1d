/// <summary>
/// The licence-key (DRM UID) check against the App42 licence store (DRMKeysCollection): a key whose
/// document holds "val" "0" is unused and gets claimed for this device ("val" "1"); a used, unknown or
/// unreadable key is refused with a popup. Nothing here passes a key the store does not confirm.
/// </summary>
public class DRM_UIDManager : Singleton<DRM_UIDManager>
{
    #region Variables
    private string m_PopupTitle = string.Empty;
    private string m_PopupMessage = string.Empty;
    private bool m_bIsErrorPopup = true;
    #endregion

    private DRM_UIDManager()
    {
    }

    #region Methods
    /// <summary>
    /// The store confirmed the key as unused: it is claimed for this device (NCBUpdateDRMUIDData answers).
    /// </summary>
    public void OnKeyAuthanticated()
    {
        DebugUtils.Log("DRM_UIDManager : key authenticated, claiming document " + Singleton<StorageManager>.Instance.DRMDocId, (int)DebugLev.INFO, DebugCategory.ALL);
        Singleton<StorageManager>.Instance.UpdateDRMUIDData();
    }

    /// <summary>
    /// The store recorded the key as used by this device.
    /// </summary>
    public void OnKeyRegistered()
    {
        DebugUtils.Log("DRM_UIDManager : key registered, document " + Singleton<StorageManager>.Instance.DRMDocId, (int)DebugLev.INFO, DebugCategory.ALL);
        ShowPopUp("SUCCESS", "The key is now registered to this device.", false);
    }

    /// <summary>
    /// Tells the player why the key was refused, in the generic popup.
    /// </summary>
    public void ShowPopUp(string a_Title, string a_Message)
    {
        ShowPopUp(a_Title, a_Message, true);
    }

    private void ShowPopUp(string a_Title, string a_Message, bool a_bIsError)
    {
        DebugUtils.Log("DRM_UIDManager : " + a_Title + " : " + a_Message, (int)DebugLev.INFO, DebugCategory.ALL);
        m_PopupTitle = a_Title;
        m_PopupMessage = a_Message;
        m_bIsErrorPopup = a_bIsError;
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnPopupPageLoaded);
    }

    private void OnPopupPageLoaded(CUIPage a_Page)
    {
        CGenericPopupPage l_PopUpPage = a_Page as CGenericPopupPage;
        l_PopUpPage.ShowPopUp(m_PopupMessage, m_bIsErrorPopup ? CGenericPopupPage.eMessageType.Error : CGenericPopupPage.eMessageType.Info, m_PopupTitle, CGenericPopupPage.EPopupId.Popup1);
    }
    #endregion
}
