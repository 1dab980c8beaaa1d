using UnityEngine;

/// <summary>
/// The first state of the game's machine (NETWORK_LOADING), entered from CGameFSM.Start while the
/// start-up loads the master data, the asset bundles and the user's data. It shows the game's loading
/// page; the data chain (CGameFSM.ProCricketInitialize) ends in CGameFSM.AllDataRetrive, which removes
/// that page and takes the game to its first screen. Leaving the state ends the scene switch that
/// brought the base scene in from the splash: the scene-loading overlay comes down then.
/// </summary>
public class CNetworkLoadingState : CGameState
{
	#region Public Functions

	/// <summary>
	/// CGameFSM.Start sets ignorecalls and skipStadiumdownload before this runs, so the stadium
	/// download starts here only when the start did not skip it.
	/// </summary>
	public override void OnEnter()
	{
		base.OnEnter();
		m_GameFSM.IsComingFromNetworkLoading = true;
		UIManager.AddPage(CUIPage.EUIPageId.GameLoading);

		if (!CGameFSM.skipStadiumdownload)
		{
			StartCoroutine(m_GameFSM.downloadStadium());
		}
	}

	public override void OnExit()
	{
		base.OnExit();
		UIManager.RemovePage(CUIPage.EUIPageId.GameLoading);

		// The splash loader leaves the loading scene up (and back presses ignored) until the game
		// has loaded; the first screen after loading takes over from it.
		CSceneLoadingHandler l_SceneLoadingHandler = MBSingleton<CSceneLoadingHandler>.Instance;
		if (l_SceneLoadingHandler.IsSceneSwitching)
		{
			l_SceneLoadingHandler.DeletionOfLoadingScene();
		}
	}

	#endregion
}
