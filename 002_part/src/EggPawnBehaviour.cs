/*
 * Drives a ground enemy through idle, patrol, aiming, melee, guarding and stunned states, stored
 * as an int matching AIActions. Update picks transitions from the squared distance to the player,
 * a line-of-sight raycast, the player's action index and EnemyHealth's hit flag. FixedUpdate runs
 * the behaviour of the current state. All states share one timer: each Start method sets it
 * negative as a delay, FixedUpdate counts it up, and a state acts once it passes zero. ResetState
 * runs from Start and OnEnable and restores the patrol centre, colliders, gun ammunition and gun
 * target.
 */
using UnityEngine;
enum AIActions { Idle, Patrol, Aiming, Melee, stunned, guarding }

public class EggPawnBehaviour : MonoBehaviour
{
    /// <summary>
    /// Taken from PlayerBhysics.MasterPlayer; while it is null, Update keeps retrying and
    /// FixedUpdate does nothing.
    /// </summary>
    PlayerBhysics player;
    Rigidbody enemyBody;
    Animator enemyAnitor;
    EnemyHealth health;
    /// <summary>
    /// Current state as an AIActions value cast to int.
    /// </summary>
    [SerializeField]
    int action;
    [SerializeField]
    Transform spineTransform;
    HomingTargetHolder HommingTgt;
    [SerializeField]
    SphereCollider HitCollider;
    /// <summary>
    /// ResetState fetches this only when the shield object is active at that moment.
    /// </summary>
    MeshCollider shieldCol;
    [Header("Idle and Patrol")]
    public float patrolRadious;

    [SerializeField]
    float idleDrag = 0.95f;
    [SerializeField]
    float aceleration = 0.3f;
    [SerializeField]
    float skinRotation;
    [SerializeField]
    float walkingSpeed;
    [SerializeField]
    float idleTime;
    /// <summary>
    /// Position within the looping walk animation, 0 to 1, refreshed on each patrol step.
    /// </summary>
    [SerializeField]
    float walkCicleControl;
    /// <summary>
    /// Maps the walk-loop position to a speed factor, used for both the animator's Speed and the
    /// movement velocity.
    /// </summary>
    [SerializeField]
    AnimationCurve walkCicle;
    float walkCicleInput;
    [Header("Shooting")]
    [SerializeField]
    public EggGun EggGun;
    public float aimingRange;
    /// <summary>
    /// Squared distance to the player, compared against squared ranges so no square root is needed.
    /// </summary>
    float range;
    [SerializeField]
    float startFireDelay;
    [SerializeField]
    float aimingSpeed;
    [SerializeField]
    Vector3 aimingCorrectDirection;
    [SerializeField]
    LayerMask rayMask;
    [Header("Melee Atk")]
    [SerializeField]
    float meleeRange;
    [SerializeField]
    float meleeTime;
    [SerializeField]
    float meleePointSpeed;
    [SerializeField]
    Vector3 meleeCorrection;
    [Header("Shield")]
    [SerializeField]
    GameObject Shield;
    [SerializeField]
    float shieldPointingSpeed;
    [SerializeField]
    Vector3 shieldCorrectDirection;
    [Header("Damage")]
    [SerializeField]
    float explosionTime = 0.6f;
    [Header("Sounds")]
    AudioSource audioSrc;
    [SerializeField]
    AudioClip footStepSound;
    [SerializeField]
    AudioClip meleeSound;
    [SerializeField]
    AudioClip noticeSound;
    [SerializeField]
    AudioClip seekSound;
    [SerializeField]
    AudioClip damageSound;
    /// <summary>
    /// Timer value after which the melee sound plays; a swing starts the timer at minus meleeTime.
    /// </summary>
    [SerializeField]
    float meleeSync;


    bool grounded;
    bool canSeePlayer;
    bool inMeleeRange;
    /// <summary>
    /// Patrol centre, taken from the position at the last ResetState.
    /// </summary>
    Vector3 startPos;
    Vector3 currentWp;
    /// <summary>
    /// Shared state delay: state entries set it negative and FixedUpdate advances it.
    /// </summary>
    float timer;
    RaycastHit hit;

    // Start is called before the first frame update
    void Start()
    {
        player = PlayerBhysics.MasterPlayer;
        enemyBody = GetComponent<Rigidbody>();
        health = GetComponent<EnemyHealth>();
        enemyAnitor = GetComponentInChildren<Animator>();
        HommingTgt = GetComponent<HomingTargetHolder>();
        audioSrc = GetComponent<AudioSource>();
        // ResetState runs again here because on the first enable OnEnable runs before Start, while
        // the cached components are still null.
        ResetState();
    }

    private void OnEnable()
    {
        // Each time the object is enabled again it restarts in Idle, patrolling around its current
        // position.
        ResetState();
    }

    // Update is called once per frame
    void Update()
    {

        if (player == null)
        {
            player = PlayerBhysics.MasterPlayer;
        }
        if(player != null)
        {
            if (action != (int)AIActions.stunned)
            {
                range = (transform.position - player.transform.position).sqrMagnitude;
                if (range < (aimingRange * aimingRange)) // see in range
                {
                    // Line of sight is clear when no rayMask collider lies on the ray from one
                    // unit above the enemy toward the player, up to aimingRange.
                    canSeePlayer = !Physics.Raycast(transform.position + transform.up, player.transform.position - transform.position, Mathf.Min(aimingRange, Mathf.Sqrt(range)), rayMask);
                }
                else
                {
                    canSeePlayer = false;
                }

                inMeleeRange = range < (meleeRange * meleeRange); // hit in range

                if (canSeePlayer && action != (int)AIActions.Aiming) // start aiming
                {
                    // Aiming starts only outside melee range and when the enemy is not swinging or
                    // guarding.
                    if (!inMeleeRange && action != (int)AIActions.Melee && action != (int)AIActions.guarding)
                    {
                        if (EggGun != null)
                        {
                            // Any nonzero count, including -1 for infinite, allows aiming; at zero
                            // the enemy only gets a waypoint at the player's position.
                            if (EggGun.CurrentAmmunition > 0 || EggGun.CurrentAmmunition < 0)
                            {
                                StartAiming();
                            }
                            else
                            {
                                currentWp = GenerateWP(true);
                            }
                        }
                        else
                        {
                            currentWp = GenerateWP(true);
                        }
                    }
                }
                // Melee takes over from aiming, patrol or idle whenever the player is inside
                // meleeRange, unless the enemy is already swinging or guarding.
                if (inMeleeRange && action != (int)AIActions.guarding && action != (int)AIActions.Melee)  // start melee atk
                {
                    StartMelee();
                }
                // Guarding needs an active shield, a visible player and a player action index of
                // 2.
                if (Shield.activeSelf && player.Resources.Actions.Action == 2 && action != (int)AIActions.guarding && canSeePlayer) // start guard
                {
                    StartGuarding();
                }
                // Losing sight outside melee range drops any state but a patrol back to Idle,
                // including mid-aim, mid-melee and guarding.
                if (action != (int)AIActions.Idle && action != (int)AIActions.Patrol && !canSeePlayer && !inMeleeRange) // Lost Track
                {
                    IdleStart();
                }

                // A hit leads to the stunned state, for which Update skips all logic, so no later
                // transition can replace it.
                if (health.GotHit)   // got got
                {
                    enemyAnitor.SetTrigger("Hit");
                    StartDamage();
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (player != null)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the timer advances in
            // fixed-step time.
            timer += Time.deltaTime;

            groundCheck();


            switch (action)
            {
                case (int)AIActions.Idle:
                    Idle();
                    break;
                case (int)AIActions.Patrol:
                    Move();
                    break;
                case (int)AIActions.Aiming:
                    Aiming();
                    break;
                case (int)AIActions.Melee:
                    MeleeAtk();
                    break;
                case (int)AIActions.stunned:
                    DestroyEnemy();
                    break;
                case (int)AIActions.guarding:
                    Guard();
                    break;
                // Any unknown value behaves as Idle.
                default:
                    Idle();
                    break;
            }
        }
    }

    #region AI functions

    void IdleStart()
    {

        spineTransform.localRotation = Quaternion.identity;
        enemyAnitor.SetFloat("Speed", 0);
        enemyAnitor.SetInteger("Action", 0);
        // Seeing the player shortens the wait; idleTime 2.8 gives -2 instead of -2.8.
        timer = canSeePlayer ? (-idleTime / 1.4f) : -idleTime;
        action = (int)AIActions.Idle;
        walkCicleControl = 0;
        // A swing, ended or cut short, leaves the shield collider off, so it is turned back on here.
        if (shieldCol != null)
        {
            shieldCol.enabled = true;
        }
    }

    void Idle()
    {
        if (grounded)
        {
            // Drag is applied on each fixed step; 0.95 removes 5% of the velocity per step while
            // grounded.
            enemyBody.velocity *= idleDrag;
        }
        if (canSeePlayer)
        {
            // A visible player is chased at once, whatever the timer holds.
            currentWp = GenerateWP(true);
            if (currentWp != Vector3.zero)
            {
                action = (int)AIActions.Patrol;
            }
        }
        else
        {
            // A random patrol starts only after the idle wait and only when patrolRadious exceeds
            // 10; a zero vector counts as no waypoint.
            if (timer > 0 && patrolRadious > 10)
            {
                currentWp = GenerateWP(false);
                if (currentWp != Vector3.zero)
                {
                    action = (int)AIActions.Patrol;
                }
            }
        }
    }

    void Move()
    {
        // The walk cycle is read from the animator's normalized time, wrapped into 0 to 1.
        walkCicleControl = Mathf.Repeat(enemyAnitor.GetCurrentAnimatorStateInfo(0).normalizedTime, 1.0f);
        walkCicleInput = walkCicle.Evaluate(Mathf.Min(walkCicleControl, 1));
        enemyAnitor.SetFloat("Speed", walkCicleInput);

        enemyAnitor.SetInteger("Action", 0); // Walking

        Vector3 walkdir = currentWp - transform.position;
        walkdir.y = 0;
        spineTransform.localRotation = Quaternion.identity;

        // The waypoint counts as reached within 2 units horizontally, because 4 is the squared
        // distance.
        if (walkdir.sqrMagnitude > 4f)
        {
            currentWp.y = transform.position.y;
            if (grounded)
            {
                // Speed pulses with the curve, so the body moves in step with the walk animation.
                enemyBody.velocity = (walkdir.normalized * walkingSpeed) * walkCicleInput;
                if (walkCicleInput < 0.3f)
                {
                    // Footsteps play only on low curve values, and only if nothing else is
                    // playing.
                    playSound(footStepSound, false, false);
                }
            }
            Quaternion correctRotation = Quaternion.LookRotation(currentWp - transform.position, Vector3.up);
            transform.rotation = Quaternion.Lerp(transform.rotation, correctRotation, Time.deltaTime * skinRotation);
        }
        else
        {
            playSound(seekSound, false, true);
            IdleStart();
        }
    }

    void StartAiming()
    {
        enemyAnitor.SetFloat("Speed", 0);
        enemyAnitor.SetInteger("Action", 2);
        enemyAnitor.SetTrigger("TransitionTrigger");
        playSound(noticeSound, false, true);
        // The first shot waits startFireDelay; after that EggGun's own fireRate spaces the shots.
        timer = -startFireDelay;
        action = (int)AIActions.Aiming;
    }

    void Aiming()
    {
        // Any nonzero count keeps aiming, as in Update; -1 is infinite.
        if (canSeePlayer && EggGun.CurrentAmmunition != 0)
        {
            if (timer > 0) // start of fire
            {
                // Set only when missing; ResetState sets it if the player was already known then.
                if (EggGun.target == null)
                {
                    EggGun.target = player.transform;
                }
                if (EggGun.GunTrigger()) // shooting
                {
                    enemyAnitor.SetTrigger("Fire");
                }

            }// end of fire
            // turning bodyparts
            var lookpos = player.transform.position + (Vector3.up * 1.5f);
            TurnTowardsPlayer(lookpos, aimingCorrectDirection, aimingSpeed);

        } // not in reach anymore
        else
        {
            IdleStart();
        }
    }

    void StartMelee()
    {
        enemyAnitor.SetInteger("Action", 3);
        enemyAnitor.SetTrigger("Melee");
        timer = -meleeTime;
        if (shieldCol != null)
        {
            shieldCol.enabled = false;
        }
        // A forced call with a null clip sets the source's clip to null, so the clip check in
        // MeleeAtk later lets meleeSound play.
        playSound(null, false, true);
        action = (int)AIActions.Melee;
    }


    void MeleeAtk()
    {
        // With meleeTime 1 and meleeSync -0.4, the swing sound starts 0.6 s into the swing if
        // nothing else is playing.
        if (timer > meleeSync && audioSrc.clip != meleeSound)
        {
            playSound(meleeSound, false, false);
        }
        // Aim at player
        var lookpos = player.transform.position + (Vector3.up * 1.5f);
        TurnTowardsPlayer(lookpos, meleeCorrection, meleePointSpeed);
        // IdleStart turns the shield collider back on.
        if (timer > 0)
        {
            IdleStart();
        }
    }

    void StartDamage()
    {
        spineTransform.localRotation = Quaternion.identity;
        // The stun lasts explosionTime before DestroyEnemy deals damage.
        timer = -explosionTime;
        HitCollider.enabled = false;
        HommingTgt.enabled = false;
        if (Shield.activeSelf)
        {
            shieldCol.enabled = false;
        }
        playSound(damageSound, false, true);
        
        // The knockback follows the player: a player velocity of (10,-5,0) gives (12,15,0).
        enemyBody.velocity = new Vector3(player.p_rigidbody.velocity.x * 1.2f, Mathf.Abs(player.p_rigidbody.velocity.y) + 10, player.p_rigidbody.velocity.z * 1.2f);
        // For this player action and special action, the horizontal push is reversed.
        if(player.Resources.Actions.Action == 8 && player.Resources.Actions.Action08.selectedAction == SpecialAction.Shadow_Teleport)
        {
            enemyBody.velocity = new Vector3(-player.p_rigidbody.velocity.x * 1.2f, Mathf.Abs(player.p_rigidbody.velocity.y) + 10, -player.p_rigidbody.velocity.z * 1.2f);
        }
        action = (int)AIActions.stunned;
        enemyAnitor.SetInteger("Action", 4);
    }

    void DestroyEnemy()
    {
        // Once the timer is positive, this deals 10 damage on each fixed step the object stays in
        // this state.
        if (timer > 0)
            GetComponent<EnemyHealth>().DealDamage(10);
    }

    void StartGuarding()
    {
        enemyAnitor.SetInteger("Action", 5);
        enemyAnitor.SetTrigger("TransitionTrigger");
        if (shieldCol != null)
        {
            shieldCol.enabled = true;
        }
        timer = -explosionTime;
        action = (int)AIActions.guarding;
    }


    void Guard()
    {
        // Aim at player
        var lookpos = player.transform.position + (Vector3.up * 1.5f);
        TurnTowardsPlayer(lookpos, shieldCorrectDirection, shieldPointingSpeed);
        // Guarding ends as soon as the player's action leaves 2. The enemy goes straight back to
        // aiming after the start delay, without the transition trigger or the notice sound.
        if (player.Resources.Actions.Action != 2)
        {
            if (EggGun != null && EggGun.CurrentAmmunition != 0 && canSeePlayer)
            {
                enemyAnitor.SetFloat("Speed", 0);
                enemyAnitor.SetInteger("Action", 2);
                timer = -startFireDelay;
                action = (int)AIActions.Aiming;
            }
            else
            {
                IdleStart();
            }
        }
    }


    #endregion

    #region Ai lvl 2

    Vector3 GenerateWP(bool goToPlayer)
    {
        float dist;
        Vector3 returner;
        // A random point up to patrolRadious from startPos, e.g. up to 20 units away for a radius
        // of 20, then flattened to the enemy's own height.
        dist = Random.Range(0.0f, patrolRadious);
        returner = startPos + (Random.onUnitSphere * dist);
        if (goToPlayer)
        {
            // Chasing replaces the random point with the player's position, which is still
            // flattened.
            returner = player.transform.position;
        }
        returner.y = transform.position.y;
        return returner;
    }

    void TurnTowardsPlayer(Vector3 targetdir, Vector3 correctDirection, float seekSpeed)
    {
        // spine turns torwards player
        Quaternion correctRotation = Quaternion.LookRotation(targetdir - transform.position, Vector3.up) * Quaternion.Euler(correctDirection) /* shoot spin*/;
        // The spine gets a full 3D look with the Euler correction applied, blended at seekSpeed.
        spineTransform.rotation = Quaternion.Lerp(spineTransform.rotation, correctRotation, Time.deltaTime * seekSpeed);
        // skin turns ctsy
        targetdir.y = transform.position.y;
        // The body only turns around the vertical axis, toward a target flattened to its own
        // height, at 30% of skinRotation.
        correctRotation = Quaternion.LookRotation(targetdir - transform.position, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, correctRotation, Time.deltaTime * skinRotation * 0.3f);
    }

    void playSound(AudioClip clip, bool loop, bool playAnyway)
    {
        // Plays when the source is silent or when the call is forced; a forced call cuts off the
        // current sound.
        if (!audioSrc.isPlaying | playAnyway)
        {
            audioSrc.clip = clip;
            audioSrc.loop = loop;
            audioSrc.Play();
        }
    }

    void groundCheck()
    {
        // Adds the player's gravity vector once per fixed step, not scaled by time, even while
        // grounded.
        enemyBody.velocity += player.Gravity;
        Debug.DrawRay(transform.position, -transform.up * 3.5f);
        // Grounded when a rayMask collider lies within 3.5 units along the enemy's local down.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 3.5f, rayMask))
        {
            grounded = true;
            enemyAnitor.SetBool("Grounded", true);
        }
        else
        {
            grounded = false;
            enemyAnitor.SetBool("Grounded", false);
        }
    }

    #endregion
    #region extern stuff

    public void ResetState()
    {
        action = 0;
        canSeePlayer = false;
        startPos = transform.position;
        transform.rotation = Quaternion.identity;
        // Picks a new random waypoint around the new startPos.
        currentWp = GenerateWP(false);
        // toogleShield must run before this, or the shield collider is not found.
        if (Shield.activeSelf)
        {
            shieldCol = GetComponentInChildren<MeshCollider>();
        }
        HitCollider.enabled = true;
        if (HommingTgt != null)
        {
            HommingTgt.enabled = true;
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
        if (EggGun != null)
        {
            EggGun.ResetAmmunition();
            // The player may still be null on the first enable; Aiming assigns the target later.
            if(player != null)
            {
                EggGun.target = player.transform;
            }

        }
    }

    public void toogleShield(bool EnableShield)
    {
        // Call before ResetState so its shield collider lookup sees the new setting.
        Shield.SetActive(EnableShield);
    }
    #endregion

    #region Debug
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, patrolRadious);
    }
    #endregion
}
