// Stand-in for Unity's legacy networking (Network, MasterServer, NetworkView, RPC): in process only. This
// process is both the server and its one client; messages and RPCs reach the scripts of this process.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RPCMode { Others = 1, All = 2, AllBuffered = 6 }
    public enum MasterServerEvent { RegistrationFailedNoServer = 2, RegistrationSucceeded, HostListReceived }
    public enum NetworkConnectionError { NoError = 0, CreateSocketOrThreadFailure = -1 }

    public struct NetworkPlayer
    {
        internal int m_Index;
        public override string ToString() { return m_Index.ToString(); }
    }

    public class HostData
    {
        public string gameType, gameName;
        public int port;
    }

    public static class Network
    {
        static readonly List<NetworkPlayer> s_Connections = new List<NetworkPlayer>();
        public static bool isServer { get; private set; }
        public static NetworkPlayer[] connections { get { return s_Connections.ToArray(); } }
        internal static int s_Port;

        public static bool HavePublicAddress() { return false; }
        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            isServer = true;
            s_Port = listenPort;
            Engine.Post(() => Engine.SendApplicationMessage("OnServerInitialized"));
            return NetworkConnectionError.NoError;
        }
        public static NetworkConnectionError Connect(HostData host)
        {
            if (!isServer || host.port != s_Port) return NetworkConnectionError.CreateSocketOrThreadFailure;
            NetworkPlayer player = new NetworkPlayer { m_Index = s_Connections.Count + 1 };
            s_Connections.Add(player);
            Engine.Post(() => Engine.SendApplicationMessage("OnConnectedToServer"));
            Engine.Post(() => Engine.SendApplicationMessage("OnPlayerConnected", player));
            return NetworkConnectionError.NoError;
        }
        public static void Disconnect()
        {
            isServer = false;
            s_Connections.Clear();
            MasterServer.s_Hosts.Clear();
        }
    }

    public static class MasterServer
    {
        internal static readonly List<HostData> s_Hosts = new List<HostData>();
        static string s_Requested;

        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            bool ok = Network.isServer;
            if (ok) s_Hosts.Add(new HostData { gameType = gameTypeName, gameName = gameName, port = Network.s_Port });
            Engine.Post(() => Engine.SendApplicationMessage("OnMasterServerEvent", ok ? MasterServerEvent.RegistrationSucceeded : MasterServerEvent.RegistrationFailedNoServer));
        }
        public static void RequestHostList(string gameTypeName)
        {
            s_Requested = gameTypeName;
            Engine.Post(() => Engine.SendApplicationMessage("OnMasterServerEvent", MasterServerEvent.HostListReceived));
        }
        public static HostData[] PollHostList() { return s_Hosts.Where(h => h.gameType == s_Requested).ToArray(); }
    }

    public class NetworkView : Behaviour
    {
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            // Others still runs the method on this process's own scripts here once any connection
            // exists, unlike Unity, where Others leaves out the sender.
            bool toSelf = mode == RPCMode.All || mode == RPCMode.AllBuffered || Network.connections.Length > 0;
            if (!toSelf) return;
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>()) Engine.Call(mb, name, args ?? new object[0], false);
        }
    }
}
