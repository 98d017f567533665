/*
 * Tracks the multiplayer fighters tagged player: rebuildPlayerArray gathers them, renames them and
 * pairs opponents, and playerDied counts deaths and shows the winner three seconds after only one
 * fighter is left.
 */
using UnityEngine;

using UnityEngine.Networking;

public class PlayerCounter : MonoBehaviour {

    public int numPlayers;
    public GameObject[] players;

    public int numDeadPlayers;

    public ElvaroUIController uiController;

    string winnerName = "---MATCH--DRAW---";

    public static PlayerCounter s_instance;

    private void Start()
    {
        s_instance = this;
    }

    private void showMatchEndBanner()
    {
        uiController.multiplayerEnding(winnerName);
    }

	public void playerDied()
    {
        ++numDeadPlayers;
        // Fires only when the death count is exactly one less than the number of players, for
        // example on the third death among four; if no living fighter is found, the draw text
        // stays.
        if(numDeadPlayers == (players.Length - 1))
        {
            foreach (GameObject player in players)
            {
                if( ! player.GetComponent<Fighter>().dead)
                {
                    winnerName = "Winner is " + player.GetComponent<Fighter>().fighterName + "!";
                    break;
                }
            }

            Invoke("showMatchEndBanner", 3f);
        }
    }

    public void rebuildPlayerArray()
    {
        print("new player entered, rebuilding player array.");
        players = GameObject.FindGameObjectsWithTag("player");

        numPlayers = players.GetLength(0);

        assignGameObjectNames();
        assignOpponents();
    }

    void assignGameObjectNames()
    {
        foreach(GameObject player in players)
        {
            player.name = player.GetComponent<Fighter>().gameObjectName;
        }
    }

    void assignOpponents()
    {
        if(numPlayers > 1)
        {
            players[0].GetComponent<Fighter>().setMultiplayerOpponent(players[1]);
            // Pairs fighters in array order: players[0] faces players[1] and each later one faces
            // the one before, so with three fighters, 0 and 1 face each other and 2 faces 1.
            for(int i = 1; i < players.Length; i++)
            {
                players[i].GetComponent<Fighter>().setMultiplayerOpponent(players[i-1]);
            }
        }
    }


}
