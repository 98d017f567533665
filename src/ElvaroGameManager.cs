/*
 * Fans a player-array rebuild out to every client: the local call becomes a server Command, which
 * sends a ClientRpc so each client's PlayerCounter rebuilds its own list.
 */
using UnityEngine;
using UnityEngine.Networking;
using Prototype.NetworkLobby;

public class ElvaroGameManager : NetworkBehaviour {

    public void rebuildPlayerArray()
    {
        CmdBuildOnAllClients();
    }

    [Command]
    void CmdBuildOnAllClients()
    {
        // tell everyone to rebuild their player arrays
        RpcBuildPlayerArray();
    }

    [ClientRpc]
    void RpcBuildPlayerArray()
    {
        GameObject gameManager = GameObject.FindGameObjectWithTag("gm");
        gameManager.GetComponent<PlayerCounter>().rebuildPlayerArray();
    }
}
