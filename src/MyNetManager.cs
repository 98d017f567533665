/*
 * Extends the network manager to tie LAN discovery to the session: a host starts broadcasting, a
 * client hides the discovery GUI, and stopping the client stops broadcasting and shows the GUI
 * again. MsgTypes defines one custom message that carries a controller id and a prefab index.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MyNetManager : NetworkManager {

    public NetworkDiscovery discovery;

    public override void OnStartHost()
    {
        discovery.Initialize();
        discovery.StartAsServer();
    }

    public override void OnStartClient(NetworkClient client)
    {
        discovery.showGUI = false;
    }

    public override void OnStopClient()
    {
        discovery.StopBroadcast();
        discovery.showGUI = true;
    }

}

public class MsgTypes
{
    public const short PlayerPrefab = MsgType.Highest + 1;

    public class PlayerPrefabMsg : MessageBase
    {
        public short controllerID;
        public short prefabIndex;

        public override void Serialize(NetworkWriter writer)
        {
            writer.WritePackedUInt32((uint)controllerID);
            writer.WritePackedUInt32((uint)prefabIndex);
        }

        public override void Deserialize(NetworkReader reader)
        {
            // Fields must be read in the same order Serialize wrote them.
            controllerID = (short)reader.ReadPackedUInt32();
            prefabIndex = (short)reader.ReadPackedUInt32();
        }
    }
}
