/*
 * Lets the local player pick an opponent by tapping another player. A click casts a ray up to 100
 * units long. A hit on an object tagged "player" other than this one is sent to the server into a
 * SyncVar, whose hook sets the opponent on clients, while the local fighter is also set right
 * away. Opponents are found by GameObject name, which relies on each player's name being unique.
 */
using UnityEngine;

using UnityEngine.Networking;

public class TouchSetOpponent : NetworkBehaviour
{

    [SyncVar (hook = "onChangeOpponent")]
    public string newOpponent;


    void Update()
    {
        if(!isLocalPlayer) {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.transform.tag == "player")
                {
                    if (hit.transform.name == this.gameObject.name) {
                        return;
                    }
                    Debug.Log("You selected the " + hit.transform.name); // ensure you pick right object
                    this.CmdTellServerMyOpponent(hit.transform.name);
                    this.GetComponent<Fighter>().setMultiplayerOpponent(GameObject.Find(hit.transform.name));
                }
            }
        }


    }

    [Command]
    public void CmdTellServerMyOpponent(string opponentName) {
        newOpponent = opponentName;
    }

    [Client]
    void onChangeOpponent(string opponentName) {
        this.GetComponent<Fighter>().setMultiplayerOpponent(GameObject.Find(opponentName));
    }
}
