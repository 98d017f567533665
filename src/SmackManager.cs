using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only the p1 flag; Start and Update do nothing.
/// </summary>
public class SmackManager : MonoBehaviour {

    //multiplayer only player identifier
    public bool p1;
   

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
