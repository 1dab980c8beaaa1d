/*
 * Loading-screen UI page that tags itself with the SCENE_LOADING page id after base
 * initialization.
 */
using UnityEngine;

public class CSceneLoadingPage : CUIPage
{

	public override void Initialize ()
	{
		base.Initialize ();
		m_PageId = EUIPageId.SCENE_LOADING;
	}
}
