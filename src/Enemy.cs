using UnityEngine;

/// <summary>
/// The computer fighter in single player: walks up to the player, attacks and grapples through its
/// own FighterSP.
/// </summary>
public class Enemy : MonoBehaviour {

    public enum enemyZone_distance
    {
        CLOSE,
        FAR
    }
    public enemyZone_distance enemyZone = enemyZone_distance.FAR;

    public Transform playa;
    /// <summary>
    /// 1 is the normal pace; FighterSP sets it for fast-mo and slow-mo.
    /// </summary>
    public float speed = 1f;
    public float walkSpeed = 4f;
    public float reach = 1.6f;
    public float attackInterval = 1.5f;
    public float backOffSeconds = 0.5f;

    FighterSP fighter;
    Rigidbody rb;
    BoundaryCheck[] checkers;
    float nextAttack;
    float backOffUntil;
    int lastPunchStreak;

    // Use this for initialization
    void Start () {
        fighter = GetComponent<FighterSP>();
        rb = GetComponent<Rigidbody>();
        checkers = GetComponentsInChildren<BoundaryCheck>();
    }

    void Update () {
        if (!GameUtils.started || !fighter.enabled)
        {
            return;
        }
        Vector3 toPlayer = new Vector3(playa.position.x - transform.position.x, 0, playa.position.z - transform.position.z);
        enemyZone = toPlayer.magnitude < reach ? enemyZone_distance.CLOSE : enemyZone_distance.FAR;
        transform.LookAt(new Vector3(playa.position.x, transform.position.y, playa.position.z));

        // A landed hit raises the streak: step back for a moment.
        if (fighter.punchStreak > lastPunchStreak)
        {
            backOffUntil = Time.time + backOffSeconds;
        }
        lastPunchStreak = fighter.punchStreak;

        Vector3 velocity = Vector3.zero;
        if (fighter.currentState == FighterStates.IDLE)
        {
            if (Time.time < backOffUntil)
            {
                velocity = -toPlayer.normalized * walkSpeed * speed;
            }
            else if (enemyZone != enemyZone_distance.CLOSE)
            {
                velocity = toPlayer.normalized * walkSpeed * speed;
            }
            else if (Time.time >= nextAttack)
            {
                attack();
                nextAttack = Time.time + attackInterval / speed;
            }
        }
        // Stand at the arena's edge rather than walk towards a checker that is outside it.
        foreach (BoundaryCheck checker in checkers)
        {
            if (checker.isOutside && checker.name == "boundary_checker" && Vector3.Dot(velocity, checker.transform.position - transform.position) > 0)
            {
                velocity = Vector3.zero;
            }
        }
        rb.velocity = velocity;
    }

    void attack()
    {
        if (fighter.punchStreak >= fighter.punchStreakLimit)
        {
            fighter.userInputGrapple();
            return;
        }
        switch (Random.Range(0, 5))
        {
            case 0:
                fighter.userInputPunch();
                break;
            case 1:
                fighter.userInputKick();
                break;
            case 2:
                fighter.userInputBigPunch();
                break;
            case 3:
                fighter.userInputBigKick();
                break;
            default:
                fighter.userInputLegSweep();
                break;
        }
    }

    /// <summary>
    /// Called by MovementArea when the master boundary checker leaves the arena: stop backing off
    /// and turn back to the player.
    /// </summary>
    public void wentOutside()
    {
        backOffUntil = 0;
        transform.LookAt(new Vector3(playa.position.x, transform.position.y, playa.position.z));
    }
}
