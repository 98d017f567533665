/*
 * Single-player pickup: a player entering it switches to rifle mode, the spawner schedules the
 * next pickup, and this object returns to the pool. In multiplayer it does nothing.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {

	public void OnTriggerEnter(Collider other){

        if (other.tag == "player")
        {
			print ("Entered PickUp");
			if(GameType.s_Instance.isSinglePlayer())
			{
				other.GetComponent<FighterSP>().changeToRifleMode();
				print ("Changed to rifle mode");
				PickUpSpawner.s_instance.prepareNextPickup();
				ObjectPool.instance.PoolObject(gameObject);
			}
        }
	}


	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
