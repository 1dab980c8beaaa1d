/*
 * Manages ads through the AdmofiAndroid wrapper: it registers placement ids, requests and shows
 * interstitials and rewarded videos, shows and hides bottom banners, and turns the SDK's
 * per-placement callbacks into analytics events posted through CDMOEventPost. Nearly every entry
 * point first checks the PlayerPrefs key "remove_ads" and NetworkManager.IsOnline; with ad removal
 * bought, only the two incentive video placements (and, in ShowInterstatial, the quick-match over
 * placement) get past the gate. Shared state is the static m_Instance and isInterstitialReady, the
 * two incentive-loaded flags set by onAdmAdLoaded and cleared by ShowInterstatial, and the AdsId
 * list that decides whether CreateBanner creates a banner or only shows one again. Completion of
 * incentive video 1 grants silver dust and refreshes the visible top bar. OnApplicationPause
 * shifts the session start times in CGameSettings forward by the length of each pause.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;


/// <summary>
/// Lives across scene loads; the first instance to run Awake becomes m_Instance and does the
/// one-time SDK setup.
/// </summary>
public class CAdsManager : MonoBehaviour
{
    /// <summary>
    /// One flag for all placements, not per id: onAdmAdReadyInterstitial sets it and onAdmCompleted
    /// clears it, whichever placement either callback names.
    /// </summary>
    public static bool isInterstitialReady;
    /// <summary>
    /// Used as the prefix of every assignAppIDs argument, and compared against the id passed to
    /// CreateBanner and to several callbacks to pick the branch that reports the current game state
    /// name instead of a fixed banner label.
    /// </summary>
    string m_bannerAdUnitId = string.Empty;
    string m_interstitialAdUnitId = "YOUR_ADMOFI_MAIN_MENU_ID";
    /// <summary>
    /// Banner ids for which createBanner has already been called; CreateBanner adds to it and
    /// DestroyBanner() walks it, and no code here removes entries.
    /// </summary>
    private List<string> AdsId;
    private List<string> AdsIdShow;
    /// <summary>
    /// Set true by onAdmAdLoaded when incentive video 1 is cached, and back to false by
    /// ShowInterstatial as soon as it is shown, so a caller must wait for the next load callback
    /// before offering the video again.
    /// </summary>
    public bool incetiveVideoAdsLoaded1 = false;
    /// <summary>
    /// Same life cycle as incetiveVideoAdsLoaded1, for incentive video 2.
    /// </summary>
    public bool incetiveVideoAdsLoaded2 = false;
    int adPurchased;
    public static CAdsManager m_Instance;
    /// <summary>
    /// Runs on every instance: the lists are built before the singleton check, so CreateBanner on
    /// any instance has a non-null AdsId, while only the first instance registers with the SDK.
    /// </summary>
    private void Awake()
    {
        adPurchased = PlayerPrefs.GetInt("remove_ads", 0);
        AdsId = new List<string>();
        AdsIdShow = new List<string>();
        // OnInstanceCreated runs only for the first instance, so listeners and placement ids are
        // registered once per app run.
        if (m_Instance == null)
        {
			m_Instance = this;
			OnInstanceCreated();
		}
        // Keeps this object alive across scene changes so the SDK callbacks, which name methods on
        // it, still find a receiver.
        DontDestroyOnLoad(this);
	}

    /// <summary>
    /// Listeners are assigned before any id is registered or requested, so the load callbacks from
    /// the requests below have somewhere to go.
    /// </summary>
    public void OnInstanceCreated()
    {
        // When offline at startup nothing is registered or requested, and this method is not
        // called again.
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }

        Debug.Log("Ads : OnInstanceCreated");

        AdmofiAndroidManager admofiAndroidManager = new AdmofiAndroidManager();
        AdmofiAndroid admofiAndroid = new AdmofiAndroid();

        AdmofiAndroid.assignListeners();

        // Here any nonzero value skips the block, while the other checks in this class compare
        // with 1.
        if (PlayerPrefs.GetInt("remove_ads", 0) == 0)
        {
            // Each call joins m_bannerAdUnitId and the placement id with a comma; banners,
            // interstitials and the over-complete variants are all registered this way.
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_GAME_LAUNCH_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_GAME_EXIT_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_POST_MENU_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_OVER_COMPLETE_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_INNINGS_COMPLETE_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_MATCH_COMPLETE_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_MAIN_MENU_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_BANNER_1_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_BANNER_2_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_BANNER_3_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_BANNER_4_ID");
            AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_INTERSTITIAL_2_ID");

            // Pre-requests the main-menu and second interstitials so they can be cached before the
            // first ShowInterstatial call.
            LoadInterstatial("YOUR_ADMOFI_MAIN_MENU_ID");
            LoadInterstatial("YOUR_ADMOFI_INTERSTITIAL_2_ID");
        }

        // Rewarded videos are registered outside the ad-removal block, so they stay available
        // after the purchase; only video 1 is requested at startup.
        AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID");
        AdmofiAndroid.assignAppIDs(m_bannerAdUnitId + ",YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID");
        LoadInterstatial("YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID");
    }

    /// <summary>
    /// Gated in order on ad removal, being online, and the FTUE status from CUserProfileRC being
    /// Complete or ResultPageDetails; a call failing any gate does nothing and reports nothing.
    /// </summary>
    public void CreateBanner(string a_bannerAdUnitId,string a_type)
    {

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            return;
        }

        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Complete || CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
        {
            // The banner_start event is posted on every qualifying call, including repeat calls
            // that only show an existing banner; an id matching none of these branches posts
            // nothing but is still created.
            if (a_bannerAdUnitId.Equals(m_bannerAdUnitId))
            {
                Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_start", CGameFSM.Instance.CurrentState.m_stateEvent.ToString());
            }
            else if (a_bannerAdUnitId.Equals("YOUR_ADMOFI_BANNER_1_ID"))
            {
                Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_start", "Banner_ID_1");
            }
            else if (a_bannerAdUnitId.Equals("YOUR_ADMOFI_BANNER_2_ID"))
            {
                Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_start", "Banner_ID_2");
            }
            else if (a_bannerAdUnitId.Equals("YOUR_ADMOFI_BANNER_3_ID"))
            {
                Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_start", "Banner_ID_3");
            }
            else if (a_bannerAdUnitId.Equals("YOUR_ADMOFI_BANNER_4_ID"))
            {
                Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_start", "Banner_ID_4");
            }

            // Example: the first call with YOUR_ADMOFI_BANNER_1_ID creates a 320x50 bottom-centre
            // banner and records the id; a second call finds it in AdsId and goes through
            // ShowBanner instead of creating another.
            if (!AdsId.Contains(a_bannerAdUnitId))
            {
                AdmofiAndroid.createBanner(a_bannerAdUnitId, AdmofiAdPlacement.AD_PLACEMENT_BOTTOM_CENTER, AdmofiBannerAdSize.BANNER_SIZE_320x50);
                AdsId.Add(a_bannerAdUnitId);
            }
            else
            {
                DebugUtils.Log ("UnityAds : CreateBanner ShowBanner....");
                ShowBanner(a_bannerAdUnitId, a_type);
            }
        }
    }

    /// <summary>
    /// Hides every banner recorded in AdsId but leaves the list as is, so a later CreateBanner for
    /// the same id shows the existing banner rather than creating a new one.
    /// </summary>
    public void DestroyBanner()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        for (int i = 0; i < AdsId.Count; i++)
        {
            HideBanner(AdsId[i]);
        }
    }

    public void DestroyBanner(string a_bannerAdUnitId)
    {
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            return;
        }
    }

    /// <summary>
    /// The actual show is deferred to BannerStart, so it does not happen inside this call.
    /// </summary>
    void ShowBanner(string a_bannerAdUnitId,string a_type)
    {
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            return;
        }

        StartCoroutine(BannerStart(a_bannerAdUnitId));
    }

    /// <summary>
    /// After the yield the code resumes on a later frame and checks ad removal and connectivity
    /// again, so a purchase or a dropped connection in between stops the banner from showing.
    /// </summary>
    IEnumerator BannerStart(string a_bannerAdUnitId)
    {
        yield return new WaitForSeconds(0f);
        if ((PlayerPrefs.GetInt("remove_ads", 0) == 1) || !Singleton<NetworkManager>.Instance.IsOnline)
        {
            yield break;
        }
        // On the show path hideBanner is called with false; HideBanner passes true for the same
        // id.
        AdmofiAndroid.hideBanner(a_bannerAdUnitId, false);
    }

    /// <summary>
    /// Called by DestroyBanner() for each recorded id; with no connection the banner is left as it
    /// is.
    /// </summary>
    void HideBanner(string a_bannerAdUnitId)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        // Hidden also after the ad removal was bought: a banner shown before the purchase goes away.
        AdmofiAndroid.hideBanner(a_bannerAdUnitId, true);
    }

    /// <summary>
    /// Requests one placement by id. Example: with "remove_ads" set to 1, a call with
    /// YOUR_ADMOFI_MAIN_MENU_ID returns here, while YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID is still
    /// requested.
    /// </summary>
    public void LoadInterstatial(string a_interstitialAdUnitId)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1 && a_interstitialAdUnitId != "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID" && a_interstitialAdUnitId != "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID")
        {
            return;
        }


        Debug.Log("Ads : LoadInterstatial -- " + a_interstitialAdUnitId.ToString());             
        AdmofiAndroid.requestInterstitalAd(a_interstitialAdUnitId);
    }

    /// <summary>
    /// Chooses the same id by game mode as ShowOverCompleteInterstatial, so the ad loaded here is
    /// the one shown after the over; the log line is written even when the checks below return.
    /// </summary>
    public void LoadOverCompleteInterstatial()
    {
        Debug.Log("--->> LoadOverCompleteInterstatial YOUR_ADMOFI_OVER_COMPLETE_ID");

        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            return;
        }
        // Any game mode other than QuickMatch uses the general over-complete placement.
        if (CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.QuickMatch)
        {
            AdmofiAndroid.requestInterstitalAd("YOUR_ADMOFI_OVER_COMPLETE_ID");
        }
        else
        {
            AdmofiAndroid.requestInterstitalAd("YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID");
        }
    }

    /// <summary>
    /// Requests the innings-complete placement, with the same offline and ad-removal gates as the
    /// other loaders.
    /// </summary>
    public void LoadInningsCompleteInterstatial()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            return;
        }
        AdmofiAndroid.requestInterstitalAd("YOUR_ADMOFI_INNINGS_COMPLETE_ID");
    }

    /// <summary>
    /// Requests the match-complete placement, with the same offline and ad-removal gates as the
    /// other loaders.
    /// </summary>
    public void LoadMatchCompleteInterstatial()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            return;
        }
        AdmofiAndroid.requestInterstitalAd("YOUR_ADMOFI_MATCH_COMPLETE_ID");
    }

    /// <summary>
    /// Passes four gates in turn: ad removal (letting through only the two incentive videos and the
    /// quick-match over placement), connectivity, an analytics post for the main-menu id, and FTUE
    /// status from CGameFSM, which until Complete lets only the incentive videos through. Ids that
    /// match no case in the switch show nothing.
    /// </summary>
    public void ShowInterstatial(string ad_Placement_Id = "YOUR_ADMOFI_MAIN_MENU_ID")
    {
        Debug.Log("ShowInterstatial : " + ad_Placement_Id);

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (ad_Placement_Id == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || ad_Placement_Id== "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID" || ad_Placement_Id== "YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID")
            {
                Debug.Log("ad_Placement_Id : " + ad_Placement_Id);
            }
            else
            {

            return;
            }
        }
         

        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        // This event is posted before the FTUE gate, so it is sent for the main-menu id even when
        // that gate then stops the ad from showing.
        if (ad_Placement_Id.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_start", "Back to Main Menu");
        }


        // This reads FTUE status from CGameFSM.FTUEManager and needs Complete, whereas
        // CreateBanner reads CUserProfileRC and also accepts ResultPageDetails.
        if (CGameFSM.Instance.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete)
        {
            if (ad_Placement_Id == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || ad_Placement_Id == "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID")
            {

            }
            else
            {

            return;
            }
            
        }

        // Every case shows the id it matched; the two incentive cases also clear their loaded
        // flag.
        switch (ad_Placement_Id)
        {

            case "YOUR_ADMOFI_GAME_LAUNCH_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_GAME_LAUNCH_ID");
                break;

            case "YOUR_ADMOFI_GAME_EXIT_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_GAME_EXIT_ID");
                break;

            case "YOUR_ADMOFI_POST_MENU_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_POST_MENU_ID");
                break;

            case "YOUR_ADMOFI_OVER_COMPLETE_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_OVER_COMPLETE_ID");
                break;

            case "YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID");
                break;

            case "YOUR_ADMOFI_INNINGS_COMPLETE_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_INNINGS_COMPLETE_ID");
                break;

            case "YOUR_ADMOFI_MATCH_COMPLETE_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_MATCH_COMPLETE_ID");
                break;

            case "YOUR_ADMOFI_MAIN_MENU_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_MAIN_MENU_ID");
                break;

            case "YOUR_ADMOFI_INTERSTITIAL_2_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_INTERSTITIAL_2_ID");
                break;

            case "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID");
                incetiveVideoAdsLoaded1 = false;
                break;

            case "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID":
                AdmofiAndroid.showInterstitalAd("YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID");
                incetiveVideoAdsLoaded2 = false;
                break;
        }
    }

    /// <summary>
    /// Posts inter_start with a label chosen by game mode, then hands over to ShowInterstatial,
    /// which repeats the ad-removal and network checks and adds the FTUE gate, so the event can be
    /// posted for an ad that is then not shown.
    /// </summary>
    public void ShowOverCompleteInterstatial()
    {
        Debug.Log("ShowOverCompleteInterstatial");
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            return;
        }
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.QuickMatch)
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_start", "Over Complete Quick Match");
            ShowInterstatial("YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID");
        }
        else
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_start", "Over Complete");
            ShowInterstatial("YOUR_ADMOFI_OVER_COMPLETE_ID");

        }
    }

    /// <summary>
    /// Posts inter_start for innings complete, then shows it through ShowInterstatial with its
    /// further gates.
    /// </summary>
    public void ShowInningsCompleteInterstatial()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            return;
        }

        Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_start", "Innings Complete");
        ShowInterstatial("YOUR_ADMOFI_INNINGS_COMPLETE_ID");
    }

    /// <summary>
    /// Posts inter_start for match complete, then shows it through ShowInterstatial with its
    /// further gates.
    /// </summary>
    public void ShowMatchCompleteInterstatial()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            return;
        }

        Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_start", "Match Complete");
        Debug.Log("============================KORVAL ShowMatchCompleteInterstatial==================================");
        ShowInterstatial("YOUR_ADMOFI_MATCH_COMPLETE_ID");

    }

    #region Ad_Callbacks

    /// <summary>
    /// SDK load callback; the string argument is the placement id. Each known id posts an
    /// inter_ad_cached, banner_ad_cached or incentive cached event with a readable label, and the
    /// two incentive ids also set their loaded flag; unknown ids are ignored.
    /// </summary>
    public void onAdmAdLoaded(System.String empty)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        // With ad removal bought, only the incentive video ids go further; the same gate opens
        // each callback in this region.
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID")
            {

            }
            else
            {

            return;
            }
        }

        if (empty.Equals("YOUR_ADMOFI_GAME_LAUNCH_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_ad_cached", "Game Launch");
        }
        else if (empty.Equals("YOUR_ADMOFI_GAME_EXIT_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_ad_cached", "game exit");
        }
        else if (empty.Equals("YOUR_ADMOFI_POST_MENU_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_ad_cached", "post menu");
        }
        else if (empty.Equals("YOUR_ADMOFI_OVER_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_ad_cached", "Over Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_ad_cached", "Over Complete Quick Match");
        }
        else if (empty.Equals("YOUR_ADMOFI_INNINGS_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_ad_cached", "Innings Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_MATCH_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_ad_cached", "Match Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_ad_cached", "Back to Main Menu");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_1_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_ad_cached", "Banner_ID_1");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_2_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_ad_cached", "Banner_ID_2");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_3_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_ad_cached", "Banner_ID_3");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_4_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_ad_cached", "Banner_ID_4");
        }
        else if (empty.Equals("YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID"))
        {
            incetiveVideoAdsLoaded1 = true;
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_cached", "Pro_cricket_IncentivizedVideo_1");
            DebugUtils.Log("Ads : Pro_cricket_IncentivizedVideo_1 onAdmAdLoadedEvent");
        }
        else if (empty.Equals("YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID"))
        {
            incetiveVideoAdsLoaded2 = true;
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_cached", "Pro_cricket_IncentivizedVideo_2");
            DebugUtils.Log("Ads : Pro_cricket_IncentivizedVideo_2 onAdmAdLoadedEvent");
        }
        
    }

    public void onAdmAdReadyBanner(System.String empty)
    {

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID")
            {

            }
            else
            {

            return;
            }
        }
    }

    /// <summary>
    /// Under ad removal only incentive video 1 sets the shared ready flag here, and video 2 does
    /// not; without removal any ready placement sets it.
    /// </summary>
    public void onAdmAdReadyInterstitial(System.String empty)
    {
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID")
            {

            }
            else
            {

            return;
            }
        }

        isInterstitialReady = true;
    }

    /// <summary>
    /// Unlike most callbacks here this one has no IsOnline check, so it runs while offline.
    /// Interstitial and banner ids only post an inter_error_no_network or banner_error_no_network
    /// event; the incentive ids also open the generic popup.
    /// </summary>
    public void onAdmErrorNoNetwork(System.String empty)
    {
        // With ad removal, only rewarded-video events go on to be processed.
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID")
            {

            }
            else
            {

            return;
            }
        }
        


        if (empty.Equals("YOUR_ADMOFI_GAME_LAUNCH_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Game Launch");
        }
        else if (empty.Equals("YOUR_ADMOFI_GAME_EXIT_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "game exit");
        }
        else if (empty.Equals("YOUR_ADMOFI_POST_MENU_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "post menu");
        }
        else if (empty.Equals("YOUR_ADMOFI_OVER_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Over Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Over Complete Quick Match");
        }
        else if (empty.Equals("YOUR_ADMOFI_INNINGS_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Innings Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_MATCH_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Match Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Back to Main Menu");
        }
        else if (empty.Equals(m_bannerAdUnitId))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_error_no_network", CGameFSM.Instance.CurrentState.m_stateEvent.ToString());
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_1_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_error_no_network", "Banner_ID_1");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_2_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_error_no_network", "Banner_ID_2");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_3_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_error_no_network", "Banner_ID_3");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_4_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_error_no_network", "Banner_ID_4");
        }
        else if (empty.Equals("YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_error_no_network", "Pro_cricket_IncentivizedVideo_1");
            // The popup page is handed to OnInternetConnectionLost through the callback, which
            // fills in the message.
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(OnInternetConnectionLost));
        }
        else if (empty.Equals("YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_error_no_network", "Pro_cricket_IncentivizedVideo_2");
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(OnInternetConnectionLost));
        }
    }

    /// <summary>
    /// Shared by onAdmErrorNoNetwork and onAdmNoAd, so both show the same not-connected message.
    /// The page is expected to be a CGenericPopupPage, because the as cast gives null for any other
    /// type; nothing is done when CGameFSM has no instance.
    /// </summary>
    public void OnInternetConnectionLost(CUIPage aPage)
    {
        if (CGameFSM.Instance != null)
        {
            
            CGenericPopupPage pageToShowPopUp = aPage as CGenericPopupPage;
            pageToShowPopUp.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error,"NO ADS", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
            // Clears any hint text left behind the error popup.
            CGameFSM.Instance.HideHintText();
        }
    }

    public void onAdmException(System.String empty)
    {
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID")
            {

            }
            else
            {

            return;
            }
        }
    }

    public void onAdmIllegalHttpStatusCode(System.String empty)
    {
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID")
            {

            }
            else
            {

            return;
            }
        }
    }

    /// <summary>
    /// Same placement-to-label mapping as onAdmAdLoaded, posting clicked events; it returns early
    /// while offline, so clicks reported with no connection are not recorded.
    /// </summary>
    public void onAdmAdClicked(System.String empty)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID")
            {

            }
            else
            {

            return;
            }
        }


        if (empty.Equals("YOUR_ADMOFI_GAME_LAUNCH_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Game Launch");
        }
        else if (empty.Equals("YOUR_ADMOFI_GAME_EXIT_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_clicked", "game exit");
        }
        else if (empty.Equals("YOUR_ADMOFI_POST_MENU_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_clicked", "post menu");
        }
        else if (empty.Equals("YOUR_ADMOFI_OVER_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Over Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Over Complete Quick Match");
        }
        else if (empty.Equals("YOUR_ADMOFI_INNINGS_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Innings Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_MATCH_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Match Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Back to Main Menu");
        }
        else if (empty.Equals(m_bannerAdUnitId))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_clicked", CGameFSM.Instance.CurrentState.m_stateEvent.ToString());
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_1_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_clicked", "Banner_ID_1");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_2_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_clicked", "Banner_ID_2");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_3_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_clicked", "Banner_ID_3");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_4_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_clicked", "Banner_ID_4");
        }
        else if (empty.Equals("YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_clicked", "Pro_cricket_IncentivizedVideo_1");
        }
        else if (empty.Equals("YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_clicked", "Pro_cricket_IncentivizedVideo_2");
        }

    }

    /// <summary>
    /// Any completed placement past the ad-removal gate clears isInterstitialReady, but only
    /// incentive video 1 grants a reward; completing video 2 only clears the flag.
    /// </summary>
    public void onAdmCompleted(System.String empty)
    {
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID")
            {

            }
            else
            {

            return;
            }
        }

        Debug.Log("Ads : onAdmCompletedEvent--" + empty);
        isInterstitialReady = false;

        if (empty.Equals("YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID"))
        {
            Debug.Log("----------onAdmCompletedEvent-----------");
            // int.Parse throws a FormatException when the promotional currency string is not a
            // whole number, which would stop the reward and everything after it. Example:
            // m_Currency "50" adds 50 dust, then the profile is saved through
            // UpdateCommonCollection.
            Singleton<CUserInventory>.Instance.UserProfile.AddDust(int.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency));
            Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);

            // Only one top bar is refreshed: the store page's while the FSM is in STORE_STATE,
            // otherwise the main menu's, so CMainMenuPage.Instance is expected to exist in every
            // other state.
            if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
            {
                CStorePage_new.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
                CStorePage_new.Instance.m_TopBarScriptScript.StartSilverAnimation();
                CStorePage_new.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone();
            }
            else
            {
                CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
                CMainMenuPage.Instance.m_TopBarScriptScript.StartSilverAnimation();
                CMainMenuPage.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone();
            }

            

            // The amount is reported with a leading plus, for example "+50", together with the
            // dust balance and player level read after the reward was added.
            Singleton<CDMOEventPost>.Instance.PostInAppCurrencyInfo("silver",
                                        "+"+CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency,
                                        "sell",
                                        "durable",
                                        "incent ad",
                                        "" + Singleton<CUserInventory>.Instance.UserProfile.Dust,
                                        "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 6, string.Empty, "1", string.Empty);
            return;
        }
    }

    /// <summary>
    /// Posts not-available events with the same mapping as the other callbacks; for the incentive
    /// ids it opens the same no-connection popup as onAdmErrorNoNetwork.
    /// </summary>
    public void onAdmNoAd(System.String empty)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {

            return;
        }

        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            if (empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID" || empty == "YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID")
            {

            }
            else
            {

            return;
            }
        }


        if (empty.Equals("YOUR_ADMOFI_GAME_LAUNCH_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Game Launch");
        }
        else if (empty.Equals("YOUR_ADMOFI_GAME_EXIT_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_not_available", "game exit");
        }
        else if (empty.Equals("YOUR_ADMOFI_POST_MENU_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_not_available", "post menu");
        }
        else if (empty.Equals("YOUR_ADMOFI_OVER_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Over Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_OVER_COMPLETE_QUICK_MATCH_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Over Complete Quick Match");
        }
        else if (empty.Equals("YOUR_ADMOFI_INNINGS_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Innings Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_MATCH_COMPLETE_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Match Complete");
        }
        else if (empty.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Back to Main Menu");
        }
        else if (empty.Equals(m_bannerAdUnitId))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_not_available", CGameFSM.Instance.CurrentState.m_stateEvent.ToString());
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_1_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_not_available", "Banner_ID_1");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_2_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_not_available", "Banner_ID_2");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_3_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_not_available", "Banner_ID_3");
        }
        else if (empty.Equals("YOUR_ADMOFI_BANNER_4_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("banner_not_available", "Banner_ID_4");
        }
        else if (empty.Equals("YOUR_ADMOFI_INCENTIVE_VIDEO_1_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_not_available", "Pro_cricket_IncentivizedVideo_1");
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(OnInternetConnectionLost));
        }
        else if (empty.Equals("YOUR_ADMOFI_INCENTIVE_VIDEO_2_ID"))
        {
            Singleton<CDMOEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_not_available", "Pro_cricket_IncentivizedVideo_2");
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(OnInternetConnectionLost));
        }
    }
    #endregion
    #region TimeSpentCalculation
    /// <summary>
    /// On pause it stores the pause time; on resume timeDiff is the pause length, and each
    /// start-time string that parses as a float is moved forward by it. timeSpent is written again
    /// for each string that parses, so the last one that parses (quick match, if set) decides its
    /// final value.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            // Relies on the pause branch having stored timeAppPause first; a resume with no
            // earlier pause measures from whatever value timeAppPause already held.
            CGameSettings.timeDiff = Time.realtimeSinceStartup - CGameSettings.timeAppPause;
            float lValTemp;
            if (float.TryParse(CGameSettings.startTimimg, out lValTemp))
            {
                // timeSpent is measured from the start time before it is shifted. Example: start
                // 100, pause at 160, resume at 200 gives timeDiff 40, timeSpent 100, and a new
                // start of 140.
                CGameSettings.timeSpent = Time.realtimeSinceStartup - lValTemp;
                lValTemp += CGameSettings.timeDiff;
                // Start times are kept as strings, so each one makes a round trip through float
                // parsing and ToString on every resume; a string that does not parse is left
                // unchanged.
                CGameSettings.startTimimg = lValTemp.ToString();
            }
            lValTemp = 0;
            if (float.TryParse(CGameSettings.WorldTourStartTimimg, out lValTemp))
            {
                CGameSettings.timeSpent = Time.realtimeSinceStartup - lValTemp;
                lValTemp += CGameSettings.timeDiff;
                CGameSettings.WorldTourStartTimimg = lValTemp.ToString();
            }
            lValTemp = 0;
            if (float.TryParse(CGameSettings.WorldCupStartTimimg, out lValTemp))
            {
                CGameSettings.timeSpent = Time.realtimeSinceStartup - lValTemp;
                lValTemp += CGameSettings.timeDiff;
                CGameSettings.WorldCupStartTimimg = lValTemp.ToString();
            }
            lValTemp = 0;
            if (float.TryParse(CGameSettings.QuickstartTimimg, out lValTemp))
            {
                CGameSettings.timeSpent = Time.realtimeSinceStartup - lValTemp;
                lValTemp += CGameSettings.timeDiff;
                CGameSettings.QuickstartTimimg = lValTemp.ToString();
            }
        }
        else
        {
            // Storing the pause moment lets the resume branch work out how long the app was
            // paused.
            CGameSettings.timeAppPause = Time.realtimeSinceStartup;
        }
    }
    #endregion

}
