/*
 * Runs a tank boss that cycles through five combat actions (idle, top guns, missiles, laser,
 * cooldown), using one timer that each action checks against its limit for the current stage.
 * Update resets or punishes the boss first, then advances the stage from health, then runs the
 * current action's method. Each action re-aims the body, wheels and guns every frame, and may
 * raise a scaling shield when the player comes close. Weapon bursts run as coroutines that share
 * the isFiring flag and the Guns handle, so only one burst runs at a time and changing action can
 * stop it. Stage data comes from the BossPhases array, and the Level animator receives the stage's
 * integer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EggTankStaticCombat : MonoBehaviour
{
    private PlayerBhysics Player;
    private BossMainScript bossMain;
    public float IdleTime = 3f;
    public float ShieldBaseSize = 113f;
    public float ShieldTriggerDistance = 160f;
    public float ChargeHangTime = 3f;

    /// <summary>
    /// Seconds spent in the current action. ChangeAction sets it to zero, ResetBoss sets it
    /// negative, and a hit adds a large amount so the running action's time check passes at once.
    /// </summary>
    private float timer;
    bool InAction;
    /// <summary>
    /// Number of laser shots fired in the current laser action. ChangeAction and ResetBoss set it
    /// back to zero.
    /// </summary>
    private int ShootCount = 0;

    public CombatActions CurrentAction;

    [Header("Phases")]
    int actualphase = 0;
    public BossStage[] BossPhases;
    public BossStage CurrentPhase;

    public Animator Level;

    [Header("TankComponents")]
    public Transform TurretTransform;
    public EggGun LaserCannon;
    public EggGun[] TopGuns;
    public EggGun[] MissileBays;
    public Transform[] RocketBayLidsTransforms;

    public Transform[] WheelsR;
    public Transform[] WheelsL;

    public Transform BodyTransform;
    public Transform EngineTray;
    public Transform Shield;

    [SerializeField] ParticleSystem LaserCharge;
    public AudioClip ChargeClip;

    Coroutine Guns, ShieldRoutine;

    [Header("BaseStats")]
    public float BodyRotationSpeed = 5f;
    public float multiplierWheelTurning = 3f;
    public float TurretRotationSpeed = 5f;
    public float GunsRotations = 7f;

    public enum CombatActions
    {
        Idle, FiringGuns, FiringMissiles, FiringLaser, FiringMines, Cooldown
    }

    /// <summary>
    /// Tuning for one boss stage, picked by health: firing times and rates, laser shot count,
    /// cooldown, shield speed and hold time, the animator stage value and an optional voice line.
    /// </summary>
    [System.Serializable]
    public class BossStage //THIS IS FOR SEPARETING EACH STAGE OF THE BOSS
    {
        public string name;
        public int HPToChangePhase;

        [Header("Weapons")]
        public float GunsFiringTime;
        public float GunsFiringRate;
        public float MissilesFiringTime;
        public float MissilesFiringRate;
        public int LaserShots;
        [Space]
        public float CoolDownTime;

        [Header("Shield")]
        public float ShieldRaiseSpeed;
        public float ShieldTime;

        [Header("LevelChanges")]

        public int LevelStage;
        public AudioClip ChangeVoiceLine;
    }
    // Start is called before the first frame update
    void Start()
    {
        Player = FindObjectOfType<PlayerBhysics>();
        bossMain = GetComponent<BossMainScript>();

        foreach (EggGun EB in MissileBays)
        {
            EB.target = Player.transform;
            EB.PlayerTarget = Player;
        }
        foreach (EggGun EB in TopGuns)
        {
            EB.target = Player.transform;
            EB.PlayerTarget = Player;
        }

        LaserCannon.target = Player.transform;
        LaserCannon.PlayerTarget = Player;

        CurrentPhase = BossPhases[0];

        // The shield starts fully hidden, which RaiseShield and LowerShield treat as a size ratio
        // of 0.
        Shield.localScale = Vector3.zero;

    }

    // Update is called once per frame
    void Update()
    {
        // The timer runs even while the boss is defeated, but it does not matter because the early
        // return stops all action logic.
        timer += Time.deltaTime;

        if (bossMain.BossState == BossMainScript.BossEggState.Defeated)
        {
            return;
        }

        StateHandler();

        Phasehandler();

        switch (CurrentAction)
        {
            case CombatActions.Idle:
                Idle();
                break;

            case CombatActions.FiringGuns:
                FireTopGuns();
                break;

            case CombatActions.FiringLaser:
                FireEgglaser();
                break;

            case CombatActions.FiringMissiles:
                FireMissiles();
                break;

            case CombatActions.Cooldown:
                CoolDown();
                break;

            default:
                Idle();
                break;
        }

    }

    

    /// <summary>
    /// Leads the target using the law of sines. alpha is the angle at the target between the line
    /// back to the shooter and the target's velocity, and psi is the matching angle at the shooter.
    /// For example, with the target 100 units away moving sideways (alpha 90°) at speed 35 and a
    /// projectile speed of 350, sin(psi) is 0.1 and psi is about 5.74°. The target then travels
    /// 100*0.1/sin(84.26°), about 10.05 units, along its velocity direction.
    /// </summary>
    Vector3 predictedPosition(Vector3 targetPosition, Vector3 shooterPosition, Vector3 targetVelocity, float projectileSpeed, float TargetSpeed)
    {
        Vector3 toTarget = targetPosition - shooterPosition;
        float alpha = Vector3.Angle(-toTarget, targetVelocity) * Mathf.Deg2Rad;
        // With zero velocity, or a target faster than the projectile at an angle it cannot catch,
        // there is no intercept, so the current position is used.
        if (targetVelocity.sqrMagnitude == 0 || (targetVelocity.sqrMagnitude > projectileSpeed * projectileSpeed && Mathf.Sin(alpha) / projectileSpeed > (Mathf.Cos(alpha) / TargetSpeed)))
        {
            Debug.Log("Position prediction is not feasible.");
            return targetPosition;
        }
        float psi = Mathf.Asin(Mathf.Sin(alpha) * TargetSpeed / projectileSpeed);
        return targetPosition + targetVelocity * toTarget.magnitude / Mathf.Sin(Mathf.PI - alpha - psi) * Mathf.Sin(psi) / TargetSpeed;
    }

    void Idle()
    {
        RotateMainBody();
        RotateTurret(false);
        ShieldTrigger();
        EngineVibration(2f);

        // IdleTime is measured from the last ChangeAction. After ResetBoss, the timer starts at
        // -5, so the first volley comes 5 seconds later than usual.
        if (timer > IdleTime)
        {
            ChangeAction(CombatActions.FiringGuns);
        }
    }

    void FireTopGuns()
    {
        RotateMainBody();
        RotateTurret();
        ShieldTrigger();
        EngineVibration(4f);

        // A burst only starts when none is running. Each burst ends with a pause of four times its
        // rate, so new bursts are spaced out.
        if (!isFiring)
        {
           Guns = StartCoroutine(FireArrayGuns());
        }

        if (timer > CurrentPhase.GunsFiringTime)
        {
            ChangeAction(CombatActions.FiringMissiles);
            return;
        }

    }

    void FireMissiles()
    {
        RotateMainBody();
        RotateTurret(false);
        ShieldTrigger();
        EngineVibration(4f);

        if (!isFiring)
        {
            Guns = StartCoroutine(FireArrayMissiles());
        }

        if (timer > CurrentPhase.MissilesFiringTime)
        {
            ChangeAction(CombatActions.FiringLaser);
            return;
        }
    }

    void FireEgglaser()
    {
        RotateMainBody();
        RotateTurret();
        ShieldTrigger();
        EngineVibration(4f);
        // The shot count is checked before firing, so a stage with LaserShots of 0 goes straight
        // to cooldown.
        if (ShootCount >= CurrentPhase.LaserShots)
        {
            ChangeAction(CombatActions.Cooldown);
            return;
        }
        if (!isFiring)
        {
            Guns = StartCoroutine(FireLaser());
        }
    }

    void CoolDown()
    {
        EngineVibration(2f);
        if(timer > CurrentPhase.CoolDownTime)
        {
            ChangeAction(CombatActions.Idle);
            return;
        }

        // LowerShield clears ShieldUp at once, so this runs only on the first cooldown frame while
        // the shield is up. It takes over from any RaiseShield still running.
        if (ShieldRoutine != null && ShieldUp)
            StopCoroutine(ShieldRoutine);


        if(ShieldUp)
        ShieldRoutine = StartCoroutine(LowerShield());
    }
    
    void ShieldTrigger()
    {
        // Compares squared distances, so with the default of 160 the shield triggers when the
        // player is closer than 160 units. StartShield ignores repeat calls while the shield is
        // up.
        if ((transform.position - Player.playerPos).sqrMagnitude < ShieldTriggerDistance * ShieldTriggerDistance)
        {
            Debug.Log("RaiseShield");
            StartShield();
        }
    }

    IEnumerator FireArrayMissiles()
    {
        isFiring = true;
        foreach (EggGun EG in MissileBays)
        {
            EG.GunTrigger();
            yield return new WaitForSeconds(CurrentPhase.MissilesFiringRate);
        }
        yield return new WaitForSeconds(CurrentPhase.MissilesFiringRate * 4);
        isFiring = false;
    }

    bool isFiring = false;
    IEnumerator FireArrayGuns()
    {
        isFiring = true;
        foreach (EggGun EG in TopGuns)
        {
            // The stage's firing rate is pushed into each gun before triggering it. Guns are
            // staggered by half that rate.
            EG.fireRate = CurrentPhase.GunsFiringRate;
            EG.GunTrigger();
            yield return new WaitForSeconds(CurrentPhase.GunsFiringRate/2);
        }
        yield return new WaitForSeconds(CurrentPhase.GunsFiringRate * 4);
        isFiring = false;
    }

    IEnumerator FireLaser()
    {
        isFiring = true;
        if (LaserCharge.isPlaying)
        {
            LaserCharge.Stop();
        }

        // Only the first shot of a laser action waits 3 extra seconds before the charge effect
        // starts.
        if(ShootCount == 0)
        {
            yield return new WaitForSeconds(3f);
        }

        bossMain.BossSFX.clip = ChargeClip;
        bossMain.BossSFX.Play();

        LaserCharge.Play();

        yield return new WaitForSeconds(ChargeHangTime);


        LaserCannon.GunTrigger();

        isFiring = false;

        // Increments after the shot. FireEgglaser compares this count to LaserShots to end the
        // action.
        ShootCount++;
    }

    [Header("Eggman Lines")]
    public AudioClip[] VoiceFireLaser;

    void RotateTurret(bool preditc = true)
    {
        // Aims at a predicted point using a projectile speed of 350 and the player's speed, or at
        // the player's current position when prediction is turned off.
        Vector3 finalPos = preditc ? predictedPosition(Player.playerPos, LaserCannon.transform.position, Player.p_rigidbody.velocity, 350, Player.SpeedMagnitude) : Player.playerPos;

        Vector3 dir = (finalPos - LaserCannon.transform.position).normalized;
        Quaternion rotation = Quaternion.LookRotation(dir);

        LaserCannon.transform.rotation = Quaternion.Lerp(LaserCannon.transform.rotation, rotation, Time.deltaTime * TurretRotationSpeed);

        foreach(EggGun EG in TopGuns)
        {
            dir = (finalPos - EG.transform.position).normalized;
            rotation = Quaternion.LookRotation(dir);
            EG.transform.rotation = Quaternion.Lerp(EG.transform.rotation, rotation, Time.deltaTime * GunsRotations);
        }

        // dir is left over from the last top gun, or from the laser cannon if there are no top
        // guns. Flattening it gives the turret a yaw-only heading.
        dir.y = 0;
        rotation = Quaternion.LookRotation(dir);

        TurretTransform.rotation = Quaternion.Lerp(TurretTransform.rotation, rotation, Time.deltaTime * TurretRotationSpeed);

    }

    void RotateMainBody()
    {
        Vector3 dir = (Player.playerPos - transform.position).normalized;
        dir.y = 0;
        // The body faces the player turned 20° about the vertical axis. The same offset direction
        // is passed to the wheels, so they steer toward the heading the body turns to.
        Quaternion rotation = Quaternion.LookRotation(dir) * Quaternion.Euler(0, 20, 0); //Offset

        SpinWheelsTurning(Quaternion.Euler(0, 20, 0) * dir);

        BodyTransform.rotation = Quaternion.Lerp(BodyTransform.rotation, rotation, Time.deltaTime * BodyRotationSpeed);
    }

    void SpinWheelsTurning(Vector3 dir)
    {
        // The dot product with the body's right axis is positive when the target lies to the right
        // and zero when it is straight ahead or behind. This sets the sign and size of the wheel
        // yaw for this frame.
        float turnangle = Vector3.Dot(BodyTransform.right, dir);
        turnangle *= Time.deltaTime * multiplierWheelTurning;

        foreach (Transform T in WheelsR)
        {
            T.Rotate(0, -turnangle, 0, Space.Self);
        }
        foreach (Transform T in WheelsL)
        {
            T.Rotate(0, -turnangle, 0, Space.Self);
        }
    }


    //SHIELD
    void StartShield() //HanldeShieldStates
    {
        Debug.Log("RaiseShield");
        
        // Raising is ignored while ShieldUp is true, so a new raise only begins once the previous
        // cycle has finished or LowerShield has cleared the flag.
        if(!ShieldUp)
        {
            // A LowerShield still shrinking it is stopped first, so one routine sets the scale.
            if (ShieldRoutine != null)
                StopCoroutine(ShieldRoutine);
            ShieldRoutine = StartCoroutine(RaiseShield());
        }
        
    }

    bool ShieldUp;
    IEnumerator RaiseShield()
    {
        ShieldUp = true;
        float sizeratio = 0;
        // The shield grows from 0 to full size over 1/ShieldRaiseSpeed seconds. For example, a
        // speed of 2 takes 0.5 s. It then holds for ShieldTime and shrinks at the same speed.
        while (sizeratio < 1)
        {
            Shield.localScale = Vector3.one * ShieldBaseSize * sizeratio;
            yield return new WaitForEndOfFrame();
            sizeratio += Time.deltaTime * CurrentPhase.ShieldRaiseSpeed;
        }

        Shield.localScale = Vector3.one * ShieldBaseSize;

        yield return new WaitForSeconds(CurrentPhase.ShieldTime);

        sizeratio = 1;

        while (sizeratio > 0)
        {
            Shield.localScale = Vector3.one * ShieldBaseSize * sizeratio;
            yield return new WaitForEndOfFrame();
            sizeratio -= Time.deltaTime * CurrentPhase.ShieldRaiseSpeed;
        }

        Shield.localScale = Vector3.zero;
        ShieldUp = false;
    }

    IEnumerator LowerShield()
    {
        ShieldUp = false;
        // Shrinks from whatever size the shield currently has. Because ShieldUp is already false,
        // StartShield can interrupt this shrink.
        float sizeratio = Shield.localScale.x/ShieldBaseSize;

        while (sizeratio > 0)
        {
            Shield.localScale = Vector3.one * ShieldBaseSize * sizeratio;
            yield return new WaitForEndOfFrame();
            sizeratio -= Time.deltaTime * CurrentPhase.ShieldRaiseSpeed;
        }

        Shield.localScale = Vector3.zero;

    }

    float EngineCurrentVibration;
    void EngineVibration(float Intensity)
    {
        // Moves the current amplitude toward Intensity by a frame's share, so a change in
        // intensity builds up over several frames. The engine tray then tilts on X by a random
        // angle within ± that amplitude.
        EngineCurrentVibration = Mathf.Lerp(EngineCurrentVibration, Intensity, Time.deltaTime);
        EngineTray.localRotation = Quaternion.Euler(Random.Range(EngineCurrentVibration, -EngineCurrentVibration), 0, 0);
    }


    #region stateNPhaseLogic
    void ResetBoss()
    {
        actualphase = 0;
        ChangePhase(actualphase);
        ShootCount = 0;
        // A negative timer gives 5 more seconds of idle than IdleTime. StateHandler calls this
        // every frame while the boss is not in action, so the values stay reset until the fight
        // starts.
        timer = -5f;
        CurrentAction = CombatActions.Idle;
        if (ShieldRoutine != null && ShieldUp)
            StopCoroutine(ShieldRoutine);


        if (ShieldUp)
            ShieldRoutine = StartCoroutine(LowerShield());
    }

    void StateHandler()
    {
        InAction = bossMain.BossState == BossMainScript.BossEggState.InAction;
        if (!InAction && bossMain.BossState != BossMainScript.BossEggState.Defeated)
        {
            ResetBoss();
        }

        if(bossMain.BossEHealth.GotHit && bossMain.BossState != BossMainScript.BossEggState.Defeated)
        {
            EngineVibration(45f);
            StartShield();
            // Adding a large amount pushes the timer past any stage limit, so the current timed
            // action ends on this frame. The laser action is the exception: it ends by shot count.
            timer += 9999;
        }
    }

    void Phasehandler()
    {
        // HP - 1 < threshold means HP is at or below it. For example, with HPToChangePhase 10, HP
        // 10 gives 9 < 10 and the stage advances. While the condition holds, the index rises every
        // frame, and ChangePhase skips indexes beyond the array.
        if (bossMain.BossEHealth.HP - 1 < CurrentPhase.HPToChangePhase)
        {
            actualphase++;
            ChangePhase(actualphase);

        }
    }

    void ChangeAction(CombatActions newAction)
    {
        if (CurrentAction == newAction)
        {
            return;
        }

        if(newAction == CombatActions.FiringLaser && CurrentPhase.LaserShots > 0)
        {
            bossMain.PlayCustomLine(VoiceFireLaser);
        }

        // Stopping the running burst and clearing isFiring lets the next action start its own
        // burst at once.
        if (Guns != null)
        {
            StopCoroutine(Guns);
            isFiring = false;
        }


        CurrentAction = newAction;
        timer = 0;
        ShootCount = 0;
    }

    void ChangePhase(int phaseToGoTo)
    {
        if(phaseToGoTo > BossPhases.Length - 1)
        {
            return;
        }

        CurrentPhase = BossPhases[phaseToGoTo];
        if(CurrentPhase.ChangeVoiceLine != null)
        {
            bossMain.PlayCustomLine(CurrentPhase.ChangeVoiceLine);
        }

        // Sends the stage's LevelStage value to the level animator's "State" integer.
        Level.SetInteger("State", CurrentPhase.LevelStage);
    }
    #endregion
}
