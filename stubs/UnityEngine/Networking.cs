// Stand-in for Unity's networking, as on a host only: this machine runs the server and the local
// client, which share the objects, so a [Command] or [ClientRpc] method is a plain call. Nothing
// leaves the machine; a remote client's player and its commands come in through the host's entries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum NetworkDisconnection { LostConnection, Disconnected }
    public struct NetworkPlayer { }
}

namespace UnityEngine.Networking.Match
{
    public class MatchInfo { }
}

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ClientRpcAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ClientAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { public string hook; }

    public struct NetworkInstanceId
    {
        public uint Value;
        public NetworkInstanceId(uint value) { Value = value; }
        public override string ToString() { return Value.ToString(); }
    }

    public static class NetworkServer
    {
        internal static uint lastId;
        public static bool active { get; internal set; }

        /// <summary>The spawned object with this netId, if any.</summary>
        public static GameObject FindLocalObject(NetworkInstanceId netId)
        {
            NetworkIdentity found = Engine.Live<NetworkIdentity>().FirstOrDefault(i => i.netId.Value == netId.Value);
            return found == null ? null : found.gameObject;
        }
    }

    public class NetworkIdentity : MonoBehaviour
    {
        public NetworkInstanceId netId { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
        public bool isServer { get { return NetworkServer.active; } }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        object[] synced;

        NetworkIdentity identity { get { return GetComponent<NetworkIdentity>(); } }
        public bool isLocalPlayer { get { return identity != null && identity.isLocalPlayer; } }
        public bool isServer { get { return identity != null && identity.isServer; } }
        public NetworkInstanceId netId { get { return identity == null ? new NetworkInstanceId() : identity.netId; } }

        /// <summary>A hook for the player's scripts; the base has nothing to do.</summary>
        public virtual void OnStartLocalPlayer() { }

        static readonly Dictionary<Type, FieldInfo[]> hooks = new Dictionary<Type, FieldInfo[]>();

        FieldInfo[] hooked
        {
            get
            {
                FieldInfo[] fields;
                if (!hooks.TryGetValue(GetType(), out fields))
                    hooks[GetType()] = fields = GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(f => f.GetCustomAttribute<SyncVarAttribute>() != null && f.GetCustomAttribute<SyncVarAttribute>().hook != null).ToArray();
                return fields;
            }
        }

        internal override void Added()
        {
            base.Added();
            synced = hooked.Select(f => f.GetValue(this)).ToArray();
        }

        /// <summary>Calls the hook of each SyncVar whose value changed since the last look.</summary>
        internal void CheckSyncVars()
        {
            FieldInfo[] fields = hooked;
            for (int i = 0; i < fields.Length; i++)
            {
                object value = fields[i].GetValue(this);
                if (Equals(value, synced[i])) continue;
                synced[i] = value;
                Engine.Call(this, fields[i].GetCustomAttribute<SyncVarAttribute>().hook, value);
            }
        }
    }

    public class NetworkStartPosition : MonoBehaviour { }
    public class NetworkClient { }

    public class NetworkManager : MonoBehaviour
    {
        int nextStart;
        NetworkClient client;

        public static NetworkManager singleton;
        public GameObject playerPrefab;
        public string onlineScene = "";

        void Awake()
        {
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>Starts the server and the local client, loads the online scene and spawns the host's player there.</summary>
        public void StartHost()
        {
            NetworkServer.active = true;
            client = new NetworkClient();
            OnStartHost();
            OnStartClient(client);
            nextStart = 0;
            SceneManagement.SceneManager.LoadScene(onlineScene);
            SceneManagement.SceneManager.loaded = () => Spawn(true);
        }

        /// <summary>A remote client joined: its player is spawned here, not local.</summary>
        public GameObject AddRemotePlayer() { return Spawn(false); }

        GameObject Spawn(bool local)
        {
            List<NetworkStartPosition> starts = Engine.Live<NetworkStartPosition>();
            Transform start = starts.Count == 0 ? transform : starts[nextStart++ % starts.Count].transform;
            GameObject player = (GameObject)Instantiate(playerPrefab, start.position, start.rotation);
            NetworkIdentity identity = player.GetComponent<NetworkIdentity>();
            identity.netId = new NetworkInstanceId(++NetworkServer.lastId);
            identity.isLocalPlayer = local;
            if (local)
                foreach (NetworkBehaviour script in player.GetComponents<NetworkBehaviour>())
                    script.OnStartLocalPlayer();
            return player;
        }

        public void StopHost()
        {
            StopClient();
            NetworkServer.active = false;
        }

        public void StopClient()
        {
            if (client == null) return;
            client = null;
            OnStopClient();
        }

        /// <summary>Hooks for a game's manager; the base has nothing to do.</summary>
        public virtual void OnStartHost() { }
        public virtual void OnStartClient(NetworkClient client) { }
        public virtual void OnStopClient() { }
    }

    /// <summary>Finds games on the local network; here it only keeps whether it would broadcast.</summary>
    public class NetworkDiscovery : MonoBehaviour
    {
        bool initialized;
        public bool showGUI = true;
        public bool running { get; private set; }

        public bool Initialize() { return initialized = true; }
        public bool StartAsServer() { return running = initialized; }
        public void StopBroadcast() { running = false; }
    }

    public class MsgType
    {
        public const short Highest = 47;
    }

    public abstract class MessageBase
    {
        public abstract void Serialize(NetworkWriter writer);
        public abstract void Deserialize(NetworkReader reader);
    }

    /// <summary>Packed integers: seven bits a byte, low bits first, the high bit set while more follow.</summary>
    public class NetworkWriter
    {
        readonly List<byte> bytes = new List<byte>();

        public void WritePackedUInt32(uint value)
        {
            for (; value >= 0x80; value >>= 7) bytes.Add((byte)(value | 0x80));
            bytes.Add((byte)value);
        }

        public byte[] ToArray() { return bytes.ToArray(); }
    }

    public class NetworkReader
    {
        readonly byte[] bytes;
        int position;

        public NetworkReader(byte[] buffer) { bytes = buffer; }

        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = bytes[position++];
                value |= (uint)(b & 0x7f) << shift;
                if (b < 0x80) return value;
            }
        }
    }
}
