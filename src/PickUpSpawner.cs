using UnityEngine;

public class PickUpSpawner : MonoBehaviour {
    /// <summary>
    /// Attach this to an empty object which contains one or more empty GameObjects as its children.
    /// </summary>
    public Transform[] spawnPoints;
    [Tooltip("Specify the number of seconds after which new pick-up shall be spawned.")]
    public int spawnAfterSeconds = 60;

    //gets referenced by other scripts
    public static PickUpSpawner s_instance;
    [Tooltip("The prefab object to spawn as a pick-up.")]
    public string pickUpPrefabName = "";

    // Use this for initialization
    void Start () {
        s_instance = this;
        // Only one spawn is queued here; the next one waits for prepareNextPickup.
        Invoke("spawnPickup", spawnAfterSeconds);
    }

    /// <summary>
    /// Call this method if the spawned pick-up is destroyed i.e. when it's picked by one of the fighters.
    /// It tells the Spawner to start spawning one more pick-up.
    /// </summary>
    public void prepareNextPickup()
    {
        // Each call queues another spawn, so two calls give two pick-ups.
        Invoke("spawnPickup", spawnAfterSeconds);
    }

    //Spawns pick-up at random spawnPoints
    void spawnPickup()
    {
        
        // The pick-up is taken from the pool by prefab name, and spawnPoints must hold at least
        // one point.
        GameObject pickUp = ObjectPool.instance.GetObjectForType(pickUpPrefabName, false);
        pickUp.transform.position = spawnPoints[Random.Range(0,spawnPoints.Length)].position;
    }



}
