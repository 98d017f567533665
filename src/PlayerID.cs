/*
 * Names each networked player from its netId, e.g. netId 3 gives "Player 3". The owning client
 * sends that name to the server, which stores it in a SyncVar replicated to all clients. The
 * client also renames its own GameObject, so lookups by name elsewhere find it.
 */
using UnityEngine.Networking;

public class PlayerID : NetworkBehaviour {


    [SyncVar]
    public string playerUniqueID;

    public override void OnStartLocalPlayer ()
    {
        // send player ID to server
        this.CmdSyncNameToAllClients(this.getUniqueName());

        // set this gameobject's name to it's player name
        this.setUniqueNameOnThisPlayer();
    }


	// Use this for initialization
	void Start () {

	}

	void Update () {

	}
	
	[Client]
    void setUniqueNameOnThisPlayer()
    {
        if (!isLocalPlayer)
        {
            this.gameObject.name = this.playerUniqueID;
        }
        else
        {
            this.gameObject.name = getUniqueName();
        }
    }

    string getUniqueName()
    {
        NetworkInstanceId netId = GetComponent<NetworkIdentity>().netId;
        return "Player " + netId.ToString() + "";
    }


    [Command]
    void CmdSyncNameToAllClients(string name)
    {
        playerUniqueID = name;
    }
}
