/*
 * Spawns projectile prefabs from a firing point when GunTrigger is called, gated by a cooldown
 * timer and an ammunition count. Update adds frame time to timer. GunTrigger fires only once timer
 * is positive, then sets it back to minus fireRate. Each trigger spawns firecount shots for each
 * assigned prefab, can set them up to home, and plays any assigned flash, smoke and sound.
 */
using UnityEngine;

public class EggGun : MonoBehaviour
{

    public Transform target;
    [SerializeField]
    public int firecount =1 ;
    [SerializeField]
    [Tooltip("Setting Amunition to -1 is Infinite ammo")]
    public int Ammunition = 30;
    [SerializeField]
    float pelletSpeed;
    [SerializeField]
    public float fireRate;

    /// <summary>
    /// Rounds left, copied from Ammunition by ResetAmmunition, so a value of -1 carries over here
    /// and is never decremented.
    /// </summary>
    public int CurrentAmmunition;
    [SerializeField]
    public float accuracy;
    [SerializeField]
    Transform Firepos;
    [SerializeField]
    PelletController pellet;
    [SerializeField]
    PelletControllerPredict pelletpredition;
    /// <summary>
    /// Cooldown clock: negative while waiting, and shots are allowed once it rises above zero.
    /// </summary>
    float timer;

    [Header("Homing")]
    [SerializeField]
    bool isHomingProjectile;
    public float turningSpeed = 2;
    public float homingLifeTime = 0.5f;
    public float homingAcel = 2;
    public PlayerBhysics PlayerTarget;

    [Header("effects")]
    [SerializeField]
    ParticleSystem muzzleFlash;
    [SerializeField]
    ParticleSystem Smoke;
    [SerializeField]
    AudioSource GunSound;

    /// <summary>
    /// TargetLerp blends the gun's own forward (0) with the direction to the target (1) to get the
    /// aim direction.
    /// </summary>
    [Space]
    public float TargetLerp = 1;

    /// <summary>
    /// Added to the target's position before aiming, so Vector3.up aims one unit above the target's
    /// pivot.
    /// </summary>
    public Vector3 targetOffset = Vector3.up;
    void Start()
    {
        if(Firepos == null)
        {
            // Without a firing point the gun fires from its own position and rotation.
            Firepos = transform;
        }
        ResetAmmunition();
    }

    void Update()
    {
        timer += Time.deltaTime;

    }

    /// <summary>
    /// Triggers the Gun if there is Ammunition
    /// </summary>
    /// <returns>true when shoots</returns>
    public bool GunTrigger()
    {
        // With fireRate 0.2 the last shot set timer to -0.2, so Update must add 0.2 s of frame
        // time before this test passes.
        if (timer > 0)
        {
            if (CurrentAmmunition > 0 || Ammunition==-1)
            {
                for (int i = 0; i < firecount; i++)
                {
                    // The blend is unit length only at TargetLerp 0 or 1; values in between give a
                    // shorter vector and so a slower shot.
                    var aimDir = target != null? Vector3.Lerp(transform.forward, ((target.position + targetOffset) - Firepos.position).normalized,TargetLerp) : transform.forward;
                    // Spread vector of length up to accuracy; accuracy 0.05 moves a shot by at
                    // most 5% of its speed.
                    var randomdir = Random.insideUnitSphere * accuracy;
                    // Lerp with t = 1 returns aimDir, so direction always equals aimDir.
                    var direction = Vector3.Lerp(Firepos.forward, aimDir, 1f);
                    // If both prefabs are assigned, each loop pass spawns one of each with the
                    // same spread.
                    if (pellet != null)
                    {
                        NonPredicteablePellet(randomdir, direction);
                    }
                    if (pelletpredition != null)
                    {
                        PredicteablePellet(randomdir, direction);
                    }
                }
                // Ammunition drops by one per trigger, not per pellet.
                if (Ammunition != -1)
                {
                    CurrentAmmunition--;
                }

                if (muzzleFlash != null)
                {
                    muzzleFlash.Emit(1);
                }
                if (Smoke != null)
                {
                    Smoke.Emit(1);
                }

                if (GunSound != null)
                {
                    GunSound.Play();
                }
                // Restarts the cooldown, so the next shot needs fireRate seconds of Update time.
                timer = -fireRate;
                return true;
            }
        }
        // Returns false both during cooldown and when out of ammunition.
        return false;
    }

    void NonPredicteablePellet(Vector3 randomdir, Vector3 aim)
    {
        PelletController aPellet;
        aPellet = Instantiate(pellet, Firepos.position, Firepos.rotation);
        // With aim (0,0,1), spread (0.05,0,0) and pelletSpeed 100, the velocity is (5,0,100).
        aPellet.GetComponent<Rigidbody>().velocity = (aim + randomdir) * pelletSpeed;
        aPellet.speed = pelletSpeed;
        if (isHomingProjectile)
        {
            aPellet.isHomingProjectile = true;
            aPellet.turningSpeed = turningSpeed;
            aPellet.homingLifeTime = homingLifeTime;
            aPellet.homingAcel = homingAcel;
            // Homing shots of this kind chase the gun's current target transform.
            aPellet.target = target;
        }
    }
    void PredicteablePellet(Vector3 randomdir, Vector3 aim)
    {
        PelletControllerPredict aPelletPredict;
        aPelletPredict = Instantiate(pelletpredition, Firepos.position, Firepos.rotation);
        aPelletPredict.GetComponent<Rigidbody>().velocity = (aim + randomdir) * pelletSpeed;
        aPelletPredict.speed = pelletSpeed;
        if (isHomingProjectile)
        {
            aPelletPredict.isHomingProjectile = true;
            aPelletPredict.turningSpeed = turningSpeed;
            aPelletPredict.homingLifeTime = homingLifeTime;
            aPelletPredict.homingAcel = homingAcel;
            // This variant receives PlayerTarget instead of the target transform.
            aPelletPredict.target = PlayerTarget;
        }
    }

    public void ResetAmmunition()
    {
        // Call this after changing Ammunition so the new value takes effect.
        CurrentAmmunition = Ammunition;
    }
}
