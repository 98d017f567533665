/*
 * Multiplayer pickup: a player entering it switches to rifle mode, the spawner schedules the next
 * pickup, and this object returns to the pool.
 */
using UnityEngine;

public class PickUpMP : MonoBehaviour {
	
	public void OnTriggerEnter(Collider other){
		if (other.tag == "player")
		{
			print (other.name + " Entered PickUp");
			other.GetComponent<Fighter>().changeToRifleMode();
			print ("Changed to rifle mode");
			PickUpSpawnerMP.s_instance.prepareNextPickup();
			ObjectPool.instance.PoolObject(gameObject);
		}
	}
	
	void Start () {	
		
	}
	
	// Update is called once per frame
	void Update () {
		
}
	
}
