/*
 * Holds the chosen game mode, single or multiplayer, and publishes the component as s_Instance in
 * both OnEnable and Start, so the last one enabled or started wins.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Networking;

public class GameType : MonoBehaviour
{
    public enum types
    {
        SINGLEPLAYER,
        MULTIPLAYER
    }

    public static GameType s_Instance;

    public types gameType = types.MULTIPLAYER;

    public void OnEnable()
    {
        s_Instance = this;
    }

    public bool isSinglePlayer(){
        if(gameType == types.SINGLEPLAYER)
        {
            return true;
        }
        return false;
    }

    void Start(){
        s_Instance = this;
    }
}
