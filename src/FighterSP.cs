/*
 * Drives one single-player fighter, human or AI. For the human side, per-frame input sets x and z,
 * moves the Rigidbody and feeds the Animator, while attacks are only Animator triggers whose state
 * changes come back through startAttackState and endAttackState. currentState gates nearly
 * everything: input and movement work only in IDLE, and TAKEHIT, DEFEND and DEAD make the fighter
 * invulnerable. Hits land through receiveDamage or through the grapple path of receiveGrapple,
 * provideGrappleDamage and grappleEnd; these lower health, update the UI and, at zero, hand the
 * win to opponentGameObject and disable this component. setSinglePlayerOpponent must run before
 * any hit or grapple, since those read opponentGameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class FighterSP : MonoBehaviour {

    public enum playerType{HUMAN, AI};
    public playerType type = playerType.HUMAN;

    public bool mobile;
    private AudioSource audioSource;
    public Button smackButton;
    /// <summary>
    /// Counts hits landed since this fighter was last hit or grappled; it stops at
    /// punchStreakLimit, and reaching the limit enables the smack button for a human.
    /// </summary>
    public int punchStreak = 0;
    public int punchStreakLimit = 10;

    public bool guarding;

    public int speed = 10;
    /// <summary>
    /// Distance in world units from the opponent's position at which the grappler is placed when a
    /// grapple lands.
    /// </summary>
    public float grappleDistance = 1.4f;
    [Range(0.5f,3f)]
    public float animSpeed = 1F;
    /// <summary>
    /// Static but not constant, and health takes its value from it when the object is created, so
    /// changing it later alters healthPercent but not health already set.
    /// </summary>
    public static float MAX_HEALTH = 300;
    
    public float health = MAX_HEALTH;

    [Header("Gun Attributes")]
    public GameObject gun;
    public ParticleSystem muzzleFlash;
    public GameObject[] grenades;
    public Transform grenadeLocation;
    public float throwPower = 10f;

    public enum playerMode{NORMAL, RIFLE};
    public playerMode currentPlayerMode = playerMode.NORMAL;
    /// <summary>
    /// Captured in Start from the Animator, so exitRifleMode can put back whatever controller the
    /// fighter began with.
    /// </summary>
    private RuntimeAnimatorController normalAnimator;
    public RuntimeAnimatorController rifleAnimator;

    Animator animator;

    public ElvaroUIController uiController;

    public float x, z;
    public Rigidbody rb;
    Vector3 _InputDir;
    /// <summary>
    /// Inverse of the device tilt recorded by calibrateAccelerometer; getAccelerometer applies it
    /// to every reading.
    /// </summary>
    private Quaternion calibrationQuaternion;

    public FighterStates currentState = FighterStates.IDLE;
    public FighterMoves currentMove;
    public string fighterName;
    public FighterSP opponent;
    public Enemy opponentEnemy;
    public GameObject opponentGameObject;

    public ElvaroGameManager gameManager;

    [Header("")]

    public int playerID = 1;

    public bool canMove = false;
    /// <summary>
    /// Gates shoot; within this class it becomes true only in changeToRifleMode and each shot
    /// clears it, so each entry into rifle mode allows one shot.
    /// </summary>
    bool canShoot = false;

    void Start()
    {
        if(uiController == null)
        {
            // Falls back to the scene object named UI when no controller was assigned in the
            // Inspector.
            uiController = GameObject.Find("UI").GetComponent<ElvaroUIController>();
        }

        rb = GetComponent<Rigidbody> ();
        animator = GetComponent<Animator>();
        normalAnimator = animator.runtimeAnimatorController;
        audioSource = GetComponent<AudioSource>();

        gameManager = GetComponent<ElvaroGameManager>();

        grenadeLocation = gun.transform.Find("GrenadeLocation");

        animator.speed = animSpeed;

        //Calibrating accelerometer
        calibrateAccelerometer();
        // A value ticked in the Inspector is kept, so it forces the accelerometer path even off a
        // mobile platform.
        mobile = mobile || Application.isMobilePlatform;
    }

    public void changeToRifleMode()
    {
        GetComponent<Animator>().runtimeAnimatorController = rifleAnimator;
        gun.SetActive(true);
        currentPlayerMode = playerMode.RIFLE;

        canShoot = true;

        uiController.showGunUI();
    }

    public void exitRifleMode()
    {
        GetComponent<Animator>().runtimeAnimatorController = normalAnimator;
        gun.SetActive(false);
        currentPlayerMode = playerMode.NORMAL;
    }

    public void startDance()
    {
        animator.SetTrigger("dance");
    }

    public void startFastMo()
    {
        // Triples animation speed and movement speed for ten seconds; each call schedules its own
        // reset, so a second call five seconds later still ends at the first call's ten-second
        // mark.
        animator.speed = 3f;
        speed = 30;
        // For an object tagged enemy the Enemy component's speed is set too, so GetComponent must
        // find one there.
        if(this.tag == "enemy")
        {
            GetComponent<Enemy>().speed = 5f;
        }
        Invoke("setPlayerSpeedNormal", 10f);
        print("will invoke setplayerspeednormal in 10 seconds");
    }

    public void startSlowMo()
    {
        animator.speed = 0.3f;
        speed = 3;
        if(this.tag == "enemy")
        {
            GetComponent<Enemy>().speed = 0.3f;
        }
        Invoke("setPlayerSpeedNormal", 10f);
        print("will invoke setplayerspeednormal in 10 seconds");
    }

    /// <summary>
    /// Restores fixed values, animator speed 1 and speed 10 rather than animSpeed, plus Enemy speed
    /// 1 for enemies; it is called by name through Invoke, so renaming it stops fast and slow
    /// motion from ending.
    /// </summary>
    public void setPlayerSpeedNormal()
    {
        print("invoked setplayerspeednormal");
        if(this.tag == "enemy")
        {
            GetComponent<Enemy>().speed = 1f;
        }
        animator.speed = 1f;
        speed = 10;
    }
    public void shoot()
    {
        if(!canShoot)
        {
            return;
        }
        canShoot = false;
        animator.SetTrigger("shoot");
        muzzleFlash.Play();
        // Picks a random grenade prefab and asks the pool for an object by that prefab's name; the
        // integer Random.Range excludes its upper bound, so the index runs 0 to Length-1, and
        // grenades must not be empty.
        GameObject grenade = ObjectPool.instance.GetObjectForType(grenades[Random.Range(0,grenades.Length)].name, false);
        grenade.transform.position = grenadeLocation.transform.position;
        // TransformDirection turns the local forward throw into world space, so the grenade leaves
        // along the fighter's facing at throwPower units per second.
        grenade.GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward * throwPower);
        
    }

    public void setSinglePlayerOpponent(GameObject opponentGO)
    {
        opponentGameObject = opponentGO;
        // opponent or opponentEnemy ends up null if the object lacks that component; only a human
        // fighter registers both fighters with the UI.
        opponent = opponentGameObject.GetComponent<FighterSP>();
        opponentEnemy = opponentGameObject.GetComponent<Enemy>();
        if(type == playerType.HUMAN)
        {
            if(uiController == null)
            {
                uiController = GameObject.Find("UI").GetComponent<ElvaroUIController>();
            }
            uiController.setPlayer1SP(this);
            uiController.setPlayer2SP(opponent);
        }
    }
    
    public bool attacking
    {
        get{
            // True only during ATTACK, which startAttackState and endAttackState switch on and
            // off.
            return currentState == FighterStates.ATTACK;
        }
    }

    public void startAttackState()
    {
        print("Start Attack State called");
        currentState = FighterStates.ATTACK;
    }

    public void endAttackState()
    {
        // Returning to IDLE reopens every input gate in updateHumanInput and the userInput
        // methods.
        currentState = FighterStates.IDLE;
    }

    public bool invulnerable{
        get{
            // TAKEGRAPPLE is not in this list, so a fighter being grappled can still take damage
            // through receiveDamage.
            return currentState == FighterStates.TAKEHIT || currentState == FighterStates.DEFEND || currentState == FighterStates.DEAD;
        }
    }

    public float healthPercent 
    {
        get{
            // For example, 150 health out of 300 gives 0.5.
            return  health / MAX_HEALTH;
        }
    }

    public bool receiveGrapple(){
        // In rifle mode a grapple never lands: the target only plays the big-punch reaction and
        // the attacker gets false.
        if(currentPlayerMode == playerMode.RIFLE)
        {
            playReceiveAnim(FighterMoves.BIGPUNCH);
            return false;
        }

        if(!invulnerable)
        {
            // Turns to face a point at height 0 under the attacker, keeping the turn to the ground
            // plane.
            transform.LookAt(new Vector3(opponentGameObject.transform.position.x, 0, opponentGameObject.transform.position.z));
            currentState = FighterStates.TAKEGRAPPLE;
            guarding = false;
            // A grapple resets this fighter's hit streak and smack button just as a normal hit
            // does.
            thisPlayerGotHit();
            uiController.showSmackBanner();
            animator.SetTrigger("receivegrapple");
            print("received grapple");
            // Damage starts two seconds in and repeats every second until grappleEnd cancels it;
            // at 5 per tick, a full 300 health lasts 60 ticks.
            InvokeRepeating("provideGrappleDamage", 2f, 1);

            return true;
        }
        return false;

        
    }

    public void grappleEnd(){
        CancelInvoke("provideGrappleDamage");

        // Only an exact zero ends the match here; provideGrappleDamage clamps to 0, so a fighter
        // with 3 health left reaches 0 on the next tick.
        if(health == 0)
        {
            animator.SetTrigger("lay down");

            opponentGameObject.GetComponent<Animator>().SetTrigger("win");
            opponentGameObject.transform.LookAt(Camera.main.transform);
            Camera.main.GetComponent<SanjaysBattleCamera>().enabled = false;
            Camera.main.GetComponent<SmoothFollow>().enabled = true;
            Camera.main.GetComponent<SmoothFollow>().target = opponentGameObject.transform;

            // The tag picks the result screen: an enemy losing means the player won.
            if(tag == "enemy")
            {
                Camera.main.GetComponent<singleplayerUI>().onWin();
            }
            else{
                Camera.main.GetComponent<singleplayerUI>().onDeath();
            }
            
            // Disabling the component stops Update, so a defeated fighter takes no more input or
            // movement.
            this.enabled = false;
            
        }
    }

    public void thisPlayerHitTheOpponent(){
        // Once the streak reaches the limit, further hits change nothing; with a limit of 10, the
        // tenth hit sets the slider to 10 and enables the button once for a human.
        if(punchStreak < punchStreakLimit)
        {
            punchStreak++;
            uiController.setSmackSlider(transform.name, punchStreak);
            if(punchStreak == punchStreakLimit && type == playerType.HUMAN)
            {
                uiController.enableSmackButton();
            }
        }
    }

    public void thisPlayerGotHit(){

        if(type == playerType.HUMAN)
        {
            uiController.disableSmackButton();
        }
        punchStreak = 0;
        uiController.setSmackSlider(transform.name, 0);
    }

    public void provideGrappleDamage(){
        // Each tick removes 5, or whatever is left if that is less, so health never drops below 0;
        // the fatal outcome is handled later by grappleEnd, not here.
        float damage = 5f;
        if(health >= damage)
        {
            Debug.Log(name + " received a grapple");
            health -= damage;
            uiController.setHealth(transform.name, health);
        }
        else{
            health = 0;
            uiController.setHealth(transform.name, health);
        }
        
    }
    
    float getDamageAmount(FighterMoves fighterMove)
    {
        // Any move not listed falls back to small-punch damage.
        switch(fighterMove)
        {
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

    void playReceiveAnim(FighterMoves fighterMove)
    {
        // Moves not listed play no reaction animation.
        switch(fighterMove)
        {
            case FighterMoves.SMALLPUNCH:
                animator.SetTrigger("take_punch");
                break;
            case FighterMoves.BIGPUNCH:
                animator.SetTrigger("takebigpunch");
                break;
            case FighterMoves.SMALLKICK:
                animator.SetTrigger("take_punch");
                break;
            case FighterMoves.BIGKICK:
                animator.SetTrigger("takebigkick");
                break;
            case FighterMoves.LEGSWEEP:
                animator.SetTrigger("takebigkick");
                break;
            case FighterMoves.GUNSHOT:
                animator.SetTrigger("takebigpunch");
                break;
        }
    }

    /// <summary>
    /// The amount subtracted comes from the move through getDamageAmount, and a hit that would take
    /// all the health left is fatal.
    /// </summary>
    public void receiveDamage(FighterMoves fighterMove, float damage){

        // Hits are ignored during TAKEHIT, DEFEND and DEAD, so a hit reaction cannot be
        // interrupted by another hit and a dead fighter is not hit again.
        if(!invulnerable)
        {
            // The victim loses its streak and the attacker gains one, which is what charges the
            // smack button.
            thisPlayerGotHit();

            if(opponent != null)
            {
                opponent.thisPlayerHitTheOpponent();
            }
            // The test is strictly greater, so if health equals the move's damage, the else branch
            // runs and the hit is fatal.
            if(health > getDamageAmount(fighterMove))
            {
                Debug.Log(name + " received a punch");
                // In rifle mode every hit plays the big-punch reaction, whatever the move.
                if(currentPlayerMode == playerMode.RIFLE)
                {
                    playReceiveAnim(FighterMoves.BIGPUNCH);
                }
                else{
                    playReceiveAnim(fighterMove);
                }

                
                print("decreasing health by " + getDamageAmount(fighterMove));
                health -= getDamageAmount(fighterMove);
                uiController.setHealth(transform.name, health);
            }
            else{
                // The death path mirrors grappleEnd: the win animation plays on the opponent, the
                // camera switches from the battle camera to SmoothFollow on the winner, this
                // component is disabled, and the tag picks the result screen.
                health = 0;
                
                animator.SetTrigger("dead");
                print(fighterName + " died by punch " + fighterMove.ToString());
                
                opponentGameObject.GetComponent<Animator>().SetTrigger("win");
                opponentGameObject.transform.LookAt(Camera.main.transform);
                Camera.main.GetComponent<SanjaysBattleCamera>().enabled = false;
                Camera.main.GetComponent<SmoothFollow>().enabled = true;
                Camera.main.GetComponent<SmoothFollow>().target = opponentGameObject.transform;

                this.enabled = false;
                if(tag == "enemy")
                {
                    Camera.main.GetComponent<singleplayerUI>().onWin();
                }
                else{
                    Camera.main.GetComponent<singleplayerUI>().onDeath();
                }
            }
            
        }
    }

    public void playSound(AudioClip clip)
    {
        GameUtils.playSound(clip, audioSource);
    }
    
    public void updateHumanInput()
    {
        // Nothing is read until the game has started, so x and z keep their last values and Update
        // still applies them.
        if(!GameUtils.started)
        {
            return;
        }
        
        // Movement input is read only in IDLE; every other state zeroes x and z, so the fighter
        // stops during attacks, hits and grapples.
        if(currentState == FighterStates.IDLE)
        {
            if(mobile)
            {
                Vector3 dir = getAccelerometer( Input.acceleration );
                // Tilts longer than one are scaled back to length one, keeping x and z within -1
                // to 1; the device y axis drives forward movement.
                if(dir.sqrMagnitude > 1)
                    dir.Normalize();

                x = dir.x;
                z = dir.y;

            }
            //PC and Mouse input
            else{
                x = Input.GetAxis("Horizontal");
                z = Input.GetAxis("Vertical");
            }

            
        }
        else{
            
            x = 0;
            z = 0;
        }
        // Guard keys are polled only off mobile; on mobile, guarding changes only through
        // userInputGuardOn and userInputGuardOff.
        if(!mobile)
        {
            if( Input.GetButton("guard"))
            {
                userInputGuardOn();
            }
            else{
                userInputGuardOff();
            }
        }
        
        animator.SetBool("guarding", guarding);

        // Attack buttons work only in IDLE; Fire1 punches in normal mode but shoots in rifle mode.
        if(currentState == FighterStates.IDLE && !mobile)
        {

            if(currentPlayerMode == playerMode.NORMAL)
            {
                if( Input.GetButtonDown("Fire1"))
                {
                    animator.SetTrigger("punch");
                }

                if( Input.GetButtonDown("Fire2"))
                {
                    animator.SetTrigger("kick");
                }

                if( Input.GetButtonDown("grapple"))
                {
                    performGrapple();
                }
                
                if( Input.GetButtonDown("bigpunch"))
                {
                    userInputBigPunch();
                }

                if( Input.GetButtonDown("bigkick"))
                {
                    userInputBigKick();
                }

                if( Input.GetButtonDown("legsweep"))
                {
                    userInputLegSweep();
                }

                
            }
            else if(currentPlayerMode == playerMode.RIFLE){
                if( Input.GetButtonDown("Fire1"))
                {
                    shoot();
                }
            }
        }

        
    }

    public void userInputGuardOn()
    {
        // Guarding can only start from IDLE or DEFEND, but userInputGuardOff clears it in any
        // state.
        if(currentState == FighterStates.IDLE || currentState == FighterStates.DEFEND)
            guarding = true;
    }

    public void userInputGuardOff()
    {
        guarding = false;
    }


    public void userInputBigPunch()
    {
        if(currentState == FighterStates.IDLE)
        {
            animator.SetTrigger("bigpunch");
        }
    }

    public void userInputBigKick()
    {
        if(currentState == FighterStates.IDLE)
        {
            animator.SetTrigger("bigkick");
        }
    }

    public void userInputPunch()
    {
        if(currentState == FighterStates.IDLE)
        {
            animator.SetTrigger("punch");
        }
    }

    public void userInputKick()
    {
        if(currentState == FighterStates.IDLE)
        {
            animator.SetTrigger("kick");
        }
    }

    public void userInputLegSweep()
    {
        if(currentState == FighterStates.IDLE)
        {
            animator.SetTrigger("legsweep");
        }
    }
    
    public void userInputGrapple(){
        if(currentState == FighterStates.IDLE)
        {
            performGrapple();
        }
    }
    
    public void performGrapple(){
        // A human must be in the enemy's CLOSE zone, while an AI grappler skips the range check;
        // opponentEnemy must be set for a human, and opponent for anyone.
        if(type == playerType.HUMAN && opponentEnemy.enemyZone != Enemy.enemyZone_distance.CLOSE) return;
        if(opponent.receiveGrapple())
        {
            // Landing a grapple spends the attacker's own streak and disables its smack button.
            thisPlayerGotHit();
            animator.SetTrigger("grapple");

            //Positioning the player exactly grappleDistance away from the opponent
            
            Vector3 directionVector = transform.position - opponentGameObject.transform.position;

            directionVector.Normalize();
            // Places the grappler grappleDistance from the opponent along the line between them:
            // with the opponent at the origin and the grappler at (3,0,0), the grappler moves to
            // (1.4,0,0).
            directionVector = opponentGameObject.transform.position + grappleDistance * directionVector;
            transform.position = directionVector;
        }
    }


    void Update () {

        

        if(type == playerType.HUMAN)
        {
            updateHumanInput();

            // The camera-relative vector only feeds the Animator blend values; the Rigidbody
            // velocity below uses x and z on world axes and clears vertical velocity every frame.
            Vector3 movement = Camera.main.transform.forward * z + Camera.main.transform.right * x;

            Vector3 relativeVelocity = transform.InverseTransformDirection(movement);
            
            rb.velocity = new Vector3(x * speed,0,z * speed);
            // Outside IDLE, DEFEND and CELEBRATE, the fighter keeps its current facing.
            if(currentState == FighterStates.IDLE || currentState == FighterStates.DEFEND || currentState == FighterStates.CELEBRATE)
            {
                transform.LookAt(new Vector3(opponentGameObject.transform.position.x, 0, opponentGameObject.transform.position.z));
            }

            animator.SetFloat("x", relativeVelocity.x);
            animator.SetFloat("z", relativeVelocity.z);
        }
	}

    GameObject FindClosestOpponent() {

        // A human targets the nearest object tagged enemy by squared distance, which gives the
        // same order as distance without a square root, and gets null when none exists; an AI
        // takes the first object tagged player.
        if(type == playerType.HUMAN)
        {
            GameObject[] gos;
            gos = GameObject.FindGameObjectsWithTag("enemy");
            GameObject closest = null;
            float distance = Mathf.Infinity;
            Vector3 position = transform.position;
            foreach (GameObject go in gos)
            {
                Vector3 diff = go.transform.position - position;
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {
                    closest = go;
                    distance = curDistance;
                }
            }
            return closest;
        }
        else{
            return GameObject.FindGameObjectWithTag("player");
        }
        
    }

    public void calibrateAccelerometer() {
        Vector3 fixedAccel = Input.acceleration;

        // Stores the rotation that takes the current tilt to (0,0,-1), so holding the device as it
        // was at calibration reads as no x or y tilt and gives no movement.
        Quaternion rot = Quaternion.FromToRotation(new Vector3(0f,0f,-1f), fixedAccel);
        calibrationQuaternion = Quaternion.Inverse(rot);
    }

    Vector3 getAccelerometer(Vector3 acceleration) {

        return calibrationQuaternion * acceleration;

    }

    Vector3 wantedDeadZone = Vector3.zero;

}
