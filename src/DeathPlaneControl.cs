/*
 * Any collider entering this trigger ends the round: a root tagged player means death, anything
 * else a win.
 */
using UnityEngine;

public class DeathPlaneControl : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {

        if(other.transform.root.tag=="player")
        {
            Camera.main.GetComponent<singleplayerUI>().onDeath();
        }
        else
        {
            Camera.main.GetComponent<singleplayerUI>().onWin();
        }
        
    }
}
