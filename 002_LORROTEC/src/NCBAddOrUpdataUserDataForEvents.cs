/*
 * Handles the reply to a storage write for events user data. A Storage response clears the
 * NetworkManager's pending call token. A failure opens the generic popup page, and the App42 error
 * code decides which of two error messages it shows. CUIManager hands the page back later through
 * the callback given to AddPage, and the matching Show method then sets up its text and buttons.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;


class NCBAddOrUpdataUserDataForEvents : IGNetworkCallBack
{

    public NCBAddOrUpdataUserDataForEvents(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    /// <summary>
    /// base.OnSuccess is not called here. Only a Storage response resets NetwokCallToken to None,
    /// and any other response type leaves the token as it was.
    /// </summary>
    public override void OnSuccess(object response)
    {
        if (response is Storage)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        }

    }
    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);

        // The cast assumes an App42Exception, and an exception of another type throws
        // InvalidCastException at this line.
        int exceptionCode = ((App42Exception)ex).GetAppErrorCode();

        // Error code 0 selects the connectivity popup, and every other code selects the
        // saving-failed popup.
        if (exceptionCode == 0)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(ShowInternetLostErrorPopup));
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(ShowSavingDataFailedErrorPopup));
        }
    }

    public void ShowInternetLostErrorPopup(CUIPage a_Page)
    {
        CGenericPopupPage genericPopupPage = a_Page as CGenericPopupPage;
        genericPopupPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Internet Connectivity Lost", CGenericPopupPage.EPopupId.PopUp4, CGenericPopupPage.EPopupType.Other);

        // Only Retry and Cancel are shown, so this popup offers no plain OK.
        genericPopupPage.m_OkButton.SetActive(false);
        genericPopupPage.m_RetryButton.SetActive(true);
        genericPopupPage.m_CancleButton.SetActive(true);

        // If a GameLoading page exists, its loading text is hidden while the popup is up. If it
        // does not exist, this step is skipped.
        CUIPage gameLoadingpage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.GameLoading);
        if (gameLoadingpage != null)
        {
            (gameLoadingpage as CLoadingPage).m_LoadingText.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Uses the same button layout and loading-text step as the connectivity popup, with a
    /// different message and title.
    /// </summary>
    public void ShowSavingDataFailedErrorPopup(CUIPage a_Page)
    {
        CGenericPopupPage genericPopupPage = a_Page as CGenericPopupPage;
        genericPopupPage.ShowPopUp("Saving user data failed.", CGenericPopupPage.eMessageType.Error, "Error", CGenericPopupPage.EPopupId.PopUp4, CGenericPopupPage.EPopupType.Other);
        genericPopupPage.m_OkButton.SetActive(false);
        genericPopupPage.m_RetryButton.SetActive(true);
        genericPopupPage.m_CancleButton.SetActive(true);

        CUIPage gameLoadingpage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.GameLoading);
        if (gameLoadingpage != null)
        {
            (gameLoadingpage as CLoadingPage).m_LoadingText.gameObject.SetActive(false);
        }
    }
}
