/*
 * Closes the info screen by deactivating its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoScreen : MonoBehaviour {


    public GameObject infoScreen;

    public void done()
    {
        infoScreen.SetActive(false);
    }
}
