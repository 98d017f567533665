// Stand-in for the network lobby sample's manager: it returns to the lobby scene and leaves games.
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace Prototype.NetworkLobby
{
    public class LobbyManager : MonoBehaviour
    {
        public static LobbyManager s_Singleton;
        public string lobbyScene = "lobby";

        void Awake()
        {
            s_Singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public void SendReturnToLobby() { SceneManager.LoadScene(lobbyScene); }

        /// <summary>Stops the host that runs, if any.</summary>
        public void SimpleBackClbk()
        {
            if (NetworkServer.active) NetworkManager.singleton.StopHost();
        }
    }
}
