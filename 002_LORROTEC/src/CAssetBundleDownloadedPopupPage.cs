/*
 * Shows download progress for essential asset bundles in a popup and mirrors it to the scene
 * loading bar. Each frame, Update maps the current bundle index into the 30%–100% range, sets both
 * bars, and shows the value as a percentage rounded up to a multiple of 5. A banner ad is created
 * for this page in Initialize and removed in OnStop.
 */
using UnityEngine;



public class CAssetBundleDownloadedPopupPage : CUIPage {

	public UIProgressBar m_DownloadProgressBar;
	public UILabel m_DownloadLable;
	public static float m_DownloadPercentage;
	public static float m_Percentage;

	public static string m_Action = "Checking";

	public static int m_TotalAssetBundleCount;
	public static int m_DownloadedAssetBundleCount;
	public static int m_TotalEssAssetBundleCount;
	public static int m_DownloadedEssAssetBundleCount;

	private float provalue = 0f;

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP;
		DebugUtils.Log("CAssetBundleDownloadedPopupPage", 0, DebugCategory.ALL);
		CAdsManager.m_Instance.CreateBanner("YOUR_BANNER_AD_ID",m_PageId.ToString());
	}

					
	void Update()
	{
		// The label stays hidden until at least one bundle has been downloaded.
		if (m_DownloadedAssetBundleCount > 0)
		{
			m_DownloadLable.gameObject.SetActive(true);
		}
		if(VersionData.Instance.EssAssestBundlesInfo!=null){
			provalue=1;
			// Updates stop once m_Percentage reaches 1.
			if(m_Percentage<provalue)
			{
			 
				// The first 30% is kept for earlier steps; for example, index 1 of 3 bundles gives
				// 0.3 + 0.7 × 1/3 ≈ 0.533.
				m_Percentage = 0.3f + 0.7f * ((float)VersionData.CurrentEssAssetBundleIndex / VersionData.Instance.EssAssestBundlesInfo.Count);
				m_DownloadProgressBar.value = m_Percentage;		
	      		MBSingleton<CSceneLoadingHandler>.Instance.progressBar.value = m_Percentage;
				// Rounded up to a multiple of 5 for display, so 0.533 becomes 53 and then 55%.
				int t_Percent = (int)(m_DownloadProgressBar.value * 100f);
				if(t_Percent%5 == 0)
				{}
				else
				{
					t_Percent+= 5 - (t_Percent%5);
				}
				m_DownloadLable.text = t_Percent + "%";
			}
		}
		
	}
	
	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
	}

	protected override void OnStop()
	{
		base.OnStop ();
		CAdsManager.m_Instance.DestroyBanner();
	}
}
