/*
 * Handles the single-player end of a fight. The HUD shows at Awake. A win or a death hides the HUD
 * and, three scaled seconds later, shows the death menu, which also serves as the win screen.
 * Retry reloads the current scene.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class singleplayerUI : MonoBehaviour {
    public GameObject HUD;
    public GameObject deathMenu;
    public Text finalText;

    // Use this for initialization
    void Awake()
    {
        HUD.SetActive(true);
        deathMenu.SetActive(false);
    }

    public void onRetry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // LoadScene completes on the next frame, so the flag is already cleared when the reloaded
        // scene starts.
        GameUtils.started = false;
    }

    public void onWin() {
        HUD.SetActive(false);
        this.finalText.text = "You Win";
        this.Invoke("delayedEndingSP", 3f);
    }
    public void onDeath()
    {
        if (HUD != null)
        {
            HUD.SetActive(false);
        }
        if (deathMenu != null)
        {
            this.Invoke("delayedEndingSP", 3f);
        }
    }

    public void delayedEndingSP () {
        deathMenu.SetActive(true);
    }
}
