using System.Collections;
using UnityEngine;

/// <summary>
/// The match loading (LOADING_STATE). The game never moves to it: the scene loader
/// (CSceneLoadingHandler) fetches it to load the match's stadium scene (LoadGameScene) and to report
/// that the match scenes and their pages are ready (AfterLoadingComplete). The state the loader moved
/// the machine to while loading (TransitionTo(event, true)) is entered then.
/// </summary>
public class CLoadingState : CGameState
{
	#region constants

	/// <summary>
	/// The tag of the stadium scene's root objects (the loader destroys them by it on the way back to
	/// the menu).
	/// </summary>
	private const string GAME_SCENE_TAG = "GameScene";

	#endregion

	#region Public Functions

	/// <summary>
	/// Loads the stadium scene beside the scenes already loaded. Between the innings the stadium
	/// stays, so it is loaded only when it is not there.
	/// </summary>
	public IEnumerator LoadGameScene()
	{
		if (GameObject.FindGameObjectWithTag(GAME_SCENE_TAG) != null)
		{
			DebugUtils.Log("CLoadingState : the stadium scene is already loaded", 1, DebugCategory.ALL);
			yield break;
		}

		AsyncOperation l_LoadOperation = Application.LoadLevelAdditiveAsync((int)CGameSettings.EGameScenes.GameScene_00);
		while (!l_LoadOperation.isDone)
		{
			yield return null;
		}
	}

	/// <summary>
	/// The match scenes are in: the user is in the game, and the state waiting for the load is
	/// entered.
	/// </summary>
	public void AfterLoadingComplete()
	{
		CGameSettings.IsUserInGame = true;
		m_GameFSM.EnterStateAfterLoading();
	}

	#endregion
}
