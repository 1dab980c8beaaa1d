/*
 * Wraps Unity's legacy Network and MasterServer APIs for a two-player match: a host starts and
 * registers a server, a client requests the host list and connects to its first entry, and RPCs
 * end the match or pass a token between peers. Host lookup is asynchronous: RefreshHostList only
 * sends the request, OnMasterServerEvent stores the reply in hostList, and ConnectToHost reads
 * that stored list.
 */
using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

public class MultiPlayerNetworkManager : MonoBehaviour
{
	const string typeName = "CRane_Network_Tutorial";
	const string gameName = "Network Game";
	const string gameDescription = "This game demonstrate networking in unity3d.";
	
	private HostData[] hostList;
	public static MultiPlayerNetworkManager Instance;
	static Dictionary<string,int> kp;
	private int numOfPlayers = 2;
	
	void Start()
	{
		// Instance stays null until this Start runs, so the lobby page's calls need this object to
		// have started first.
		Instance = this;
	}

	public void StartServer()
	{
		// Uses port 25000, and NAT punchthrough only when this machine has no public address.
		Network.InitializeServer(numOfPlayers, 25000, 
			!Network.HavePublicAddress());
		
		MasterServer.RegisterHost(typeName, gameName, gameDescription);
	}

	public void RefreshHostList()
	{
		// With numOfPlayers at 2, no request is sent once two connections exist.
		if(Network.connections.Length < numOfPlayers)
		{
			MasterServer.RequestHostList(typeName);
		}
		else
		{
			CLog.Println("Room is full !!!");
		}
	}

	public void ConnectToHost()
	{	
		for(int i=0; hostList != null && i< hostList.Length; i++)
		{
			CLog.Println("Length: " + hostList.Length + ", name: " + hostList[i].gameName);
		}
		if(hostList != null && hostList.Length > 0)
		{
			Network.Connect(hostList[0]);
		}
		else
		{
			CLog.Caution("Host is not created!");
		}
	}

	#region CRPC
	public void ExitGame()
	{
		// RPCMode.All also runs OnExitGame on this peer.
		networkView.RPC ("OnExitGame", RPCMode.All, null);
	}
	#endregion
		

	#region GUI Event
	void OnServerInitialized()
	{
		CLog.Println("Server Init Successfully");
	}

	void OnConnectedToServer()
	{
		CLog.Println("Connected to Server Successfully");
	}

	void OnMasterServerEvent(MasterServerEvent msEvent)
	{
		switch(msEvent)
		{
		case MasterServerEvent.RegistrationSucceeded:
			CLog.Println("Server Registerd!");
			break;
		case MasterServerEvent.HostListReceived:
			hostList = MasterServer.PollHostList();
			CLog.Println("number of host: " + hostList.Length);
			break;
		}
	}

	void OnPlayerConnected(NetworkPlayer networkPlayer)
	{
		CLog.Println("connected: " + networkPlayer);
	}
	#endregion

	#region Server Client. token handover
	public void HandoverToken(string msg)
	{
		CLog.Println("HandoverToken...");
		// RPCMode.Others leaves out the sender.
		networkView.RPC("TokenHandover", RPCMode.Others, msg);
	}

	[RPC]
	public void OnExitGame()
	{
		Destroy(GameObject.FindGameObjectWithTag(CGameSettings.EGameScenes.GameScene_00.ToString()));
		CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
		Network.Disconnect();
	}

	[RPC]
	public void TokenHandover(string msg)
	{
		// Both known tokens only log, and any other string is ignored.
		switch(msg)
		{
			case "bowl": 
				CLog.Println("[RPC]  HandoverToken...");
				break;
			case "bat": 
				CLog.Println("[RPC]  HandoverToken...");
				break;
			default: break;
		}
	}
	#endregion
}
