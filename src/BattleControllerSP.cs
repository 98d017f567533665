/*
 * Sets up a single-player fight. Start spawns the player at the first spawn point and the enemy at
 * the second, using the starter's prefabs or, when testPlay is set, the test prefabs. It then
 * points each fighter's FighterSP at the other and gives the enemy's Enemy component the player's
 * transform. Outside test play it deactivates the lobby manager's object, and enemyActive set to
 * false disables the Enemy component.
 */
using UnityEngine;

public class BattleControllerSP : MonoBehaviour {

    public ElvaroUIController uiController;
    AudioSource audioSource;
    SinglePlayerStarter singlePlayerStarter;
    public Transform[] spawnPoints;
    public bool testPlay = false;
    public GameObject testPlayerPrefab, testEnemyPrefab;

    GameObject player, enemy;
    public bool enemyActive = true;

    void Start () {
        singlePlayerStarter = SinglePlayerStarter.s_Instance;
        audioSource = GetComponent<AudioSource>();

        

        // spawnPoints needs at least two entries: index 0 holds the player and index 1 the enemy.
        if (!testPlay)
        {
            player = Instantiate(singlePlayerStarter.player1Prefab, spawnPoints[0].position, Quaternion.identity) as GameObject;
            enemy = Instantiate(singlePlayerStarter.player2Prefab, spawnPoints[1].position, Quaternion.identity) as GameObject;
        }
        else
        {
            player = Instantiate(testPlayerPrefab, spawnPoints[0].position, Quaternion.identity) as GameObject;
            enemy = Instantiate(testEnemyPrefab, spawnPoints[1].position, Quaternion.identity) as GameObject;
        }

        player.GetComponent<FighterSP>().setSinglePlayerOpponent(enemy);
        enemy.GetComponent<FighterSP>().setSinglePlayerOpponent(player);
        enemy.GetComponent<Enemy>().playa = player.transform;
        print("Hiding the ui...");

        if (!testPlay)
        {
            singlePlayerStarter.lobbyManager.gameObject.SetActive(false);
        }

        if(!enemyActive)
        {
            enemy.GetComponent<Enemy>().enabled = false;

        }
	}
	
    public void tiltInfoScreenDone()
    {
        uiController.showStartBanner();
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void playSound(AudioClip audioClip)
    {
        GameUtils.playSound(audioClip, audioSource);
    }
}
