/*
 * Holds references to the hosted-games list panel and the lobby panel; its Start and Update do
 * nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

using Prototype.NetworkLobby;
using UnityEngine.Networking.Match;


public class SanjaysLobbyManager : MonoBehaviour {

    public RectTransform hostedGamesListPanel;
    public RectTransform lobbyPanel;

	// Use this for initialization
	void Start () {
	
    }
	
	void Update () {
	
	}
}
