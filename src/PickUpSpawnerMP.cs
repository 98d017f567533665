using UnityEngine;
using UnityEngine.Networking;

public class PickUpSpawnerMP : NetworkBehaviour
{
    /// <summary>
    /// Attach this to an empty object which contains one or more empty GameObjects as its children.
    /// </summary>
    public Transform[] spawnPoints;
    [Tooltip("Specify the number of seconds after which new pick-up shall be spawned.")]
    public int spawnAfterSeconds = 60;

    //gets referenced by other scripts
    public static PickUpSpawnerMP s_instance;
    [Tooltip("The prefab object to spawn as a pick-up.")]
    public string pickUpPrefabName = "";

    Vector3 spawnPosition;

    // Use this for initialization
    void Start()
    {
        s_instance = this;
        // Only the server schedules spawns, so the random point is chosen in one place.
        if (isServer)
        {
            Invoke("spawnPickup", spawnAfterSeconds);
        }
    }

    /// <summary>
    /// Call this method if the spawned pick-up is destroyed i.e. when it's picked by one of the fighters.
    /// It tells the Spawner to start spawning one more pick-up.
    /// </summary>
    public void prepareNextPickup()
    {
        CmdPrepareNextPickup();
    }

  /// <summary>
  /// This runs on the server, and UNet only sends Commands from an object the calling client has
  /// authority over.
  /// </summary>
  [Command]
    void CmdPrepareNextPickup()
    {
        Invoke("spawnPickup", spawnAfterSeconds);
    }

    /// <summary>
    /// Every client, the host included, gets the same position, so all of them show the pick-up at
    /// one spot.
    /// </summary>
    [ClientRpc]
    void RpcSpawnPickup(Vector3 commonPosition)
    {
        print("rpcspawnpickup called");
        GameObject pickUp = ObjectPool.instance.GetObjectForType(pickUpPrefabName, false);
        pickUp.transform.position = commonPosition;
    }
    void spawnPickup()
    {
        // The point is drawn once and sent in the RPC, because points picked separately by each
        // client would not match.
        spawnPosition = spawnPoints[Random.Range(0, spawnPoints.Length)].position;

        if (isServer)
        {
            RpcSpawnPickup(spawnPosition);
        }
    }



}
