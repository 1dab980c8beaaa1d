/*
 * Button handlers for the multiplayer lobby, each passing the networking work to
 * MultiPlayerNetworkManager.Instance.
 */
using UnityEngine;

public class CMultiplayerLobbyPage : CUIPage {

	public UIButton m_connectToHost;
	// Use this for initialization
	void Start () {
	}

	public void onHostAMatchClick()
	{
		MultiPlayerNetworkManager.Instance.StartServer();
		// Scene index 4 in the build list starts loading in the background while the FSM switches
		// to gameplay.
		Application.LoadLevelAsync( 4 );
		GameFSM.GameUIManager.ChangeGameFSMStateTo(CGameState.StateEvents.GAMEPLAY_STATE);
	}

	public void onRefreshHostListClick()
	{
		MultiPlayerNetworkManager.Instance.RefreshHostList();
	}

	public void onConnectClick()
	{
		MultiPlayerNetworkManager.Instance.ConnectToHost();
		GameFSM.GameUIManager.ChangeGameFSMStateTo(CGameState.StateEvents.GAMEPLAY_STATE);
	}
}
