/*
 * Caches the Fighter on the same GameObject at Start; Update does nothing.
 */
using UnityEngine.Networking;

public class PunchSyncr : NetworkBehaviour {

    public Fighter fighterComponent;

	// Use this for initialization
	void Start () {
        fighterComponent = this.GetComponent<Fighter>();
	}

	void Update () {

	}
	
}
