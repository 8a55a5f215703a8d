/*
 * Drives a Rigidbody enemy through an integer action state: 0 idle, 1 patrol, 2 chase, 3 run-over
 * and 4 destroyed. Update picks the action from the player's distance, line of sight and speed,
 * stops effects that belong to other actions and reacts to hits; FixedUpdate runs groundCheck and
 * then the handler for the current action. All actions share one timer, which each start method
 * sets negative so the action waits until it climbs past zero. Trigger and collision callbacks
 * handle springs, hazards and water, and the InWater flag they keep governs grounding and the jump
 * applied in Update. ResetState restores the spawn state.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class BataBataBehaviour : MonoBehaviour
{
    /// <summary>
    /// Set by the water stay callbacks and cleared by the exit callbacks; groundCheck and the jump
    /// in Update read it.
    /// </summary>
    private bool InWater = false;
    public bool grounded { get;set; }

    /// <summary>
    /// Counts up in Update and is zeroed by groundCheck on every physics step out of water, so it
    /// measures time spent in water.
    /// </summary>
    private float BBtimer = 0;
    /// <summary>
    /// Cleared only when groundCheck grounds the enemy in water, so JumpForce is added once each
    /// time the enemy leaves water.
    /// </summary>
    private bool hasJumped = false;

    public Vector3 JumpForce;

    private int action = 0;
    private int lastaction = 0;

    private Rigidbody enemyBody;
    [SerializeField] private Animator enemyAnitor;

    [Header("Choper Specific")]
    public float delayOutOfWater = 0.5f;

    [SerializeField] private float generalVelocityLerp = 3;
    [SerializeField] private float gravitymultiplier = 0.75f;

    [SerializeField] public float chaseRange = 200;
    [SerializeField] public float detectionRange = 90;

    private PlayerBhysics player;
    private EnemyHealth health;

    [SerializeField] private Transform tire;
    [SerializeField] private Vector3 tireRotDir;
    [SerializeField] private Vector3 groundNormal;
    private float timer;

    [SerializeField] private bool IsFlying;
    /// <summary>
    /// Detection radius with hysteresis: it is detectionRange until the player is seen, then
    /// chaseRange. With 90 and 200, the player is spotted inside 90 units and lost only beyond 200.
    /// </summary>
    private float rangeCheck;

    [SerializeField] private SphereCollider HitCollider;
    private HomingTargetHolder HommingTgt;

    [Header("General Items")]
    private Vector3 startingPoint;

    private bool inrange = false;
    private bool seePlayer = false;

    [Header("Patrol and idle")]
    [SerializeField] private float idleTimeout = 3;

    [SerializeField] private float idleBraking = 0.95f;
    [SerializeField] private float patrolspeed = 7;
    [SerializeField] private float patrolCompletitionRange = 5;
    [SerializeField] private float patrolLerpTimeMult = 0.5f;

    [SerializeField] private float patrolLerpRotation;

    [SerializeField] private AnimationCurve patrolAcel;
    public float patrolRange = 50;
    private Vector3 patrolWP;

    [Header("Chase Action")]
    [SerializeField] private float noticeTime = 0.5f;

    [SerializeField] private float chaseRotLerp = 20;

    [SerializeField] private float chaseCloseInSpeed = 5;
    [SerializeField] private float chaseStartSpeed = 20;
    [SerializeField] private float chaseMaxDistanceMult = 250;
    [SerializeField] private float chaseMaxSpeedOveral = 220;
    public float UnderwaterChaseVerticalChange = -5;
    [SerializeField] public Vector3 chasePlayerOffset;
    [HideInInspector]
    public Vector3 chasePlayerOffsetExtra;
    [SerializeField] private float chaseAcelerationTimerMult = 0.33f;
    private Vector3 chaseDir;
    [SerializeField] private AnimationCurve ChaseAceleration;

    private float playerSpeed;
    private float currentSpeed;

    [Header("Run Over Action")]
    [SerializeField]
    private float ROMaxSpeedTrigger = 90;

    [SerializeField] private float ROStartDelay;
    [SerializeField] private float ROMaxSpeed = 100;
    [SerializeField] private float RORotationLerp = 20;
    [SerializeField] private float ROCompletitionRange = 4;
    [SerializeField] private AnimationCurve ROAceleration;
    [SerializeField] private float ROAcelTimerMult;

    [SerializeField] private ParticleSystem BurnoutSmoke;

    [SerializeField] private ParticleSystem JetEngine_R;
    [SerializeField] private ParticleSystem JetEngine_L;
    [SerializeField] private ParticleSystem RuningTrail;

    [Header("SoundEffects")]
    [SerializeField] private AudioSource audioSrc;

    [SerializeField] private AudioClip noticeSound;
    [SerializeField] private AudioClip Splash;
    [SerializeField] private bool sndBurnout;
    [Header("Damage")]
    [SerializeField] private AudioClip damageSound;
    [SerializeField] private float explosionTime;
    [Header("Raycast")]
    [SerializeField] private LayerMask rayMask;
    RaycastHit hit;
    void Start()
    {
        player = PlayerBhysics.MasterPlayer;
        enemyBody = GetComponent<Rigidbody>();
        HommingTgt = GetComponent<HomingTargetHolder>();
        health = GetComponent<EnemyHealth>();
        ResetState();
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {
            player = PlayerBhysics.MasterPlayer;
        }
        // Action trigers
        if (player != null && action != 4)
        {
            float distanceSqrd = (transform.position - player.transform.position).sqrMagnitude;
            inrange = distanceSqrd < (rangeCheck * rangeCheck);
            // Line of sight is tested only while the player is unseen; once seePlayer is true it
            // stays true until the player leaves rangeCheck.
            if (!seePlayer && inrange && Physics.Raycast(transform.position + transform.up, player.transform.position - transform.position, out hit, rangeCheck, rayMask))
            {
                seePlayer = hit.collider.GetComponentInParent<PlayerBhysics>() == player;
            }
            if (inrange && seePlayer)
            {
                rangeCheck = chaseRange;
                // Slow players trigger run-over and fast ones trigger chase; a speed exactly equal
                // to ROMaxSpeedTrigger starts neither.
                if (player.SpeedMagnitude < ROMaxSpeedTrigger && action != 3)
                {
                    startRunningOver();
                }
                if (player.SpeedMagnitude > ROMaxSpeedTrigger && action != 2)
                {
                    startChase();
                }
            }
            else
            {
                seePlayer = false;
                rangeCheck = detectionRange;
            }

            if (action > 1)
            {
                // Losing the player moves the patrol centre to the current position, so later
                // waypoints are drawn around where the chase ended.
                if ((!inrange && grounded) || !seePlayer)
                {
                    startingPoint = transform.position;
                    startIdle();
                }
            }

            if (action != 3 && BurnoutSmoke.isPlaying)
            { BurnoutSmoke.Stop(); }
            if (action !=3) { sndBurnout = false; }
            
            if (action < 2)
            {
                if (JetEngine_L.isPlaying) { JetEngine_L.Stop(); }
                if (JetEngine_R.isPlaying) { JetEngine_R.Stop(); }
            }
            if (health.GotHit)
            {
                enemyAnitor.SetTrigger("Hit");
                StartDamage();
            }
        }
        BBtimer += Time.deltaTime;
        // Because hasJumped resets only when groundCheck grounds in water, the enemy gets one kick
        // of JumpForce on each exit from water.
        if (!hasJumped && !InWater)
        {
            enemyBody.velocity += JumpForce;
            hasJumped = true;
        }

    }
    void FixedUpdate()
    {
        if (player != null)
        {
            // In FixedUpdate, Time.deltaTime returns the fixed step, so the shared timer advances
            // in physics time.
            timer += Time.deltaTime;
            groundCheck();
            switch (action)
            {
                case 0:
                    idle();
                    return;

                case 1:
                    patrol();
                    return;

                case 2:
                    chasing();
                    return;

                case 3:
                    runOver();
                    return;

                case 4:
                    destroyEnemy();
                    return;
            }
        }
    }

    // Action: Idle
    void startIdle()
    {
        lastaction = action;
        action = 0;
        enemyAnitor.SetInteger("Action", 0);
        // With idleTimeout 3, the timer runs from -3 to 0 and idle switches to patrol after 3
        // seconds.
        timer = -idleTimeout;
    }
    void idle()
    {
        // Braking multiplies velocity by idleBraking on each physics step, only while grounded:
        // 0.95 removes 5% per step.
        if (enemyBody.velocity.sqrMagnitude > 0.1f && grounded)
        {
            enemyBody.velocity *= idleBraking;
        }
        if (timer > 0)
        {
            startPatrol();
        }
    }

    // Action: Patrol
    void startPatrol()
    {
        lastaction = action;
        action = 1;
        enemyAnitor.SetInteger("Action", 0);
        // Picks a random waypoint around startingPoint; the timer is reset because it feeds the
        // patrol acceleration curve.
        patrolWP = generateWP(false);
        timer = 0;
    }
    void patrol()
    {
        Vector3 horizontalDiff = patrolWP - transform.position;
        horizontalDiff.y = 0;
        // Distance is measured on the horizontal plane only, so height differences never block
        // reaching the waypoint.
        if (horizontalDiff.sqrMagnitude > (patrolCompletitionRange * patrolCompletitionRange))
        {
            // The curve is sampled at timer times patrolLerpTimeMult: with 0.5, two seconds of
            // patrol read the curve at 1.
            float aceleration = patrolAcel.Evaluate(timer * patrolLerpTimeMult);
            Vector3 direction = patrolWP - transform.position;
            turnTowardsDir(patrolWP, Vector3.zero, patrolLerpRotation);
            if (grounded)
            {
                enemyBody.velocity = Vector3.Lerp(enemyBody.velocity, direction.normalized * patrolspeed * aceleration, Time.deltaTime * generalVelocityLerp);
            }
            if (!IsFlying)
            {
                enemyBody.velocity += Physics.gravity * Time.deltaTime;
            }
        }
        else
        {
            startIdle();
        }
    }


    // Action: Chasing
    void startChase()
    {
        lastaction = action;
        action = 2;
        enemyAnitor.SetInteger("Action", 1);
        enemyAnitor.SetTrigger("ChangeAction");
        playSound(noticeSound, false, true);
        currentSpeed = chaseStartSpeed;
        playerSpeed = 0;
        // The chase waits noticeTime seconds after the notice sound before moving.
        timer = -noticeTime;
    }
    void chasing()
    {
        if (timer > 0)
        {
            if (!JetEngine_L.isPlaying) { JetEngine_L.Play(); }
            if (!JetEngine_R.isPlaying) { JetEngine_R.Play(); }

            // The offset is rotated by the player's sound object's rotation, so it stays in that
            // object's local frame while the player turns.
            Vector3 offset = player.Resources.Sounds.transform.rotation * (chasePlayerOffset + chasePlayerOffsetExtra);
            if (player.IsUnderwater == false)
            { offset.y -= UnderwaterChaseVerticalChange; }
            Vector3 playerVelocity = player.p_rigidbody.velocity;

            chaseDir = (player.transform.position + offset) - transform.position;
            // The catch-up term grows with squared distance and is capped. At 20 units, 400 * 0.03
            // = 12, which adds 60 with chaseCloseInSpeed 5; at 100 units, 300 is capped to 250.
            float DistanceFix = Mathf.Min(chaseMaxDistanceMult, chaseDir.sqrMagnitude * 0.03f);
            // Aims at where the player will be in one second at its current velocity, not at the
            // chase target.
            turnTowardsDir(player.transform.position + playerVelocity, Vector3.zero, chaseRotLerp);

            float acelration = ChaseAceleration.Evaluate(timer * chaseAcelerationTimerMult);
            // The remembered player speed decays by 0.5% per step unless the player is faster, so
            // short slowdowns do not drop the chase speed at once.
            playerSpeed = Mathf.Max(player.SpeedMagnitude, playerSpeed * 0.995f);
            float offsetSpeed = playerSpeed + (DistanceFix * chaseCloseInSpeed);
            currentSpeed = Mathf.Min(Mathf.Lerp(currentSpeed, offsetSpeed, acelration), chaseMaxSpeedOveral);

            if (grounded)
            {
                Vector3 direction = chaseDir.normalized * currentSpeed;
                if (!player.Grounded && !IsFlying)
                {
                    direction.y = enemyBody.velocity.y;
                }
                // If the enemy is airborne, the timer is set to 0.1 so the acceleration curve
                // restarts near its beginning on landing.
                enemyBody.velocity = Vector3.Lerp(enemyBody.velocity, direction, Time.deltaTime * generalVelocityLerp);
            }
            else
                timer = 0.1f;
        }
    }

    // Action: Run0ver
    void startRunningOver()
    {
        lastaction = action;
        action = 3;
        enemyAnitor.SetInteger("Action", 1);
        enemyAnitor.SetTrigger("ChangeAction");
        playSound(noticeSound, false, true);
        // Switching from a chase skips the wind-up; any other entry waits ROStartDelay seconds in
        // the burnout phase first.
        if(lastaction == 2)
        {
            timer = 0;
        }
        else
             timer = -ROStartDelay;
    }
    void runOver()
    {
        if (timer > 0)
        {
            if (BurnoutSmoke.isPlaying)
            { BurnoutSmoke.Stop(); }

            enemyAnitor.SetBool("Release", false);

            Vector3 targetPos = player.transform.position;
            Vector3 horizontalDiff = targetPos - transform.position;
            horizontalDiff.y = 0;
            if (horizontalDiff.sqrMagnitude > ROCompletitionRange * ROCompletitionRange)
            {
                float acelration = ROAceleration.Evaluate(timer * ROAcelTimerMult);
                Vector3 direction = targetPos - transform.position;
                // When the player is airborne and the enemy cannot fly, the charge and the turn
                // stay level at the enemy's own height.
                if (!player.Grounded && !IsFlying)
                {
                    direction.y = 0;
                    targetPos.y = transform.position.y;
                }
                turnTowardsDir(targetPos, Vector3.zero, RORotationLerp);
                if (grounded)
                {
                    enemyBody.velocity = Vector3.Lerp(enemyBody.velocity, direction.normalized * ROMaxSpeed * acelration, Time.deltaTime * generalVelocityLerp);
                }

                if (!IsFlying)
                {
                    enemyBody.velocity += Physics.gravity * Time.deltaTime;
                }

            }
            else
            {
                // Reaching the player sends the enemy back into a burnout wind-up three times as
                // long as the first.
                timer = -ROStartDelay * 3;
            }
        }
        else
        {
            // Wind-up phase: the enemy turns toward the player, brakes and plays the smoke and
            // jets until the timer reaches zero.
            Vector3 targetPos = player.transform.position;
            turnTowardsDir(targetPos, Vector3.zero, RORotationLerp);
            if (grounded)
            {
                if (enemyBody.velocity.sqrMagnitude > 0.1f)
                {
                    enemyBody.velocity *=idleBraking;
                }
                if (!BurnoutSmoke.isPlaying)
                { BurnoutSmoke.Play(); }
                sndBurnout = true;
                if (!JetEngine_L.isPlaying) { JetEngine_L.Play(); }
                if (!JetEngine_R.isPlaying) { JetEngine_R.Play(); }

                // The last 0.2 seconds of the wind-up set the Release animator flag and stop the
                // burnout sound flag.
                if (timer > -0.2f)
                {
                    enemyAnitor.SetBool("Release", true);
                    sndBurnout = false;
                }
            }
            else
            {
                // Leaving the ground during the wind-up restarts it from the full delay.
                timer = -ROStartDelay;
            }
        }
    }


    // Action: Damage
    void StartDamage()
    {
        // The enemy is removed after explosionTime seconds, once destroyEnemy sees the timer pass
        // zero.
        timer = -explosionTime;
        HitCollider.enabled = false;
        HommingTgt.enabled = false;
        playSound(damageSound, false, true);
        // Launches the enemy along the player's horizontal velocity scaled by 1.2 and upward by
        // the player's vertical speed plus 10. A player velocity of (10, -4, 0) gives (12, 14, 0).
        enemyBody.velocity = new Vector3(player.p_rigidbody.velocity.x * 1.2f, Mathf.Abs(player.p_rigidbody.velocity.y) + 10, player.p_rigidbody.velocity.z * 1.2f);
        enemyBody.angularVelocity = Random.insideUnitSphere * 5;
        action = 4;
        enemyAnitor.SetInteger("Action", 4);
    }
    void destroyEnemy()
    {
        if (timer > 0)
        {
            // Runs on every physics step after the delay until EnemyHealth acts on the damage.
            GetComponent<EnemyHealth>().DealDamage(10);
        }
    }

    //Aditional functions
    Vector3 generateWP(bool toplayer)
    {
        // Random.insideUnitSphere is scaled by a random length up to patrolRange, then its height
        // is replaced by the enemy's own, so only the horizontal spread matters.
        Vector3 wp = startingPoint + Random.insideUnitSphere * Random.Range(0, patrolRange);
        if (toplayer)
        {
            wp = player.transform.position;
        }
        wp.y = transform.position.y;
        return wp;
    }
    void turnTowardsDir(Vector3 targetdir, Vector3 correctDirection, float rotationLerp)
    {
        // targetdir is a world position; the look direction runs from the enemy to it, with
        // groundNormal as up and correctDirection as an extra Euler turn.
        Quaternion lookRotation = Quaternion.LookRotation(targetdir - transform.position, groundNormal) * Quaternion.Euler(correctDirection);
        // The blend factor is deltaTime * rotationLerp * 0.3: with rotationLerp 20 and a 0.02 s
        // step, the enemy covers 12% of the remaining turn.
        transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * rotationLerp *0.3f);
    }
    public virtual void groundCheck()
    {
        if (!InWater)
        {
            // The ray starts one unit above the pivot and is two units long, so it detects ground
            // up to one unit below the pivot. With no hit, the player's gravity scaled by
            // gravitymultiplier is added.
            if (!Physics.Raycast(transform.position + transform.up, -transform.up, out hit, 2, rayMask))
            {
                enemyBody.velocity += player.Gravity * gravitymultiplier;
            }
            grounded = false;
            groundNormal = Vector3.up;
            enemyAnitor.SetBool("Grounded", false);
            BBtimer = 0;
            enemyBody.freezeRotation = false;
        }
        else
        {
            // Grounding happens only after the enemy has spent delayOutOfWater seconds in water;
            // this also re-arms the jump in Update.
            if (BBtimer > delayOutOfWater)
            {
                grounded = true;
                hasJumped = false;
                enemyBody.freezeRotation = true;
            }
        }
    }
    /// <summary>
    /// Called from Start and by BataBataController after it pushes new ranges. The null checks let
    /// it run before Start has fetched these components.
    /// </summary>
    public void ResetState()
    {
        action = 0;
        startingPoint = transform.position;
        rangeCheck = detectionRange;
        transform.rotation = Quaternion.identity;
        patrolWP = generateWP(false);
        HitCollider.enabled = true;
        if (HommingTgt != null) { HommingTgt.enabled = true; }
        if (health != null) { health.GotHit = false; }
        if (enemyAnitor != null) { enemyAnitor.ResetTrigger("Hit"); }
        if (enemyBody != null)
        {
            enemyBody.velocity = Vector3.zero;
            enemyBody.angularVelocity = Vector3.zero;
        }
    }
    void playSound(AudioClip clip, bool loop, bool playAnyway)
    {
        // The non-short-circuit | still just means: play if the source is idle or playAnyway is
        // set.
        if (!audioSrc.isPlaying | playAnyway)
        {
            audioSrc.clip = clip;
            audioSrc.loop = loop;
            audioSrc.Play();
        }
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, patrolRange);
    }

    //Collision detection
    private void OnTriggerEnter(Collider col)
    {
        //Spring Activation
        if(col.CompareTag("Spring") && col.GetComponent<Spring_Proprieties>() != null)
        {
            Spring_Proprieties spring = col.GetComponent<Spring_Proprieties>();
            // activate spring lock
            transform.position = col.transform.GetChild(0).position;
            if (col.GetComponent<AudioSource>())
            { col.GetComponent<AudioSource>().Play(); };
            if (spring.IsAdditive == true)
            {
                // Additive springs keep part of the current speed. At velocity (10, -5, 0), with
                // SpringAditivePlayerLoss 0.5 and SpringForce 20, the force is about 11.18 * 0.5 +
                // 20 = 25.6.
                float classicForce = enemyBody.velocity.magnitude * spring.SpringAditivePlayerLoss + spring.SpringForce;
                if(spring.AdditveInvertDir)
                { classicForce = -classicForce; }
                // The vertical component is made positive, or negative when inverted, then blended
                // toward the spring's up axis by SpringAditiveInfluence.
                Vector3 classicDir = new Vector3(enemyBody.velocity.x, Mathf.Abs(enemyBody.velocity.y), enemyBody.velocity.z);
                if(spring.AdditveInvertDir)
                { classicDir.y = -classicDir.y; }
                Vector3 influencedDir = (classicDir.normalized + spring.transform.up * spring.SpringAditiveInfluence).normalized;
                enemyBody.velocity = influencedDir * classicForce;
            }
            else
            {
                // Non-additive springs replace 95% of the velocity with 90% of SpringForce along
                // the spring's up axis.
                enemyBody.velocity = Vector3.Lerp(enemyBody.velocity, (spring.transform.up * spring.SpringForce) * 0.9f, 0.95f);
            }
        }
        if(col.CompareTag("Hazard") || col.CompareTag("Pit"))
        {
            StartDamage();
        }
    }
    public void OnCollisionEnter(Collision col)
    {
        if(col.collider.CompareTag("Hazard"))
        {
            StartDamage();
        }
    }
    private void OnCollisionStay(Collision col)
    {
        if (col.collider.CompareTag("Water"))
        {
            // Splashes only on the first contact, while InWater is still false.
            if (!InWater)
            { playSound(Splash, false, true); col.collider.GetComponent<WaterCollider>().MakeASplash(transform.position); }
            InWater = true;
        }
    }
    private void OnCollisionExit(Collision col)
    {
        if (col.collider.CompareTag("Water"))
        {
            InWater = false;
            playSound(Splash, false, true);
            col.collider.GetComponent<WaterCollider>().MakeASplash(transform.position);
        }
    }
    private void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("Water"))
        {
            if (!InWater)
            { playSound(Splash, false, true); col.GetComponent<WaterCollider>().MakeASplash(transform.position); }
            InWater = true;
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Water"))
        {
            InWater = false;
            // Leaving trigger water splashes only above 10 units per second, compared as a squared
            // speed.
            if (enemyBody.velocity.sqrMagnitude > (10 * 10))
            {
                playSound(Splash, false, true);
                col.GetComponent<WaterCollider>().MakeASplash(transform.position);
            }
        }
    }
}
