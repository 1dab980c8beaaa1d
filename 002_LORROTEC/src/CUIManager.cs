using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides the pages of the loaded UI scenes. One object for the whole run, kept across the
/// scenes (the pages of each UI scene register with it as they load and leave it when their scene goes);
/// CGameManager starts it and drives its updates, and it drives the updates of the pages that are up.
///
/// Book keeping:
/// - AvailableUIPageDictionary: every page loaded, by id. A page enters it in its Awake and leaves it
///   when destroyed (CUIPage). Loaded pages stay hidden until added.
/// - ActiveUIPageDictionary: the pages that are up. AddPage shows a page and enters it, RemovePage
///   hides it and takes it out, HideAllPages empties it. Only these pages are updated, and only they
///   are returned by GetPageByEnum.
/// - FallBackPageDictionary: pages asked for (AddPage) before they were loaded, with the callback
///   they were asked with. Such a request falls back to waiting: it is served as soon as the page is
///   loaded (checked each update and after ReadyInstantiationForAllPages), and dropped by a
///   RemovePage of the same id or when a page of that id is destroyed.
/// A page is built (CUIPage.InstantiatePage) the first time it is added, before it is shown, so that it is
/// built from the data loaded by then (the order CUITester mirrors: build, show, start, report loaded).
/// </summary>
public class CUIManager : CObjectBehaviourSingleton<CUIManager>
{
	#region Members
	/// <summary>Every loaded page by id.</summary>
	public Dictionary<CUIPage.EUIPageId, CUIPage> AvailableUIPageDictionary = new Dictionary<CUIPage.EUIPageId, CUIPage>();
	/// <summary>The pages that are up, by id.</summary>
	public Dictionary<CUIPage.EUIPageId, CUIPage> ActiveUIPageDictionary = new Dictionary<CUIPage.EUIPageId, CUIPage>();
	/// <summary>The pages asked for before they were loaded, with the callback to run when they are shown.</summary>
	public Dictionary<CUIPage.EUIPageId, CUIPage.OnDownloadCompleteCallBack> FallBackPageDictionary = new Dictionary<CUIPage.EUIPageId, CUIPage.OnDownloadCompleteCallBack>();

	/// <summary>
	/// Where the next hidden page goes: CUIPage.HidePage moves it 5000 further out before placing the
	/// page there on all three axes, so that hidden pages never overlap.
	/// </summary>
	public float HideDepth = 0f;
	#endregion

	#region Pages
	/// <summary>
	/// Puts a page up: builds it the first time, shows it, enters it among the active pages, starts it if it is not running,
	/// then reports it loaded (CUIPage.DownloadingComplete runs a_CallBack with the page and tells
	/// CGameFSM). Adding a page that is up shows it again and runs the new callback. A page not loaded
	/// yet is put up when it is (FallBackPageDictionary).
	/// </summary>
	public void AddPage(CUIPage.EUIPageId a_PageId, CUIPage.OnDownloadCompleteCallBack a_CallBack = null)
	{
		CUIPage aPage;
		if (!AvailableUIPageDictionary.TryGetValue(a_PageId, out aPage) || aPage == null)
		{
			FallBackPageDictionary[a_PageId] = a_CallBack;
			DebugUtils.Log("CUIManager: " + a_PageId + " is not loaded, it will be added when it is", (int)DebugLev.WARNING, DebugCategory.ALL);
			return;
		}

		FallBackPageDictionary.Remove(a_PageId);
		aPage.InstantiatePage();

		aPage.callBack = a_CallBack;
		aPage.ShowPage();
		ActiveUIPageDictionary[a_PageId] = aPage;
		aPage.DoStart();
		DebugUtils.Log("CUIManager: added " + a_PageId, (int)DebugLev.TRACE, DebugCategory.ALL);
		aPage.DownloadingComplete();
	}

	/// <summary>
	/// Takes a page down: hides it, takes it out of the active pages and stops it. A request for it
	/// that is still waiting for the page to load is dropped.
	/// </summary>
	public void RemovePage(CUIPage.EUIPageId a_PageId)
	{
		FallBackPageDictionary.Remove(a_PageId);

		CUIPage aPage;
		if (!ActiveUIPageDictionary.TryGetValue(a_PageId, out aPage))
		{
			DebugUtils.Log("CUIManager: " + a_PageId + " is not up, nothing to remove", (int)DebugLev.TRACE, DebugCategory.ALL);
			return;
		}

		ActiveUIPageDictionary.Remove(a_PageId);
		if (aPage != null)
		{
			aPage.HidePage();
			aPage.DoStop();
		}
		DebugUtils.Log("CUIManager: removed " + a_PageId, (int)DebugLev.TRACE, DebugCategory.ALL);
	}

	/// <summary>The page a_PageId if it is up, else null.</summary>
	public CUIPage GetPageByEnum(CUIPage.EUIPageId a_PageId)
	{
		CUIPage aPage;
		if (ActiveUIPageDictionary.TryGetValue(a_PageId, out aPage) && aPage != null)
		{
			return aPage;
		}
		return null;
	}

	/// <summary>True while the page a_PageId is up.</summary>
	public bool IsPageActive(CUIPage.EUIPageId a_PageId)
	{
		return GetPageByEnum(a_PageId) != null;
	}

	/// <summary>
	/// Hides every loaded page and stops the ones that run, so that none is up (used while a scene
	/// loads: a UI scene's pages arrive in place and are put away until added). Waiting requests stay.
	/// </summary>
	public void HideAllPages()
	{
		foreach (CUIPage aPage in new List<CUIPage>(AvailableUIPageDictionary.Values))
		{
			if (aPage != null)
			{
				aPage.HidePage();
				aPage.DoStop();
			}
		}
		ActiveUIPageDictionary.Clear();
	}

	/// <summary>
	/// Readies the pages of a scene just loaded: waits a frame, so that every page has registered, then
	/// puts up the pages that were asked for before they were loaded.
	/// </summary>
	public IEnumerator ReadyInstantiationForAllPages()
	{
		yield return null;
		ServeFallBackPages();
	}
	#endregion

	#region Game state
	/// <summary>Moves the game to the state of a_StateEvent (a page's request).</summary>
	public void ChangeGameFSMStateTo(CGameState.StateEvents a_StateEvent)
	{
		CGameFSM.Instance.TransitionTo(a_StateEvent);
	}
	#endregion

	#region Updates
	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		ServeFallBackPages();
		foreach (CUIPage aPage in GetActivePages())
		{
			if (IsUp(aPage))
			{
				aPage.GameUpdate(a_fDeltaTime);
			}
		}
	}

	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		foreach (CUIPage aPage in GetActivePages())
		{
			if (IsUp(aPage))
			{
				aPage.LateGameUpdate(a_fDeltaTime);
			}
		}
	}

	protected override void OnFixGameUpdate(float a_fDeltaTime)
	{
		base.OnFixGameUpdate(a_fDeltaTime);
		foreach (CUIPage aPage in GetActivePages())
		{
			if (IsUp(aPage))
			{
				aPage.FixGameUpdate(a_fDeltaTime);
			}
		}
	}
	#endregion

	#region Private Methods
	// A copy of the pages that are up, so that a page may add or remove pages while it is updated.
	private List<CUIPage> GetActivePages()
	{
		return new List<CUIPage>(ActiveUIPageDictionary.Values);
	}

	// True while a_Page is up; a page taken down by an earlier one in the same update pass is skipped.
	private bool IsUp(CUIPage a_Page)
	{
		CUIPage aActivePage;
		return a_Page != null && ActiveUIPageDictionary.TryGetValue(a_Page.m_PageId, out aActivePage) && aActivePage == a_Page;
	}

	// Puts up the waiting pages that are loaded now.
	private void ServeFallBackPages()
	{
		if (FallBackPageDictionary.Count == 0)
		{
			return;
		}

		List<CUIPage.EUIPageId> aLoaded = new List<CUIPage.EUIPageId>();
		foreach (CUIPage.EUIPageId aPageId in FallBackPageDictionary.Keys)
		{
			CUIPage aPage;
			if (AvailableUIPageDictionary.TryGetValue(aPageId, out aPage) && aPage != null)
			{
				aLoaded.Add(aPageId);
			}
		}

		foreach (CUIPage.EUIPageId aPageId in aLoaded)
		{
			CUIPage.OnDownloadCompleteCallBack aCallBack;
			// An earlier page's callback may have removed this request.
			if (FallBackPageDictionary.TryGetValue(aPageId, out aCallBack))
			{
				AddPage(aPageId, aCallBack);
			}
		}
	}
	#endregion
}
