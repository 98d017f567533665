/*
 * Play button handler that loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class gamemenucontrol : MonoBehaviour {
    public Canvas mainMenu;
    public void onPlay()
    {
        SceneManager.LoadScene(1);
    }
}
