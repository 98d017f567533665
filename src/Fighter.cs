/*
 * Runs one networked fighter using Unity's legacy UNET networking: local input drives movement,
 * attacks, guarding, grapples and rifle mode, and the results are sent through a Command to the
 * server and fanned back out through a ClientRpc to the other clients. Remote copies replay
 * animations and state but skip anything that would send a Command again, so each action starts
 * only from the owning client. Every client finds fighters by their transform name, which is set
 * from the network id. Health, punch streak, guarding and names are SyncVars whose hooks refresh
 * the shared UI controller found under the "UI" object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Networking;

public class Fighter : NetworkBehaviour
{

	public float throwPower = 10f;
	[Header("Gun Attributes")]
	public GameObject gun;
	public ParticleSystem muzzleFlash;
	/// <summary>
	/// Prefabs picked from at random when firing; only their names travel over the network, and
	/// each name is used as an object pool type.
	/// </summary>
	public GameObject[] grenades;
	public Transform grenadeLocation;

	public enum playerMode
	{
		NORMAL,
		RIFLE}

	;
	public playerMode currentPlayerMode;

	public RuntimeAnimatorController rifleAnimator;

	public ElvaroUIController uiController;

	public FighterStates currentState;
	public FighterMoves currentMove;

	public Fighter opponent;
	public GameObject opponentGameObject;

	public bool dead = false;
	public static float MAX_HEALTH = 100;

	[Header("Player Movement Related")]
	public int speed = 10;

	//For Touch controls
	public bool mobile = false;

	/// <summary>
	/// Largest distance in world units between two fighters at which a grapple still lands.
	/// </summary>
	public float grappleDistance = 1.4f;

	private float x;
	private float z;
	private Animator animator;
	private Rigidbody rb;
	private AudioSource audioSource;
	/// <summary>
	/// Rotation that maps the device's tilt at calibration time back to a neutral reading; set in
	/// calibrateAccelerometer.
	/// </summary>
	private Quaternion calibrationQuaternion;
	/// <summary>
	/// Controller the Animator started with, kept so exitRifleMode can restore it after
	/// rifleAnimator replaced it.
	/// </summary>
	private RuntimeAnimatorController normalAnimator;
	public GameObject highLighter;
	[SyncVar(hook = "gameObjectNameChange")]
	public string gameObjectName;
	[SyncVar]
	public bool guarding = false;
	[SyncVar(hook = "OnChangeFighterName")]
	public string fighterName="blank";
	[SyncVar(hook = "updateHealthUI")]
	public float health = MAX_HEALTH;
	[SyncVar(hook = "OnPunchStreakChanged")]
	public int punchStreak=0;
	/// <summary>
	/// With a limit of 10, the tenth landed hit enables the smack button, and later hits leave the
	/// streak at 10 until the fighter is hit.
	/// </summary>
	public int punchStreakLimit = 10;

	/// <summary>
	/// Set only by changeToRifleMode and cleared by the first shot, so each entry into rifle mode
	/// allows one shot.
	/// </summary>
	bool canShoot;



	/// <summary>
	/// Runs on every copy of this fighter, but only the owner with the NORMAL mode flag sends the
	/// broadcast and shows the gun UI. Remote copies reach here through RpcCallMethod, where
	/// isLocalPlayer is false, so they never broadcast the call again.
	/// </summary>
	public void changeToRifleMode()
	{
		print("changing to rifle mode");
		this.GetComponent<Animator> ().runtimeAnimatorController = rifleAnimator;
		gun.SetActive (true);
		canShoot = true;
		if (isLocalPlayer && currentPlayerMode == playerMode.NORMAL) {
			currentPlayerMode = playerMode.RIFLE;
			CmdCallMethod ("changeToRifleMode");
			uiController.showGunUI ();
		}

	}

	public void exitRifleMode()
	{
		this.GetComponent<Animator> ().runtimeAnimatorController = normalAnimator;
		gun.SetActive (false);
		if (isLocalPlayer && currentPlayerMode == playerMode.RIFLE) {
			currentPlayerMode = playerMode.NORMAL;
			CmdCallMethod ("exitRifleMode");
		}

	}

	public void startDance()
	{
		animator.SetTrigger ("dance");
		if (isLocalPlayer) {
			CmdCallMethod ("startDance"); 
		}
	}


	/// <summary>
	/// The Animator plays three times faster on every copy, while only the owner triples its move
	/// speed from 10 to 30. Only the owner schedules the reset; remote copies return to normal when
	/// the owner broadcasts setPlayerSpeedNormal ten seconds later.
	/// </summary>
	public void startFastMo()
	{
		animator.speed = 3.0f;
		if (isLocalPlayer) {
			speed = 30;
			Invoke ("setPlayerSpeedNormal", 10);
			print ("will invoke setplayerspeednormal in 10 seconds");
			CmdCallMethod ("startFastMo");
		}
	}

	/// <summary>
	/// Mirrors startFastMo at 0.3 times animation speed and a move speed of 3.
	/// </summary>
	public void startSlowMo()
	{
		animator.speed = 0.3f;
		if (isLocalPlayer) {
			speed = 3;
			Invoke ("setPlayerSpeedNormal", 10);
			print ("will invoke setplayerspeednormal in 10 seconds");
			CmdCallMethod ("startSlowMo");
		}
	}

	public void setPlayerSpeedNormal()
	{
		animator.speed = 1;
		if (isLocalPlayer) {
			speed = 10;
			print ("invoked setplayerspeednormal");
			CmdCallMethod ("setPlayerSpeedNormal");
		}
	}

	/// <summary>
	/// The owner has already played the shot in shoot, so it returns here to avoid firing twice.
	/// </summary>
	[ClientRpc]
	void RpcShoot (string grenadeName)
	{
		if (isLocalPlayer) {
			return;
		}
		animator.SetTrigger ("shoot");
		muzzleFlash.Play ();

		GameObject ourGrenade = ObjectPool.instance.GetObjectForType (grenadeName, false);
		ourGrenade.transform.position = grenadeLocation.transform.position;
		ourGrenade.GetComponent<Rigidbody> ().velocity = this.transform.TransformDirection (Vector3.forward * throwPower);

	}

	[Command]
	void CmdShoot (string grenadeName)
	{
		RpcShoot (grenadeName);
	}

	/// <summary>
	/// Fires one grenade locally, then sends its prefab name so other clients take the same pool
	/// type. The velocity is the fighter's forward axis scaled by throwPower: with 10 it leaves at
	/// 10 units per second in the facing direction.
	/// </summary>
	public void shoot ()
	{
		if (isLocalPlayer && canShoot) {
			canShoot = false;
			animator.SetTrigger ("shoot");
			muzzleFlash.Play ();

			//not perfectly in sync but technically works.
			string grenadeName = grenades [UnityEngine.Random.Range (0, grenades.Length)].name;


			GameObject ourGrenade = ObjectPool.instance.GetObjectForType (grenadeName, false);
			ourGrenade.transform.position = grenadeLocation.transform.position;
			ourGrenade.GetComponent<Rigidbody> ().velocity = this.transform.TransformDirection (Vector3.forward * throwPower);
			CmdShoot (grenadeName);
		}
	}

	[Command]
	void CmdCallMethod (string methodName)
	{
		RpcCallMethod (methodName);
	}



	/// <summary>
	/// Dispatches the method names sent through CmdCallMethod. Any name not listed is only logged
	/// and ignored.
	/// </summary>
	[ClientRpc]
	void RpcCallMethod (string methodName)
	{
		if (isLocalPlayer) {
			return;
		}
		print ("Invoking " + methodName + " on all clients.");
		switch (methodName) {
		case "changeToRifleMode":
			changeToRifleMode ();
			break;
		case "exitRifleMode":
			exitRifleMode ();
			break;
		case "startDance":
			startDance ();
			break;
		case "startFastMo":
			startFastMo ();
			break;
		case "startSlowMo":
			startSlowMo ();
			break;
		case "setPlayerSpeedNormal":
			setPlayerSpeedNormal ();
			break;
		default:
			print ("Ignoring unknown method " + methodName);
			break;
		}

	}

	public void enableHighlighter ()
	{
		highLighter.gameObject.SetActive (true);
	}

	public void disableHighlighter ()
	{
		highLighter.gameObject.SetActive (false);
	}

	//SyncVar hook
	void OnChangeFighterName (string name)
	{
		fighterName = name;
		if (uiController == null) {
			uiController = GameObject.Find ("UI").GetComponent<ElvaroUIController> ();

		}
		if (isLocalPlayer) {
			uiController.player1Name.text = name;    
		}

	}

	public void startAttackState ()
	{
		print ("Start Attack State called");
		currentState = FighterStates.ATTACK;
	}



	public void endAttackState ()
	{
		currentState = FighterStates.IDLE;
	}



	/// <summary>
	/// The owner names its object after its netId and pushes that name to the server, so every
	/// client can find this fighter with GameObject.Find. The fighter name is synced, this fighter
	/// is registered as player 1 in the UI, and the player array is rebuilt.
	/// </summary>
	public override void OnStartLocalPlayer ()
	{
		print ("OnStartLocalPlayer method runs");

		this.transform.name = this.netId.ToString ();
		this.gameObjectName = this.transform.name;
		CmdSyncNameToAllClients (this.transform.name);

		int netIdNumber = int.Parse (this.transform.name);

		CmdSyncFighterNameToAllClients (this.fighterName);

		if (uiController == null) {
			uiController = GameObject.Find ("UI").GetComponent<ElvaroUIController> ();  
		}
		uiController.setPlayer1 (this);
		ElvaroGameManager elvaro = this.GetComponent<ElvaroGameManager> ();
		elvaro.rebuildPlayerArray ();

	}


	//hook
	void gameObjectNameChange (string newName)
	{
		if (!isLocalPlayer) {
			gameObjectName = newName;
			this.transform.name = newName;
		}

	}

	[Command]
	void CmdSetGuarding (bool guard)
	{
		guarding = guard;
	}

	[Command]
	void CmdSyncNameToAllClients (string name)
	{
		gameObjectName = name;
	}

	[Command]
	void CmdSyncFighterNameToAllClients (string name)
	{
		fighterName = name;
	}

	[Command]
	void CmdSyncHealthToAllClients (float newHealth)
	{
		health = newHealth;
		print ("syncd health to all clients");
	}



	void Start ()
	{
		print ("Start method runs.");
		rb = GetComponent<Rigidbody> ();
		animator = GetComponent<Animator> ();
		// Captured before any call to changeToRifleMode can replace the controller.
		normalAnimator = animator.runtimeAnimatorController;
		audioSource = GetComponent<AudioSource> ();


		uiController = GameObject.Find ("UI").GetComponent<ElvaroUIController> ();
		// Whatever tilt the device has at start counts as neutral for movement.
		calibrateAccelerometer ();
		mobile = mobile || Application.isMobilePlatform;
	}


	/// <summary>
	/// Damage ticks start after 2 seconds and repeat every second at 5 points each. With no call to
	/// grappleEnd, full health of 100 runs out after 20 ticks, about 22 seconds.
	/// </summary>
	public void receiveGrapple (GameObject from)
	{
		thisPlayerGotHit ();
		uiController.showSmackBanner ();
		animator.SetTrigger ("receivegrapple");
		this.transform.LookAt (new Vector3 (from.transform.position.x, 0, from.transform.position.z));
		this.setMultiplayerOpponent (from);
		this.GetComponent<TouchSetOpponent> ().CmdTellServerMyOpponent (from.name);
		print ("received grapple");
		//invoke repeating every second
		InvokeRepeating ("provideGrappleDamage", 2, 1);

	}

	/// <summary>
	/// Death is triggered only at exactly 0, which provideGrappleDamage reaches by clamping instead
	/// of going negative.
	/// </summary>
	public void grappleEnd ()
	{
		CancelInvoke ("provideGrappleDamage");
		if (health == 0) {
			engageDeathSequence ();
		}
	}




	[Command]
	void CmdSomeonePunchedMe (string playerTransformName)
	{
		print ("called cmdsomeonepunchedme, damager is " + playerTransformName + " and I am " + this.transform.name);

		RpcSomeonePunchedMe (playerTransformName);
	}

	/// <summary>
	/// Runs on every client, but thisPlayerHitTheOpponent acts only on the attacker's owning
	/// client, so the streak rises once.
	/// </summary>
	[ClientRpc]
	void RpcSomeonePunchedMe (string transformName)
	{

		print ("called RPCsomeonepunchedme, damager is " + transformName + " and I am " + this.transform.name);

		GameObject.Find (transformName).GetComponent<Fighter> ().thisPlayerHitTheOpponent ();
	}

	[Command]
	void CmdSetPunchStreak (int streak)
	{
		print ("notifying server about punch streak changed to " + streak);
		punchStreak = streak;
	}

	[Client]
	void OnPunchStreakChanged (int streak)
	{
		punchStreak = streak;
		print ("updating punch streak on client to " + streak);
		uiController.setSmackSlider (this.transform.name, streak);
	}

	/// <summary>
	/// Raises the streak by one up to punchStreakLimit, then syncs it and updates the slider. The
	/// smack button is enabled only on the step that reaches the limit.
	/// </summary>
	public void thisPlayerHitTheOpponent ()
	{
		print ("this player hit the opponent");
		if (!isLocalPlayer) {
			print ("but is not a local player.");
			return;
		}
		if (punchStreak < punchStreakLimit) {
			punchStreak = punchStreak + 1;
			print ("this player hit the opponent, increased punch streak to " + punchStreak);
			CmdSetPunchStreak (punchStreak);
			uiController.setSmackSlider (this.transform.name, punchStreak);
			if (punchStreak == punchStreakLimit) {
				uiController.enableSmackButton ();
			}
		}


	}

	/// <summary>
	/// Being hit or starting a grapple resets the streak to 0 and takes away the smack button.
	/// </summary>
	public void thisPlayerGotHit ()
	{		
		if (!isLocalPlayer) {
			return;
		}
		uiController.disableSmackButton ();	
		punchStreak = 0;		
		CmdSetPunchStreak (0);
		uiController.setSmackSlider (this.transform.name, 0);
	}

	/// <summary>
	/// A tick of 5 takes health from 12 to 7 to 2; on the next tick 2 is below 5, so health goes to
	/// 0.
	/// </summary>
	public void provideGrappleDamage ()
	{
		float grappleDamage = 5;
		if (health >= grappleDamage) {
			Debug.Log (this.name + " received a grapple");
			health = health - grappleDamage;
			uiController.setHealth (this.transform.name, health);
		} else {
			health = 0;
			uiController.setHealth (this.transform.name, health);
		}

	}

	/// <summary>
	/// Any move that is not listed, such as one added to the enum later, does the same damage as a
	/// small punch.
	/// </summary>
	float getDamageAmount (FighterMoves fighterMove)
	{
		switch (fighterMove) {
		case FighterMoves.SMALLPUNCH:
			return DamagePoints.SMALLPUNCH;
		case FighterMoves.BIGPUNCH:
			return DamagePoints.BIGPUNCH;
		case FighterMoves.SMALLKICK:
			return DamagePoints.SMALLKICK;
		case FighterMoves.BIGKICK:
			return DamagePoints.BIGKICK;
		case FighterMoves.LEGSWEEP:
			return DamagePoints.LEGSWEEP;
		case FighterMoves.GUNSHOT:
			return DamagePoints.GUNSHOT;
		default:
			return DamagePoints.SMALLPUNCH;

		}
	}




	/// <summary>
	/// Only the victim's owning client applies damage; the value comes from getDamageAmount. A hit
	/// taken while in TAKEHIT, DEFEND or DEAD is ignored.
	/// </summary>
	public void receiveDamage (FighterMoves fighterMove, float damage, string damagerTransformName)
	{

		if (!isLocalPlayer) {
			return;
		}	

		//player is hit out of nowhere.
		if (invulnerable == false) {
			thisPlayerGotHit ();
			if (opponent != null) {
				print ("Fighter.cs:receiveDamage() :: opponent!=null so increasing punch streak.");
				print ("calling cmdsomeonepunchedme, damager is " + damagerTransformName);
				CmdSomeonePunchedMe (damagerTransformName);
			}

			// The test is strictly greater than, so a hit worth exactly the remaining health
			// kills. For example, 10 health against a 10-point move goes to the death sequence.
			if (health > getDamageAmount (fighterMove)) {

				Debug.Log (this.name + " received a punch");
				playReceiveAnim (fighterMove);
				CmdPlayerReceivedPunched (this.transform.name, fighterMove);
				health = health - getDamageAmount (fighterMove);
				print ("syncing health to all clients");
				CmdSyncHealthToAllClients (health);
				uiController.setHealth (this.transform.name, health);
			} else {		
				engageDeathSequence (); 
			}
		}
	}

	/// <summary>
	/// Syncs health 0, plays the death animation locally and on other clients, and counts the
	/// death. The camera then follows the opponent when there is one, and the component is disabled
	/// so Update stops processing input.
	/// </summary>
	public void engageDeathSequence ()
	{
		health = 0;
		CmdSyncHealthToAllClients (health);
		animator.SetTrigger ("dead");
		CmdPlayerDied (this.transform.name);
		print (fighterName + " died");
		dead = true;
		PlayerCounter.s_instance.playerDied ();
		Camera.main.GetComponent<SmoothFollow> ().enabled = true;
		if (opponentGameObject != null) {
			Camera.main.GetComponent<SmoothFollow> ().target = opponentGameObject.transform;
		}
		this.enabled = false;


	}


	public void playSound (AudioClip clip)
	{
		GameUtils.playSound (clip, audioSource);


	}

	public void OnDisconnectedFromServer (NetworkDisconnection info)
	{
		print ("disconnected from server");
		uiController.pressedBackToMainMenuButton ();
	}

	/// <summary>
	/// Movement is read only in IDLE; any other state sets x and z to 0. On mobile, the calibrated
	/// tilt vector is clamped to length 1, and its device y becomes forward z.
	/// </summary>
	public void updateHumanInput ()
	{
		if (this.currentState == FighterStates.IDLE) {
			if (mobile) {
				Vector3 v = getAccelerometer (Input.acceleration);
				if (v.sqrMagnitude > 1) {
					v.Normalize ();
				}
				x = v.x;
				z = v.y;

			} else {
				x = Input.GetAxis ("Horizontal");
				z = Input.GetAxis ("Vertical");	
			}
		} else {
			x = 0;
			z = 0;
		}

		// On desktop the guard button is polled every frame, so releasing it sends a guard-off
		// Command each frame.
		if (mobile == false) {
			if (Input.GetButton ("guard")) {
				userInputGuardOn ();
			} else {
				userInputGuardOff ();
			}
		}

		animator.SetBool ("guarding", guarding);


		if (this.currentState == FighterStates.IDLE && !mobile) {
			if (Input.GetButtonDown ("Fire1")) {
				userInputPunch ();
			}

			if (Input.GetButtonDown ("Fire2")) {
				userInputKick ();
			}

			if (Input.GetButtonDown ("grapple")) {
				userInputGrapple ();
			}

		}

	}

	/// <summary>
	/// Relays an attack name to all clients; RpcPlayerPunched turns it into an animation on remote
	/// copies of the attacker.
	/// </summary>
	[Command]
	public void CmdPlayerPunched (string playerName, string punchName)
	{
		print ("notifying server about punch");
		RpcPlayerPunched (playerName, punchName);

	}

	[Command]
	public void CmdPlayerReceivedPunched (string playerName, FighterMoves fighterMove)
	{
		print ("notifying server about player who received punch");
		RpcPlayerReceivedPunched (playerName, fighterMove);

	}

	[Command]
	public void CmdPlayerDied (string playerName)
	{
		print ("notifying server about player who died.");
		RpcPlayerDied (playerName);
	}



	//SyncVar hook
	[Client]
	void updateHealthUI (float newHealth)
	{
		health = newHealth;
		uiController.setHealth (this.transform.name, newHealth);

	}

	//initiated by current local player. Cascaded down to all clients.
	//if this method is called with same playerNameFrom and playerNameTo as NPC then all hell breaks loose on client.
	[Command]
	void CmdGrappleHappened (string playerNameFrom, string playerNameTo)
	{
		RpcGrappleHappened (playerNameFrom, playerNameTo);		
	}

	//now the local player performs grapple on NPC and everyone sees that.
	[ClientRpc]
	void RpcGrappleHappened (string playerNameFrom, string playerNameTo)
	{

		print ("rpcgrapplehappened on " + playerNameTo + " and this is " + this.transform.name);
		if (this.transform.name == playerNameFrom) {
			if (!isLocalPlayer) {
				performGrappleOnNpc ();   
				GameObject.Find (playerNameTo).GetComponent<Fighter> ().receiveGrapple (this.gameObject);
			}
		}
	}


	[ClientRpc]
	void RpcPlayerPunched (string playerName, string punchName)
	{

		if (!isLocalPlayer) {
			if (this.transform.name == playerName) {
				// Unrecognised attack names play nothing.
				switch (punchName) {
				case "punch":
					playPunchAnim ();
					break;
				case "kick":
					playKickAnim ();
					break;
				case "bigpunch":
					playBigPunchAnim ();
					break;
				case "bigkick":
					playBigKickAnim ();
					break;
				case "legsweep":
					playLegSweepAnim ();
					break;


				}
			}
		}


		
	}

	/// <summary>
	/// On non-owning copies thisPlayerGotHit returns at once, so only the hit animation takes
	/// effect here.
	/// </summary>
	[ClientRpc]
	void RpcPlayerReceivedPunched (string playerName, FighterMoves fighterMove)
	{
		print (playerName + " got punched");
		if (!isLocalPlayer) {
			if (this.transform.name == playerName) {
				print (this.transform.name + " punched");
				thisPlayerGotHit ();
				playReceiveAnim (fighterMove);
				print ("played appropriate anim");

			}
		}


	}

	/// <summary>
	/// Small punch and small kick share one hit reaction, and big kick and leg sweep share another;
	/// GUNSHOT and other moves trigger nothing.
	/// </summary>
	void playReceiveAnim (FighterMoves fighterMove)
	{
		switch (fighterMove) {
		case FighterMoves.SMALLPUNCH:
			animator.SetTrigger ("take_punch");
			break;
		case FighterMoves.BIGPUNCH:
			animator.SetTrigger ("takebigpunch");
			break;
		case FighterMoves.SMALLKICK:
			animator.SetTrigger ("take_punch");
			break;
		case FighterMoves.BIGKICK:
			animator.SetTrigger ("takebigkick");
			break;
		case FighterMoves.LEGSWEEP:
			animator.SetTrigger ("takebigkick");
			break;

		}


	}


	[ClientRpc]
	void RpcPlayerDied (string playerName)
	{
		print ("someone got punched");
		if (!isLocalPlayer) {
			if (this.transform.name == playerName) {
				print (this.transform.name + " punched");
				playDeadAnim ();
				dead = true;
				PlayerCounter.s_instance.playerDied ();
				print ("played appropriate anim");

			}
		}


	}

	/// <summary>
	/// Guard can be raised only while IDLE or already DEFEND, so an attack in progress cannot be
	/// cancelled into a guard.
	/// </summary>
	public void userInputGuardOn ()
	{
		if (!isLocalPlayer) {
			return;
		}
		if (this.currentState == FighterStates.IDLE || currentState == FighterStates.DEFEND) {
			guarding = true;
			CmdSetGuarding (true);
		} 
	}

	public void userInputShoot ()
	{
		if (isLocalPlayer) {
			shoot ();
		}
	}

	public void userInputGuardOff ()
	{
		if (isLocalPlayer) {
			guarding = false;
		}
		CmdSetGuarding (false);
	}

	public void userInputPunch ()
	{		
		if (!isLocalPlayer) {
			return;
		}
		if (this.currentState == FighterStates.IDLE) {
			animator.SetTrigger ("punch");
			CmdPlayerPunched (this.transform.name, "punch");
		}
		
	}

	public void playPunchAnim ()
	{
		animator.SetTrigger ("punch");
	}

	public void playKickAnim ()
	{
		animator.SetTrigger ("kick");
	}

	public void playBigPunchAnim ()
	{
		animator.SetTrigger ("bigpunch");
	}

	public void playBigKickAnim ()
	{
		animator.SetTrigger ("bigkick");
	}

	public void playLegSweepAnim ()
	{
		animator.SetTrigger ("legsweep");
	}

	public void playGrappleAnim ()
	{
		animator.SetTrigger ("grapple");
	}

	public void playGrappleReceiveAnim ()
	{
		animator.SetTrigger ("receivegrapple");
	}

	public void playPunchReceiveAnim ()
	{
		animator.SetTrigger ("take_punch");
	}

	public void playDeadAnim ()
	{
		animator.SetTrigger ("dead");
	}

	public void userInputKick ()
	{
		if (!isLocalPlayer) {
			return;
		}
		if (this.currentState == FighterStates.IDLE) {
			animator.SetTrigger ("kick");
			CmdPlayerPunched (this.transform.name, "kick");
		}
		
	}

	public void userInputBigKick ()
	{
		if (!isLocalPlayer) {
			return;
		}
		if (this.currentState == FighterStates.IDLE) {
			animator.SetTrigger ("bigkick");
			CmdPlayerPunched (this.transform.name, "bigkick");
		}
		
	}

	public void userInputBigPunch ()
	{
		if (!isLocalPlayer) {
			return;
		}
		if (this.currentState == FighterStates.IDLE) {
			animator.SetTrigger ("bigpunch");
			CmdPlayerPunched (this.transform.name, "bigpunch");
		}
		
	}

	public void userInputLegSweep ()
	{
		if (!isLocalPlayer) {
			return;
		}
		if (this.currentState == FighterStates.IDLE) {
			animator.SetTrigger ("legsweep");
			CmdPlayerPunched (this.transform.name, "legsweep");
		}
		
	}

	public void userInputGrapple ()
	{
		if (!isLocalPlayer) {
			return;
		}
		if (this.currentState == FighterStates.IDLE) {
			performGrapple ();
		}
		
	}



	public void performGrappleOnNpc ()
	{

		thisPlayerGotHit ();
		animator.SetTrigger ("grapple");

	}

	/// <summary>
	/// Needs an opponent that is not invulnerable and closer than grappleDistance. The owner then
	/// tells other clients, resets its own streak, plays the grapple and applies receiveGrapple to
	/// the opponent directly.
	/// </summary>
	public void performGrapple ()
	{		
		if (!isLocalPlayer) {
			return;
		}
		if(opponent != null && !opponent.invulnerable){
			float distance = Vector3.Distance (this.transform.position, opponentGameObject.transform.position);
			print ("distance to opponent is " + distance);

			if (distance < grappleDistance) {
				print ("distance is appropriate so performing grapple");
				CmdGrappleHappened (this.transform.name, opponentGameObject.transform.name);
				thisPlayerGotHit ();
				animator.SetTrigger ("grapple");
				opponent.receiveGrapple (this.gameObject);



			} else {
				print ("too far cannot perform grapple.");
			}

		}

	}




	/// <summary>
	/// Ignores null and this fighter's own object. It moves the highlight from the old opponent to
	/// the new one; only the owner highlights and shows the opponent as player 2.
	/// </summary>
	[Client]
	public void setMultiplayerOpponent (GameObject opponent)
	{
		
		//If we are setting the opponent to have the same gameobject as the one the script is on then time to abort mission!
		if (opponent != this.gameObject && opponent != null) {
			if (this.opponent != null) {
				this.opponent.disableHighlighter ();	
			}

			opponentGameObject = opponent;
			this.opponent = opponentGameObject.GetComponent<Fighter> ();
			if (isLocalPlayer) {
				this.opponent.enableHighlighter ();
				print ("on uicontroller, setting " + this.fighterName + "'s opponent as " + this.opponent.fighterName);
				uiController.setPlayer2 (this.opponent);
			}


		}
	}

	public void OnPlayerDisconnected (NetworkPlayer player)
	{
		print ("I am the server and a player just disconnected from me.");
	}


	//PLAYER MOVE
	void Update ()
	{
		if (!isLocalPlayer) {
			//set facing towards opponent
			if (opponentGameObject != null && this.currentState == FighterStates.IDLE) {
				// The target's height is set to 0 so the fighter only turns around the vertical
				// axis.
				transform.LookAt (new Vector3 (opponentGameObject.transform.position.x, 0, opponentGameObject.transform.position.z));   
			}

			x = rb.velocity.x;
			z = rb.velocity.z;

			// The camera-relative direction is turned into the fighter's local space, so the
			// Animator's x and z blend values stand for sideways and forward movement whichever
			// way the fighter faces.
			Vector3 relativeForward = Camera.main.transform.forward * z + Camera.main.transform.right * x;
			Vector3 localDir = transform.InverseTransformDirection (relativeForward);
			animator.SetBool ("guarding", guarding);
			animator.SetFloat ("x", localDir.x);
			animator.SetFloat ("z", localDir.z);

		} else {

			this.updateHumanInput ();
			rb.velocity = new Vector3 (x * speed, 0, z * speed);

			//set facing towards opponent
			if (opponentGameObject != null && this.currentState == FighterStates.IDLE) {
				transform.LookAt (new Vector3 (opponentGameObject.transform.position.x, 0, opponentGameObject.transform.position.z)); 
			}
			Vector3 relativeForward = Camera.main.transform.forward * z + Camera.main.transform.right * x;
			Vector3 localDir = transform.InverseTransformDirection (relativeForward);

			//Animator uses xz to set its movement.
			animator.SetFloat ("x", localDir.x);
			animator.SetFloat ("z", localDir.z);
		}

	}

	public int getPunchStreak ()
	{
		return punchStreak;
	}

	public float healthPercent {
		// Health of 50 gives 0.5.
		get{ return health / MAX_HEALTH; }
	}

	public bool attacking {
		get { return currentState == FighterStates.ATTACK; }
	}

	public bool invulnerable {
		get { return (currentState == FighterStates.TAKEHIT || currentState == FighterStates.DEFEND || currentState == FighterStates.DEAD); }
	}

	/// <summary>
	/// Fighters tagged "player" get the nearest "enemy" by squared distance, or null when there are
	/// none. Any other object gets the first object tagged "player".
	/// </summary>
	GameObject FindClosestOpponent ()
	{
		if (gameObject.CompareTag ("player")) {
			GameObject[] gos;
			gos = GameObject.FindGameObjectsWithTag ("enemy");
			GameObject closest = null;
			float distance = Mathf.Infinity;
			Vector3 position = transform.position;
			foreach (GameObject go in gos) {
				Vector3 diff = go.transform.position - position;
				float curDistance = diff.sqrMagnitude;
				if (curDistance < distance) {
					closest = go;
					distance = curDistance;
				}
			}
			return closest;
		}
		return GameObject.FindGameObjectWithTag ("player");
	}

	/// <summary>
	/// The stored rotation is the inverse of the one taking (0, 0, -1) to the current reading.
	/// Holding the device as it was at calibration then gives roughly (0, 0, -length), so x and y
	/// stay near 0 and the fighter does not move.
	/// </summary>
	public void calibrateAccelerometer ()
	{
		Vector3 accelerationSnapshot = Input.acceleration;
		Quaternion rotateQuaternion = Quaternion.FromToRotation (new Vector3 (0.0f, 0.0f, -1.0f), accelerationSnapshot);
		calibrationQuaternion = Quaternion.Inverse (rotateQuaternion);
	}

	Vector3 getAccelerometer (Vector3 acceleration)
	{
		return calibrationQuaternion * acceleration;
	}



}
