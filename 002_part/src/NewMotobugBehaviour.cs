/*
 * Drives a ground enemy through a small state machine held in action: 0 idle, 1 patrol, 2 chase, 3
 * run over, 4 dying. Update watches the player with a squared-distance check and a line-of-sight
 * raycast. It picks chase or run over by comparing the player's speed with ROMaxSpeedTrigger,
 * falls back to idle when sight is lost, and handles effects and damage. FixedUpdate advances the
 * shared timer, refreshes grounded and runs the current state's step. Each start method sets
 * action, the animator's Action value and timer, and most steps wait for timer to rise past zero,
 * so negative timer values act as countdowns.
 */
using UnityEngine;

public class NewMotobugBehaviour : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// State code read by FixedUpdate's switch: 0 idle, 1 patrol, 2 chase, 3 run over, 4 dying.
    /// Update's detection block is skipped in state 4.
    /// </summary>
    private int action;


    /// <summary>
    /// Previous state, set by each start method except StartDamage; startRunningOver reads it to
    /// skip the rev-up when coming straight from a chase.
    /// </summary>
    private int lastaction;


    [SerializeField]
    private float generalVelocityLerp = 3f;//general smoothing actions for all actions

    [SerializeField]
    private float gravitymultiplier = 0.75f;//how much it conters to go back down

    private Rigidbody enemyBody;
    [SerializeField]
    private Animator enemyAnitor;

    /// <summary>
    /// Connects to the player instance
    /// </summary>
    private PlayerBhysics player;
    private EnemyHealth health;

    public bool grounded { get;  set; }

    /// <summary>
    /// Start disables it, and Update then keeps it enabled only while chasing.
    /// </summary>
    private CameraTargetController cameraChanges;


    #region Tire control
    [SerializeField]
    private Transform tire;

    [SerializeField]
    private Vector3 tireRotDir;

    [SerializeField]
    private Vector3 groundNormal;
    #endregion


    #region General Variables

    /// <summary>
    /// Timer every action change
    /// </summary>
    private float timer;

    /// <summary>
    /// Check if this enemy is floating and ignores gravity
    /// </summary>
    [SerializeField]
    private bool IsFlying;
    /// <summary>
    /// The range in which this will transitin from idle to chase^^
    /// </summary>
    private float rangeCheck;

    /// <summary>
    /// Both ranges feed rangeCheck: while the player is seen it widens to chaseRange, otherwise it
    /// returns to detectionRange, so losing the player takes more distance than noticing them.
    /// </summary>
    [SerializeField]
    public float chaseRange = 200;

    [SerializeField]
    public float detectionRange = 90;

    [SerializeField]
    private SphereCollider HitCollider;
    private HomingTargetHolder HommingTgt;

    [Header("General Items")]
    /// <summary>
    /// The starting point this object was spawned
    /// </summary>
    private Vector3 startingPoint;

    /// <summary>
    /// If by some way the object entered the range - in range
    /// </summary>
    private bool inrange;

    /// <summary>
    /// Is seeing the player
    /// </summary>
    private bool seePlayer;

    #endregion


    #region Idle and patrol variables

    [Header("Patrol and idle")]
    [SerializeField]
    private float idleTimeout = 3;

    /// <summary>
    /// Multiplied into velocity on every braking step, so 0.95 at a 0.02 s fixed step leaves about
    /// 8% of the speed after one second (0.95^50).
    /// </summary>
    [SerializeField]
    private float idleBraking = 0.95f;

    [SerializeField]
    private float patrolspeed = 7;


    [SerializeField]
    private float patrolLerpRotation;

    [SerializeField]
    private float patrolCompletitionRange = 5f;

    [SerializeField]
    private AnimationCurve patrolAcel;

    [SerializeField]
    private float patrolLerpTimeMult = 0.5f;

    /// <summary>
    /// Where to move
    /// </summary>
    private Vector3 patrolWP;

    public float patrolRange = 50;

    #endregion


    #region Chase variables
    /// <summary>
    /// Offset to keep the motobug from crasshing
    /// </summary>
    [SerializeField]
    public Vector3 chasePlayerOffset;

    [HideInInspector]
    public Vector3 chasePlayerOffsetExtra;

    [Header("Chase Action")]
    [SerializeField]
    private float noticeTime = 0.5f;

    [SerializeField]
    private float chaseRotLerp = 20;

    [SerializeField]
    private float chaseCloseInSpeed = 5;

    [SerializeField]
    private float chaseStartSpeed = 20;

    /// <summary>
    /// Upper bound for DirFactor in chasing, which grows as 0.03 times the squared distance to the
    /// offset point.
    /// </summary>
    [SerializeField]
    private float chaseMaxDistanceMult = 250;

    [SerializeField]
    private float chaseMaxSpeedOveral = 220;

    private Vector3 chaseDir;

    [SerializeField]
    private AnimationCurve ChaseAceleration;

    [SerializeField]
    private float chaseAcelerationTimerMult = 0.33f;
    #endregion

    #region Jump stuff
    /// <summary>
    /// JumpDir is given in a frame that faces the aim point with groundNormal as up; its z
    /// component also sets how far ahead of the player the aim point lies.
    /// </summary>
    [Header("Jump Attack")]
    [SerializeField]
    private Vector3 JumpDir;
    private float currentSpeed;
    private float playerSpeed;

    /// <summary>
    /// prepJump sets timer to 10 minus this value and jump launches once timer passes 10, so this
    /// is the delay in seconds.
    /// </summary>
    [SerializeField]
    private float jumpDelay = 1;

    /// <summary>
    /// Range the enemy need to reach to be able to jump
    /// </summary>
    [SerializeField]
    private float jumpRange = 3;

    /// <summary>
    /// Time the logic ignores in the timer and starts wind up
    /// </summary>
    [SerializeField]
    private float jumpWindUpTime = -0.5f;

    /// <summary>
    /// While true, FixedUpdate calls jump after the state step. Launching, leaving jump range,
    /// startIdle and startRunningOver all clear it.
    /// </summary>
    private bool readyJump;
    #endregion

    #region Run over
    [Header("Run Over Action")]

    /// <summary>
    /// The speed required to trigger the run over mode
    /// </summary>
    [SerializeField]
    private float ROMaxSpeedTrigger = 90;

    /// <summary>
    /// How long the enemy will remain in idle before launching run over mode
    /// </summary>
    [SerializeField]
    private float ROStartDelay;

    /// <summary>
    /// The max speed
    /// </summary>
    [SerializeField]
    private float ROMaxSpeed = 100;

    /// <summary>
    /// Rotation strafe
    /// </summary>
    [SerializeField]
    private float RORotationLerp = 20;

    [SerializeField]
    private float ROCompletitionRange = 4;


    [SerializeField]
    private AnimationCurve ROAceleration;


    [SerializeField]
    private float ROAcelTimerMult;


    #endregion

    #region Particles
    [SerializeField]
    private ParticleSystem BurnoutSmoke;

    [SerializeField]
    private ParticleSystem JetEngine_R;
    [SerializeField]
    private ParticleSystem JetEngine_L;


    [SerializeField]
    private ParticleSystem RuningTrail;
    #endregion


    #region Sound effects variables
    [Header("SoundEffects")]
    [SerializeField]
    private AudioSource audioSrc;
    [SerializeField]
    private AudioSource EngineSrc;

    [SerializeField]
    private AudioClip brakeSound;
    [SerializeField]
    private AudioClip chargeSound;
    [SerializeField]
    private AudioClip chargeReleaseSound;
    [SerializeField]
    private AudioClip noticeSound;
    [SerializeField]
    private AudioClip seekSound;

    [SerializeField]
    private float burnoutRevPitch = 1.6f;
    [SerializeField]
    private float revLerp = 2;

    [SerializeField]
    private AnimationCurve enginePitchLerp;
    [SerializeField]
    private float engineSoundTopSpeed;
    /// <summary>
    /// Last normalised engine speed; it keeps its previous value while the body moves at 1 unit/s
    /// or less, and is forced to 0 in the air.
    /// </summary>
    private float sndEvaluation;

    private bool sndBurnout = false;

    #endregion

    #region Damage
    [Header("Damage")]
    [SerializeField]
    private AudioClip damageSound;
    [SerializeField]
    private float explosionTime;
    #endregion

    #region Raycast
    [Header("Raycast")]
    [SerializeField]
    private float rayDistance = 2f;
    [SerializeField]
    private LayerMask rayMask;
    private RaycastHit hit;
    #endregion

    #endregion
    // Start is called before the first frame update
    void Start()
    {

        // Update looks the player up again while this is null, so a player created after this
        // enemy is still found.
        player = PlayerBhysics.MasterPlayer;
        enemyBody = GetComponent<Rigidbody>();
        HommingTgt = GetComponent<HomingTargetHolder>();

        health = GetComponent<EnemyHealth>();
        cameraChanges = GetComponent<CameraTargetController>();
        if(cameraChanges != null)
        {
            cameraChanges.enabled = false;

        }
        ResetState();

    }


    private void Update()
    {
        if(player == null)
        {
            player = PlayerBhysics.MasterPlayer;
        }
        EngineSound();
        if (player != null && action != 4)
        {
            #region Range check
            float distance = (transform.position - player.transform.position).sqrMagnitude;
            // Both sides are squared to avoid a square root; with rangeCheck 90 the player must be
            // under 8100 squared units away.
            inrange = distance < (rangeCheck * rangeCheck);
            /// Detection
            /// Raycast to the player from Enemy location + up, in direction to the player, distance max of detection
            if (!seePlayer && inrange)
            {
                // Cast from one unit above the pivot toward the player; sight counts only if the
                // first thing hit on rayMask belongs to this player. Once the player is seen, the
                // cast is skipped until sight is lost.
                if (Physics.Raycast(transform.position + transform.up, player.transform.position - transform.position, out hit, rangeCheck, rayMask))
                {
                    seePlayer = hit.collider.GetComponentInParent<PlayerBhysics>() == player;
                }

            }
            if (inrange && seePlayer)
            {
                rangeCheck = chaseRange;
                // A speed exactly equal to ROMaxSpeedTrigger matches neither branch, so the
                // current state stays. The action checks stop a running state from being restarted
                // every frame.
                if (player.SpeedMagnitude < ROMaxSpeedTrigger && action != 3)
                {
                    startRunningOver();
                }
                else if (player.SpeedMagnitude > ROMaxSpeedTrigger && action != 2)
                {
                    startChase();
                }

            }
            else
            {
                seePlayer = false;
                rangeCheck = detectionRange;
            }

            if (cameraChanges != null)
            {
                cameraChanges.enabled = action == 2;
            }

            #endregion
            if (action > 1)
            {
                // The branch above clears seePlayer whenever the player is out of range or unseen,
                // so this runs whenever that branch did not keep the pursuit going.
                if ((!inrange && grounded) || !seePlayer)
                {

                    startingPoint = transform.position;

                    startIdle();
                    playSound(brakeSound, false, true);
                }
            }

            if (!readyJump)
            {
                enemyAnitor.SetBool("Jump", false);
            }

            if (action != 3)
            {
                if (BurnoutSmoke.isPlaying)
                {
                    BurnoutSmoke.Stop();
                }

                sndBurnout = false;
            }

            if (action < 2 && JetEngine_L != null)
            {
                if (JetEngine_L.isPlaying)
                {
                    JetEngine_L.Stop();
                }

                if (JetEngine_R.isPlaying)
                {
                    JetEngine_R.Stop();

                }
            }

            // StartDamage returns at once while HP is above 1; once it sets action 4, the outer
            // guard stops this block from running again.
            if (health.GotHit)
            {
                enemyAnitor.SetTrigger("Hit");
                StartDamage();
            }
        }




    }

    private void FixedUpdate()
    {
        if (player != null)
        {

            // Inside FixedUpdate, Time.deltaTime is the fixed step, so timer advances in
            // simulation seconds.
            timer += Time.deltaTime;
            groundCheck();
            switch (action)
            {
                case 0:
                    idle();
                    break;
                case 1:
                    patrol();
                    break;
                case 2:
                    chasing();
                    break;
                case 3:
                    runOver();
                    break;
                case 4:
                    destroyEnemy();
                    break;
            }

            if (readyJump)
            {
                jump();
            }
        }

    }

    #region Idle
    /// <summary>
    /// Start the idle phase
    /// </summary>
    private void startIdle()
    {
        lastaction = action;
        action = 0;
        // A jump readied in the chase is dropped with it.
        readyJump = false;
        enemyAnitor.SetInteger("Action", 0);
        ///On the idle state the timer is the countdown to start patrol
        timer = -idleTimeout;
    }



    private void idle()
    {
        if (enemyBody.velocity.sqrMagnitude > 0.1 && grounded)
        {
            enemyBody.velocity *= idleBraking;
        }
        // With idleTimeout 3, timer climbs from -3 and patrol starts after about three seconds.
        if(timer > 0)
        {
            startPatrol();
        }
    }
    #endregion

    #region Patrol
    /// <summary>
    /// Entry point for the phase patrol(when the bug is moving at a slow speed)
    /// </summary>
    private void startPatrol()
    {
        lastaction = action;
        action = 1;
        enemyAnitor.SetInteger("Action", action);
        patrolWP = generateWP(false);
        // Zeroed so that patrolAcel is read from the start of its curve on each new leg.
        timer = 0;
    }

    /// <summary>
    /// Slowly moving
    /// Turns at a slower rate than chase
    /// </summary>
    private void patrol()
    {
        // The waypoint is lifted to the bug's own height, so only horizontal distance decides
        // completion.
        Vector3 epos = new Vector3(patrolWP.x, transform.position.y, patrolWP.z);

        if ((epos - transform.position).sqrMagnitude > (patrolCompletitionRange * patrolCompletitionRange))
        {
            float accel = patrolAcel.Evaluate(timer * patrolLerpTimeMult);
            patrolWP.y = transform.position.y;
            turnTowardsDir(patrolWP, new Vector3(0, 0, 0), patrolLerpRotation);

            if (grounded)
            {
                // Each step closes a fraction of the gap to the target velocity:
                // generalVelocityLerp 3 at a 0.02 s step closes 6%.
                enemyBody.velocity = Vector3.Lerp(enemyBody.velocity, (epos - transform.position).normalized * patrolspeed * accel, Time.deltaTime * generalVelocityLerp);
            }


            if (!IsFlying)
            {
                enemyBody.velocity += Physics.gravity * Time.deltaTime;
            }

            rotateTire(patrolspeed * accel);
        }else
        {
            playSound(seekSound, false, false);
            startIdle();
        }
    }
    #endregion

    #region Chase
    /// <summary>
    /// Change to chase mode
    /// </summary>
    private void startChase()
    {
        lastaction = action;
        action = 2;
        enemyAnitor.SetInteger("Action", action);
        enemyAnitor.SetTrigger("ChangeAction");
        playSound(noticeSound, false, true);
        currentSpeed = chaseStartSpeed;
        playerSpeed = 0;
        /// Reset to the time of notice the player being so close
        /// Set to negative so the sound will play out
        timer = -noticeTime;
    }


    /// <summary>
    /// Chase Mode
    /// Acelerate towards the player
    /// </summary>
    private void chasing()
    {
        if (timer <= 0)
        {
            return;
        }
        if (JetEngine_L != null)
        {
            if (!JetEngine_L.isPlaying)
            {
                JetEngine_L.Play();
            }
            if (!JetEngine_R.isPlaying)
            {
                JetEngine_R.Play();
            }
        }
        // The offset turns with the player's Resources.Sounds transform, so it stays fixed
        // relative to that transform's facing.
        Vector3 ofs = player.Resources.Sounds.transform.rotation * (chasePlayerOffset + chasePlayerOffsetExtra);
        Vector3 playervelocity = player.p_rigidbody.velocity;

        /// Offsetdir
        chaseDir = player.transform.position + ofs - transform.position;
        // Grows with squared distance: 50 units away gives 2500 × 0.03 = 75, and the 250 cap is
        // reached at about 91 units.
        float DirFactor = Mathf.Min(chaseMaxDistanceMult, chaseDir.sqrMagnitude * 0.03f);

        // Faces where the player would be one second ahead at its current velocity, while the
        // motion itself follows chaseDir.
        turnTowardsDir(player.transform.position + playervelocity, new Vector3(0, 0, 0), chaseRotLerp);
        // timer is shared with the jump: prepJump moves it to 10 - jumpDelay, so with the defaults
        // the curve is read near 9 × 0.33 ≈ 3 while a jump is readied.
        float mu = ChaseAceleration.Evaluate(timer * chaseAcelerationTimerMult);
        // Follows rises at once but decays 0.5% per step, so a short slowdown by the player does
        // not drop the chase speed straight away.
        playerSpeed = Mathf.Max(player.SpeedMagnitude, playerSpeed * 0.995f);

        float mySpeed = playerSpeed + DirFactor * chaseCloseInSpeed;
        // Example: player speed 60, DirFactor 75 and chaseCloseInSpeed 5 give 60 + 375 = 435;
        // after the lerp by mu the result is capped at 220.
        currentSpeed = Mathf.Min(Mathf.Lerp(currentSpeed, mySpeed, mu), chaseMaxSpeedOveral);
        // In the air no steering is applied, and the else branch pins timer at 0.1, far below the
        // 10-based jump threshold. A readied jump therefore cannot fire until the bug is grounded,
        // and the acceleration curve restarts near its beginning.
        if(grounded)
        {
            Vector3 finalDir = chaseDir.normalized * currentSpeed;

            // Inside jumpRange the jump is readied once; moving back out cancels it and fires
            // ChangeAction on the animator.
            if (chaseDir.sqrMagnitude < jumpRange * jumpRange)
            {
                if (!readyJump)
                {
                    prepJump();
                }
            }
            else
            {
                if (readyJump)
                {
                    enemyAnitor.SetTrigger("ChangeAction");
                    readyJump = false;
                }


            }
            if (!player.Grounded)
            {
                if(!IsFlying)
                {
                    finalDir.y = enemyBody.velocity.y;
                }
                
            }
            enemyBody.velocity = Vector3.Lerp(enemyBody.velocity, finalDir, Time.deltaTime * generalVelocityLerp);

            rotateTire(DirFactor);
        }
        else
        {
            /// Stop timer result in easier to cancel jumps
            timer = 0.1f;
        }

    }

    #endregion


    #region Run over
    /// <summary>
    /// Start the run over mode
    /// </summary>
    private void startRunningOver()
    {
        lastaction = action;

        action = 3;
        readyJump = false;

        enemyAnitor.SetInteger("Action", action);
        enemyAnitor.SetTrigger("ChangeAction");
        playSound(noticeSound, false, true);
        // Coming straight from a chase skips the rev-up; from any other state the bug revs for
        // ROStartDelay seconds.
        timer = lastaction == 2 ? 0 : -ROStartDelay;
    }


    /// <summary>
    /// Start moving towards the player lineary
    /// moves faster and faster
    /// while the timer is negative it revs in place facing the player
    /// when the timer runs out it releases the rev ani, and the mode is run ova
    /// </summary>
    private void runOver()
    {

        if (timer > 0)
        {
            if (BurnoutSmoke.isPlaying)
            {
                BurnoutSmoke.Stop();
            }
            enemyAnitor.SetBool("Release", false);

            Vector3 pos = player.transform.position;

            Vector3 dir = pos - transform.position;
            dir.y = 0;
            if (dir.sqrMagnitude > (ROCompletitionRange * ROCompletitionRange))
            {
                float mu = ROAceleration.Evaluate(timer * ROAcelTimerMult);
                Vector3 forcedir = player.transform.position - transform.position;

                // A ground bug pursuing an airborne player has both its force and its aim point
                // flattened, so it stays level instead of steering upward.
                if (!player.Grounded)
                {
                    if (!IsFlying)
                    {
                        forcedir.y = 0;
                        pos.y = transform.position.y;

                    }

                }


                turnTowardsDir(pos, new Vector3(0, 0, 0), RORotationLerp);

                if (grounded)
                {
                    enemyBody.velocity = Vector3.Lerp(enemyBody.velocity, forcedir.normalized * ROMaxSpeed * mu, Time.deltaTime * generalVelocityLerp);
                }


                if (!IsFlying)
                {
                    enemyBody.velocity += Physics.gravity * Time.deltaTime;
                }


                rotateTire(ROMaxSpeed * mu);

            }
            else
            {
                // Once the target is reached, a rev-up three times longer than ROStartDelay
                // follows before the next charge.
                timer = -ROStartDelay * 3;
            }
        }
        else
        {
            Vector3 pos = player.transform.position;
            turnTowardsDir(pos, new Vector3(0, 0, 0), RORotationLerp);

            if (grounded)
            {
                if (enemyBody.velocity.sqrMagnitude > 0.1)
                {
                    enemyBody.velocity *= idleBraking;
                }


                rotateTire(ROMaxSpeed);
                if (!BurnoutSmoke.isPlaying)
                {
                    BurnoutSmoke.Play();
                }
                sndBurnout = true;
                playSound(chargeSound, true, false);
                if (JetEngine_L != null)
                {
                    if (!JetEngine_L.isPlaying)
                    {
                        JetEngine_L.Play();
                    }
                    if (!JetEngine_R.isPlaying)
                    {
                        JetEngine_R.Play();
                    }
                }




                // The last 0.2 seconds of the countdown release the rev: with ROStartDelay 1,
                // timer rises from -1 and passes -0.2 after 0.8 s.
                if (timer > -0.2)
                {
                    enemyAnitor.SetBool("Release", true);
                    sndBurnout = false;
                    // Forced once; later steps leave the release sound playing.
                    playSound(chargeReleaseSound, false, audioSrc.clip != chargeReleaseSound);
                }



            }
            else
            {
                // In the air the countdown restarts on each step, so a rev-up only completes on
                // the ground.
                timer = -ROStartDelay;

            }


        }


    }
    #endregion

    #region Jump attack
    /// <summary>
    /// Prepare the jump attack
    /// </summary>
    private void prepJump()
    {
        // Moves timer onto a scale offset by 10: with jumpDelay 1, timer becomes 9, the wind-up
        // starts at 9.5 and the launch at 10.
        timer = 10f - jumpDelay;
        readyJump = true;
    }

    /// <summary>
    /// Will activay the jump animation
    /// </summary>
    private void jump()
    {
        if (timer - 10f > jumpWindUpTime)
        {
            enemyAnitor.SetBool("Jump", true);
        }
        if (timer - 10f > 0)
        {
            playSound(chargeReleaseSound, false, true);
            // Aims JumpDir.z units ahead of the player along its direction of motion; for a player
            // with no velocity the normalized vector is zero, so the aim point is the player
            // itself.
            Vector3 playerForx = player.transform.position + (player.p_rigidbody.velocity.normalized * JumpDir.z);
            Vector3 targetDir = playerForx - transform.position;
            Quaternion TrgRot = Quaternion.LookRotation(targetDir, groundNormal);
            // Turns JumpDir from the aim frame (facing the aim point, groundNormal as up) into
            // world space, then adds it to the current velocity.
            Vector3 finalAplliedForce = TrgRot * JumpDir;

            enemyBody.velocity += finalAplliedForce;

            grounded = false;
            readyJump = false;
            enemyAnitor.SetBool("Jump", false);

        }
    }
    #endregion

    #region Idle, stop
    private void StartDamage()
    {
        // Dying starts only when HP is 1 or less; otherwise the call does nothing. Hazards and
        // pits go through the same check.
        if (health.HP > 1)
        {
            return;
        }
        timer = -explosionTime;
        HitCollider.enabled = false;
        HommingTgt.enabled = false;
        playSound(damageSound, false, true);
        // Knock-back copies the player's horizontal velocity at 120% and pushes upward by its
        // vertical speed plus 10: a player velocity of (30, -5, 0) gives (36, 15, 0).
        enemyBody.velocity = new Vector3(player.p_rigidbody.velocity.x * 1.2f, Mathf.Abs(player.p_rigidbody.velocity.y) + 10, player.p_rigidbody.velocity.z * 1.2f);
        enemyBody.angularVelocity = Random.insideUnitSphere * 5;
        action = 4;
        enemyAnitor.SetInteger("Action", 4);
    }
    /// <summary>
    /// Timer, after explosionTime the enemy deals damage to itself
    /// </summary>
    private void destroyEnemy()
    {
        if (timer > 0)
        {
            // Runs on every fixed step once the explosionTime countdown set by StartDamage passes
            // zero.
            health.DealDamage(10);
        }

    }



    #endregion
    #region Logic stuff

    /// <summary>
    /// Generate a waypoint around the object or on the player
    /// Used mostly for the idle phase that patrol the area
    /// </summary>
    /// <param name="toplayer"></param>
    /// <returns></returns>
    private Vector3 generateWP(bool toplayer)
    {
        // A random direction inside the unit sphere is scaled by a random distance from 0 to
        // patrolRange, e.g. (0.5, 0.2, -0.4) × 20 = (10, 4, -8); the y is then replaced with the
        // bug's height.
        Vector3 wp = startingPoint + Random.insideUnitSphere * Random.Range(0, patrolRange);
        if (toplayer)
        {
            wp = player.transform.position;

        }
        wp.y = transform.position.y;
        return wp;
    }

    private void turnTowardsDir(Vector3 targetdir, Vector3 correctDirection, float rotationLerp)
    {
        Vector3 dir = targetdir - transform.position;
        Quaternion targetDir = Quaternion.LookRotation(dir, groundNormal) * Quaternion.Euler(correctDirection);
        // Each step turns by dt × rotationLerp × 0.3 of the remaining angle: chaseRotLerp 20 at a
        // 0.02 s step gives 12%.
        transform.rotation = Quaternion.Lerp(transform.rotation, targetDir, Time.deltaTime * rotationLerp * 0.3f);

    }
    private void rotateTire(float speed)
    {
        if(tire != null)
        {
            tire.transform.Rotate(tireRotDir * speed * Time.deltaTime);

        }
    }


    /// <summary>
    /// Checks for ground below the enemy
    /// </summary>
    /// <param name="ForceValue"> Can force a value </param>
    /// <param name="NewValue"> The forced value </param>
    private void groundCheck(bool ForceValue = false, bool NewValue = false)
    {
        Debug.DrawRay(transform.position + transform.up, -transform.up * rayDistance, Color.red, 5);
        // The cast starts one unit above the pivot, so rayDistance 2 reaches one unit below it.
        if (Physics.Raycast(transform.position + transform.up, -transform.up, out hit, rayDistance, rayMask))
        {
            grounded = true;
            groundNormal = hit.normal;
            enemyAnitor.SetBool("Grounded", true);

        }
        else
        {
            grounded = false;
            groundNormal = Vector3.up;

            enemyAnitor.SetBool("Grounded", false);
            // An extra pull from the player's gravity, not scaled by time, is applied on each
            // airborne fixed step on top of any gravity the state step adds.
            enemyBody.velocity += player.Gravity * gravitymultiplier;
        }
        if (ForceValue)
        {
            grounded = NewValue;
            enemyAnitor.SetBool("Grounded", false);

        }
    }



    /// <summary>
    /// Reset the Enemy ^^
    /// </summary>
    public void ResetState()
    {
        // timer and lastaction are left unchanged, so idle hands over to patrol as soon as timer
        // is positive.
        action = 0;
        startingPoint = transform.position;
        rangeCheck = detectionRange;
        transform.rotation = Quaternion.identity;
        patrolWP = generateWP(false);

        HitCollider.enabled = true;
        if(HommingTgt != null)
        {
            HommingTgt.enabled = true;
        }
        // The null checks allow a call before Start has cached these components, for example from
        // NewMotobugBehaviourController.
        if(health != null)
        {
            health.GotHit = false;
        }
        if (enemyAnitor != null)
        {
            enemyAnitor.ResetTrigger("Hit");

        }
        if (enemyBody != null)
        {
            enemyBody.velocity = Vector3.zero;
            enemyBody.angularVelocity = Vector3.zero;
        }



    }
    #endregion

    #region Sound things

    private void playSound(AudioClip clip, bool loop, bool playAnyway)
    {
        // A busy source is interrupted only when playAnyway is set; the new clip then replaces
        // whatever was playing.
        if (!audioSrc.isPlaying || playAnyway)
        {
            audioSrc.clip = clip;
            audioSrc.loop = loop;
            audioSrc.Play();
        }

    }

    private void EngineSound()
    {
        float sqmag = enemyBody.velocity.sqrMagnitude;
        if (sqmag > 1)
        {
            // This is a ratio of squared speeds: with engineSoundTopSpeed 100, a speed of 50 gives
            // 0.25, not 0.5.
            sndEvaluation = Mathf.Min(1, sqmag / (engineSoundTopSpeed * engineSoundTopSpeed));
        }

        if (!grounded)
        {
            sndEvaluation = 0;
        }
        float pit = enginePitchLerp.Evaluate(sndEvaluation);
        if (sndBurnout)
        {
            pit = burnoutRevPitch;
        }
        EngineSrc.pitch = Mathf.Lerp(EngineSrc.pitch, pit, Time.deltaTime * revLerp);
    }

    #endregion

    #region Debug stuff
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, patrolRange);

    }

    #endregion

    #region colision
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Spring") && col.GetComponent<Spring_Proprieties>() != null)
        {

            Spring_Proprieties spring = col.GetComponent<Spring_Proprieties>();
            transform.position=col.transform.GetChild(0).position;
            if (col.GetComponent<AudioSource>())
            {
                col.GetComponent<AudioSource>().Play();
            }

            // Additive springs keep part of the incoming speed: velocity (10, -5, 0), loss 0.5,
            // force 20 and influence 1 give force 25.59 and direction (0.53, 0.85, 0), so the
            // result is about (13.5, 21.8, 0).
            if (spring.IsAdditive)
            {
                //Values for momentum
                float force = enemyBody.velocity.magnitude * spring.SpringAditivePlayerLoss + spring.SpringForce;


                if (spring.AdditveInvertDir)
                {

                    force = -force;
                }
                Vector3 dir = new Vector3(enemyBody.velocity.x, Mathf.Abs(enemyBody.velocity.y), enemyBody.velocity.z);
                if (spring.AdditveInvertDir)
                {
                    dir = new Vector3(dir.x, -dir.y, dir.z);
                }
                Vector3 springNormal = (dir.normalized + spring.transform.up * spring.SpringAditiveInfluence).normalized;



                enemyBody.velocity = springNormal * force;

            }
            else
            {
                // Non-additive springs move 95% of the way toward 90% of SpringForce along the
                // spring's up: from (0, -10, 0) with force 30, y becomes 25.15.
                enemyBody.velocity = Vector3.Lerp(enemyBody.velocity, spring.transform.up * spring.SpringForce * 0.9f, 0.95f);
            }
        }
        if (col.CompareTag("Hazard") || col.CompareTag("Pit"))
        {
            StartDamage();
        }
    }


    public void OnCollisionEnter(Collision col)
    {
        if (col.collider.CompareTag("Hazard"))
        {
            StartDamage();
        }

    }
    #endregion
}
