using UnityEngine;
using Prototype.NetworkLobby;

/// <summary>
/// Lives in the lobby and holds the fighters that a single-player match spawns.
/// </summary>
public class SinglePlayerStarter : MonoBehaviour {

    public static SinglePlayerStarter s_Instance;

    public GameObject player1Prefab;
    public GameObject player2Prefab;
    public LobbyManager lobbyManager;

    void Awake () {
        s_Instance = this;
    }
}
