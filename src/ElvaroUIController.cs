/*
 * Connects the fight screen to whichever fighters are in play. Buttons route input to the local
 * fighter, which is a Fighter in multiplayer or a FighterSP once a setPlayer1SP or setPlayer2SP
 * call switches uiMode to single player. The setPlayer methods record each fighter's display name,
 * GameObject name and camera target. setHealth and setSmackSlider later compare against those
 * GameObject names to decide which side's slider to move. Pause, lobby and menu buttons manage
 * Time.timeScale and scene changes, and the static s_instance gives other scripts access once
 * Start has run.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Prototype.NetworkLobby;
using UnityEngine.Networking.Match;

public class ElvaroUIController : MonoBehaviour
{
    public enum mode
    {
        SINGLEPLAYER,
        MULTIPLAYER
    }
    /// <summary>
    /// Defaults to multiplayer; only setModeSP changes it, and nothing here switches it back.
    /// </summary>
    public mode uiMode = mode.MULTIPLAYER;

    public BannerController startBanner;
    public BannerController smackBanner;
    public AudioClip smackAudio;
    public AudioClip smackPunchesAudio;


    public Fighter player1;
    public Fighter player2;


    public FighterSP player1SP;
    public FighterSP player2SP;

    public SanjaysBattleCameraMultiplayer battleCamera;
    public SanjaysBattleCamera battleCameraSP;

    [Header("GUN UI")]
    public GameObject[] UisToDisable;
    public GameObject gunControls;




    [Header("UI Elements")]

    public Text player1Name;

    [Header("UI Elements")]
    public Text player2Name;
    public Slider playerHealthSlider;
    public Slider enemyHealthSlider;
    public Slider playerSmackSlider;
    public Slider enemySmackSlider;

    public Button punchButton;
    public Button kickButton;
    public Button smackButton;


    string player1HumanName;
    string player2HumanName;

    /// <summary>
    /// Recorded by the setPlayer methods; setHealth and setSmackSlider compare incoming names
    /// against these to pick a side.
    /// </summary>
    string player1GOName;
    string player2GOName;

    public GameObject pauseMenu;
    public GameObject multiplayerEndingScreen;
    public GameObject deathUI;
    public Text winnerName;


    /// <summary>
    /// Shows the end screen in place of the death UI, with the given winner's name.
    /// </summary>
    public void multiplayerEnding (string winnerName) {
        this.multiplayerEndingScreen.SetActive(true);
        this.deathUI.SetActive(false);
        this.winnerName.text = winnerName;
    }


    public void showGunUI() {
        foreach (GameObject ui in UisToDisable) {
            ui.SetActive(false);
        }
        this.gunControls.SetActive(true);
    }

    public void hideGunUI() {
        foreach (GameObject ui in UisToDisable) {
            ui.SetActive(true);
        }
        this.gunControls.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        // The smack button starts hidden until enableSmackButton shows it.
        this.smackButton.gameObject.SetActive(false);
        // The static instance is only assigned here, so it is null for any caller that runs before
        // this Start.
        s_instance = this;
	
	}

    public void enableFighters () {
        this.player1SP.calibrateAccelerometer();
        GameUtils.started = true;
    }

    /// <summary>
    /// Only single player changes state here; in multiplayer the call does nothing.
    /// </summary>
    public void startAttackState() {
        if (uiMode == mode.MULTIPLAYER)
        {
        }
        else
        {
            print("Start Attack State called");
            this.player1SP.currentState = FighterStates.ATTACK;
        }
    }

    public void endAttackState()
    {
        if (uiMode == mode.MULTIPLAYER)
        {
        }
        else
        {
            print("End Attack State called");
            this.player1SP.currentState = FighterStates.IDLE;
        }
    }

    public void showStartBanner()
    {
        this.startBanner.showStartBanner();
    }

    public void showSmackBanner() {
        this.smackBanner.showSmackBanner();
        this.smackBanner.playSound(this.smackAudio);
        GameUtils.playSound(this.smackPunchesAudio, this.GetComponent<AudioSource>());
    }

    public void setModeSP()
    {
        uiMode = mode.SINGLEPLAYER;
    }

    public void setPlayer1SP(FighterSP player1)
    {
        this.setModeSP();
        
        this.player1SP = player1;

        // Hands the smack button to the fighter so the fighter can use it directly.
        this.player1SP.smackButton = this.smackButton;

        this.player1Name.text = player1SP.fighterName;
        this.player1GOName = player1SP.gameObject.name;
        this.battleCameraSP.target1 = player1SP.transform;
    }

    public void setPlayer2SP(FighterSP player2)
    {
        this.setModeSP();
        
        this.player2SP = player2;
        this.player2Name.text = player2SP.fighterName;
        this.player2GOName = player2SP.gameObject.name;
        this.battleCameraSP.target2 = player2SP.transform;
    }


    public void setPlayer1(Fighter player1)
    {
        this.player1 = player1;

        this.player1Name.text = player1.fighterName;
        this.player1GOName = player1.gameObject.name;
        this.battleCamera.setTarget1(player1.transform);
    }

    /// <summary>
    /// The log line reads player1, so player1 must already be set, by setPlayer1 or in the
    /// inspector, or this call throws.
    /// </summary>
    public void setPlayer2(Fighter player2)
    {
        print("done set " + player1.fighterName + "'s opponent as " + player2.fighterName);
        this.player2 = player2;
        this.player2Name.text = player2.fighterName;
        this.player2GOName = player2.gameObject.name;
        this.battleCamera.setTarget2(player2.transform);
    }

    /// <summary>
    /// The streak is used unchanged as the slider value; a name matching neither player changes
    /// nothing.
    /// </summary>
    public void setSmackSlider(string playerGOName, int punchStreak) {
        print("ElvaroUIController: setting smack slider for g.o. " + playerGOName + " to " + punchStreak);

        if (playerGOName == player1GOName)
        {
            playerSmackSlider.value = punchStreak;
        }
        else if (playerGOName == player2GOName)
        {
            enemySmackSlider.value = punchStreak;
        }
    }

    /// <summary>
    /// Health is divided by 100, e.g. 75 health sets the slider to 0.75; a name matching neither
    /// player changes nothing.
    /// </summary>
    public void setHealth(string playerGOName, float health)
    {
        print("setting health to " + health + " i.e. slider to " + health / 100);

        if (playerGOName == player1GOName)
        {
            playerHealthSlider.value = health / 100;
        }
        else if (playerGOName == player2GOName)
        {
            enemyHealthSlider.value = health / 100;
        }
    }

    /// <summary>
    /// In both modes, firing hides the gun controls and restores the regular attack UI.
    /// </summary>
    public void pressedCannonButton()
    {
        if (uiMode == mode.MULTIPLAYER)
        {
            this.player1.shoot();
            this.hideGunUI();
        }
        else
        {
            this.player1SP.shoot();
            this.hideGunUI();
        }
    }
    /// <summary>
    /// This handler and the other attack handlers send input only to player1, the local fighter;
    /// player2 never receives UI input.
    /// </summary>
    public void pressedPunchButton()
    {
        print("pressed punch button");
        if (uiMode == mode.MULTIPLAYER)
        {
            this.player1.userInputPunch();
        }
        else
        {
            this.player1SP.userInputPunch();
        }
    }

    public void pressedBigPunchButton()
    {
        print("pressed punch button");
        if (uiMode == mode.MULTIPLAYER)
        {
            this.player1.userInputBigPunch();
        }
        else
        {
            this.player1SP.userInputBigPunch();
        }
    }

    public void pressedKickButton()
    {
        if (uiMode == mode.MULTIPLAYER)
        {
            this.player1.userInputKick();
        }
        else
        {
            this.player1SP.userInputKick();
        }
    }

    public void pressedLegSweepButton()
    {
        if (uiMode == mode.MULTIPLAYER)
        {
            this.player1.userInputLegSweep();
        }
        else
        {
            this.player1SP.userInputLegSweep();
        }
    }

    public void pressedBigKickButton()
    {
        if (uiMode == mode.MULTIPLAYER)
        {
            this.player1.userInputBigKick();
        }
        else
        {
            this.player1SP.userInputBigKick();
        }
    }

    /// <summary>
    /// Time.timeScale is global, so pausing freezes all scaled-time updates until one of the
    /// buttons below sets it back to 1.
    /// </summary>
    public void pressedPauseButton() {
        Time.timeScale = 0.0f;
        this.showPauseMenu();
    }
    public void pressedResumeButton()
    {
        Time.timeScale = 1.0f;
        this.hidePauseMenu();
    }
    public void pressedBackToLobbyButton()
    {
        // Restored before leaving, because timeScale persists across scene changes and the next
        // scene would otherwise start frozen.
        Time.timeScale = 1.0f;
        this.multiplayerEndingScreen.gameObject.SetActive(false);
        LobbyManager.s_Singleton.SendReturnToLobby();
    }
    public void pressedExitButton()
    {
        Application.Quit();
    }
    public void pressedBackToMainMenuButton()
    {
        Time.timeScale = 1.0f;

        // Cleared so the game reads as not started until enableFighters sets the flag again.
        GameUtils.started = false;

        // The lobby manager is reactivated and the tagged object destroyed before the lobby scene
        // loads. LoadScene only completes on the next frame, so SimpleBackClbk runs while the
        // current scene is still loaded.
        SinglePlayerStarter sps = SinglePlayerStarter.s_Instance;
        sps.lobbyManager.gameObject.SetActive(true);

        Destroy(GameObject.FindGameObjectWithTag("sanlobbymanager"));


        SceneManager.LoadScene("lobby");
        LobbyManager.s_Singleton.SimpleBackClbk();
    }

    public void resetOrientationDelayed (float timeInSeconds) {
        // Invoke looks the method up by its name string, so renaming pressedResetOrientationButton
        // breaks this. The delay runs on scaled time and does not elapse while the game is paused.
        this.Invoke("pressedResetOrientationButton", timeInSeconds);
    }
    public void pressedResetOrientationButton()
    {
        // In single player, player1SP is used without a check. In multiplayer, the call is skipped
        // if no fighter has been set yet.
        if (uiMode == mode.SINGLEPLAYER) {
            this.player1SP.calibrateAccelerometer();
        }
        else if (this.player1 != null) {
            this.player1.calibrateAccelerometer();
        }
    }

    void showPauseMenu() {
        this.pauseMenu.SetActive(true);
    }

    void hidePauseMenu () {
        this.pauseMenu.SetActive(false);
    }

    public void pressedSmackButton()
    {
        if (uiMode == mode.MULTIPLAYER)
        {
            // The smack button triggers a grapple on the local fighter.
            this.player1.userInputGrapple();
        }
        else
        {
            this.player1SP.userInputGrapple();
        }
    }

    /// <summary>
    /// The guard stays on from this call until guardButtonUp, so both pointer events must be wired
    /// to the button.
    /// </summary>
    public void guardButtonDown() {
        if (uiMode == mode.MULTIPLAYER)
        {
            this.player1.userInputGuardOn();
        }
        else {
            this.player1SP.userInputGuardOn();
        }
    }

    public void guardButtonUp()
    {
        if (uiMode == mode.MULTIPLAYER)
        {
            this.player1.userInputGuardOff();
        }
        else
        {
            this.player1SP.userInputGuardOff();
        }
    }

    public void disableSmackButton()
    {
        this.smackButton.gameObject.SetActive(false);
    }

    public void enableSmackButton()
    {
        print("enabling smack button");
        this.smackButton.gameObject.SetActive(true);
    }

    public static ElvaroUIController s_instance;
}
