/*
 * Runs an enemy as a three-state machine held in Actions and mirrored into the Animator's
 * "Actions" integer. Update checks range and line of sight each frame and switches to attack once
 * the player is seen. FixedUpdate applies the ground check and extra gravity, then runs the
 * current state only while grounded. A shared timer counts up each physics step, and each Start
 * method sets it negative so the state's delays end when it crosses zero. Patrol waypoints are
 * picked around OriginalPosition, which attack mode moves to where an attack ends.
 */
using UnityEngine;

public class BadnikController : MonoBehaviour
{
    [SerializeField] Animator AniController;
    Rigidbody enemyBody;
    /// <summary>
    /// Current state: 0 idle, 1 patrol, 2 attack; other values run no state routine.
    /// </summary>
    [SerializeField] int Actions;
    [SerializeField] float RotationSpeed = 0; float timer;

    PlayerBhysics player; Vector3 OriginalPosition;

    [SerializeField] bool grounded = false, IsFlyingEnemy = false;

    [Header("GroundCheck")] [SerializeField] float raySize = 1.1f, gravityMultiplier = 0.65f;

    [Header("Patrol")]
    [SerializeField] float PatrolRadius = 0; [SerializeField] float PatrolSpeed = 0; [Header("Patrol")] [SerializeField] float PatrolTimeout = 20; [SerializeField] float PatrolAcell = 1f;
    Vector3 Target;

    [Header("Idle")]
    [SerializeField] float IdleTimer = 0;

    [Header("AttackMode")]
    [SerializeField] bool CanShoot = false;
    [SerializeField] float AttackRange = 0; [SerializeField] float RateofFire = 0; [SerializeField] Transform FirePoint;
    [SerializeField] float ChaseSpeed = 0; [SerializeField] float AttackAcel = 5f; [SerializeField] float AttackDelay = 0.4f; [SerializeField] float chaselerp;
    Vector3 PlayerTarget; RaycastHit hit;

    bool canSee = false; [Header("EyeSight")] [SerializeField] float eyeHeight = 1; RaycastHit eyeHit;
    void Start()
    {
        player = FindObjectOfType<PlayerBhysics>();
        enemyBody = GetComponent<Rigidbody>();
        OriginalPosition = transform.position;
    }

    void Update()
    {
        // Squared distances are compared, so no square root is taken; outside AttackRange sight is
        // simply cleared.
        if ((transform.position - player.transform.position).sqrMagnitude < AttackRange * AttackRange)
        {
            LookForPlayer();
        }
        else
            canSee = false;
        
        // The Actions check stops attack mode from restarting every frame, which would keep
        // resetting timer and PlayerTarget.
        if (canSee && Actions != 2)
            StartAttackMode();
    }

    void FixedUpdate()
    {
        CheckGround();
        timer += Time.deltaTime;
        if (grounded)
        {
            // These are separate ifs, so when Move switches to idle, Idle also runs in the same
            // step.
            if (Actions == 1) { Move(); } if (Actions == 0) { Idle(); } if (Actions == 2) { AttackMode(); }
        }
    }

    void StartIdle()
    {
        Actions = 0;
        AniController.SetInteger("Actions", 0);
        // Idle lasts IdleTimer seconds: with IdleTimer 3 the timer starts at -3 and patrol can
        // begin once it passes 0.
        timer = -IdleTimer;
    }

    void Idle()
    {
        // Horizontal speed keeps 95% per step while vertical speed is left to gravity; after 20
        // steps about 36% remains.
        Vector3 tmp = enemyBody.velocity * 0.95f;
        tmp.y = enemyBody.velocity.y;
        enemyBody.velocity = tmp;

        // With PatrolRadius 0 the enemy never patrols and only leaves idle by seeing the player.
        if (timer > 0 && PatrolRadius > 0)
        {
            StartPatrolling();
        }
    }

    void StartPatrolling()
    {
        Actions = 1;
        timer = 0;
        AniController.SetInteger("Actions", 1);
        GeneratePatrolWP();
    }

    void Move()
    {
        // 100 is a squared distance, so patrol ends within 10 units of the waypoint or after
        // PatrolTimeout seconds, whichever comes first.
        if ((transform.position - Target).sqrMagnitude > 100 && timer < PatrolTimeout)
        {
            Vector3 tmp = Vector3.Lerp(enemyBody.velocity, (Target - transform.position).normalized * PatrolSpeed, PatrolAcell * Time.deltaTime);
            tmp.y = enemyBody.velocity.y;
            enemyBody.velocity = tmp;
            Quaternion lookOnLook = Quaternion.LookRotation(Target - transform.position, Vector3.up);
            transform.rotation = Quaternion.Lerp(transform.rotation, lookOnLook, Time.deltaTime * RotationSpeed);
        }
        else StartIdle();
    }

    void StartAttackMode()
    {
        Debug.Log("test");
        Actions = 2;
        AniController.SetInteger("Actions", 2);
        // With AttackDelay 0.4 and RateofFire 1 the timer starts at -1.4: it brakes for 0.4 s,
        // then chases, and passes 0 one second later.
        timer = -AttackDelay + -RateofFire;
        PlayerTarget = player.transform.position;
    }

    void AttackMode()
    {

        if (timer < -RateofFire)
        {
            Vector3 tmp = enemyBody.velocity * 0.97f;
            tmp.y = enemyBody.velocity.y;
            enemyBody.velocity = tmp;
        }

        Vector3 targtmp = player.transform.position;
        targtmp.y = transform.position.y;
        Quaternion lookOnLook = Quaternion.LookRotation(targtmp - transform.position, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, lookOnLook, Time.deltaTime * RotationSpeed);

        if (timer > -RateofFire)
        {
            // PlayerTarget trails the real player at rate chaselerp, so the chase heads toward
            // where the player was.
            PlayerTarget = Vector3.Lerp(PlayerTarget, targtmp, Time.deltaTime * chaselerp);
            PlayerTarget.y = transform.position.y;
            Vector3 tmp = Vector3.Lerp(enemyBody.velocity, (PlayerTarget - transform.position).normalized * ChaseSpeed, AttackAcel * Time.deltaTime);
            tmp.y = enemyBody.velocity.y;
            enemyBody.velocity = tmp;

            // Resetting to exactly -RateofFire skips the chase for one step, then a new
            // RateofFire-long cycle runs; without CanShoot the timer just keeps rising.
            if (timer > 0 && CanShoot)
            {
                timer = -RateofFire;
            }
        }

        // Sight is cleared outside AttackRange, so leaving range also ends the attack; being
        // within 6 units ends it too.
        if (!canSee || (targtmp - transform.position).sqrMagnitude < 6 * 6)
        {
            StartIdle();
            OriginalPosition = transform.position;
        }
    }

    void GeneratePatrolWP()
    {
        Debug.Log("GeneratePatrolWP");
        // The waypoint lies within PatrolRadius of OriginalPosition horizontally, at the enemy's
        // current height.
        Vector3 tmp = Random.insideUnitSphere * PatrolRadius + OriginalPosition;
        tmp.y = transform.position.y;
        Target = tmp;
    }
    void CheckGround()
    {
        Debug.DrawRay(transform.position + Vector3.up, Vector3.down * raySize, Color.red);
        // The ray starts 1 unit above the pivot, so the default 1.1 reaches 0.1 below it; flying
        // enemies always count as grounded and never get the extra gravity.
        grounded = Physics.Raycast(transform.position + Vector3.up, Vector3.down, out hit, raySize) || IsFlyingEnemy;

        // The player's Gravity vector is added once per physics step, not scaled by time.
        if (!grounded) { enemyBody.velocity += player.Gravity * gravityMultiplier; }
    }

    void LookForPlayer()
    {
        canSee = false;
        // The ray leaves from eye height but its direction is taken from the body's pivot; the
        // first collider hit decides, so anything in between blocks sight.
        if (Physics.Raycast(transform.position + (transform.up * eyeHeight), (player.transform.position - transform.position).normalized, out eyeHit, AttackRange))
        {
            canSee = eyeHit.collider.CompareTag("Player");
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, PatrolRadius);
        
        Gizmos.color = Color.red;
        Debug.DrawRay(transform.position + (transform.up * eyeHeight), transform.forward * AttackRange);
    }
}
