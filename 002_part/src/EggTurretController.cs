/*
 * Turret that looks up the Player-tagged object at Start and, each frame it is inside turretRange,
 * leads it using its Rigidbody velocity and BulletSpeed, checks the aim elevation and line of
 * sight, then fires a burst. Between turretRange and TurretAimingRange it aims at the player's
 * current position without firing. Body and turret turn toward the aim point only while InReach
 * holds. CanShoot links Burstfire and Reload so one burst runs per reload cycle. FuseDamage can
 * set Disabled, which shows the smoke object and stops this script.
 */
using UnityEngine;
 using System.Collections;

public class EggTurretController : MonoBehaviour
{
    public bool debug;
    /// <summary>
    /// Cleared when a burst starts and set back by Reload, so Update never overlaps two bursts.
    /// </summary>
    bool CanShoot = true;
    /// <summary>
    /// Updated only inside turretRange; beyond it the last value stays and still gates rotation.
    /// </summary>
    bool InReach = true;


    [Header("Turret Values")]
    public bool Disabled;
    public bool TopTurret;
    
    /// <summary>
    /// Rotation runs within twice this distance: 500 lets the turret turn toward targets up to 1000
    /// units away.
    /// </summary>
    public float TurretAimingRange = 500f;
    [Space]public float damping;
    public float turretRange;
    public float MinAngle;
    public float MaxAngle;

    [Header("FiringMechanism")]
    public bool lockvertical;
    [Space]public float BulletSpeed;
    public float reloadTime;
    public float brustFireCount;
    public float brustFireInterval;
    float timer;

    [Header("Objects")]
    public GameObject bullet;
    public GameObject body;
    public GameObject turret;
    public GameObject Firepos;
    public ParticleSystem[] muzzles;
    public GameObject smoke;

    Vector3 futurepos;
    AudioSource Firesound;

    
    GameObject target;
    /// <summary>
    /// Rigidbody whose velocity feeds the lead calculation; found lazily by GetTRBComp.
    /// </summary>
    public Rigidbody trb;
    Quaternion rotation;
    Quaternion newrotation;

    void Start()
    {
        Firesound = Firepos.GetComponent<AudioSource>();
        Disabled = false;
        target = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame, mostly used for targeting.
    void Update()
    {
        
        // The rest of this frame still runs; the script stops updating from the next frame.
        if (Disabled)
        {
            smoke.SetActive(true);
            this.enabled = false;
        }

        // Retried every frame until a Rigidbody is found on the target or a parent.
        if (trb == null && target != null)
        {
            GetTRBComp();
        }

        if (debug)
        {
            Debug.DrawRay(transform.position + transform.up * 5, target.transform.position - (transform.position + transform.up * 5), Color.red);
        }

        //theoretically this checks the distance between the player and turret.
        if (target != null && (target.transform.position - transform.position).sqrMagnitude < (turretRange * turretRange))
        {
            // Lead point where a bullet at BulletSpeed would meet the target if it keeps its
            // velocity.
            futurepos = predictedPosition(target.transform.position, transform.position, trb.velocity, BulletSpeed);
            Vector3 aimDirection = (futurepos - transform.position).normalized;

            // The elevation in degrees is checked against MinAngle and MaxAngle: y 0.5 gives 30°.
            float elevation = Mathf.Asin(aimDirection.y) * Mathf.Rad2Deg;
            if (elevation > MaxAngle || elevation < MinAngle)
            {
                InReach = false;
            }
            else
            {
                InReach = true;
            }

            // Burstfire starts first, then CanShoot is cleared, so later frames skip this block
            // until Reload ends.
            if (CanShoot && canSeePlayer() && InReach)
            {
                StartCoroutine("Burstfire");
                CanShoot = false;
                StartCoroutine("Reload");
            }
        }
        else if (target != null && (target.transform.position - transform.position).sqrMagnitude < 
                 (TurretAimingRange * TurretAimingRange))
            futurepos = target.transform.position;

        //the following functions are just separated to have easier access
        if (target != null)
        {
            // Squared range times 4 equals twice the aiming distance.
            if ((target.transform.position - transform.position).sqrMagnitude < (TurretAimingRange * TurretAimingRange*4) && InReach)
            {
                rotation = Quaternion.LookRotation(futurepos - turret.transform.position);
                newrotation = Quaternion.Slerp(body.transform.rotation, rotation, Time.deltaTime * damping);
                // Keeping only the y and w components makes the body turn about the vertical axis
                // alone.
                body.transform.rotation = new Quaternion(0, newrotation.y, 0, newrotation.w);

                // With lockvertical set, the turret part keeps its rotation and only the body
                // yaws.
                if (!lockvertical)
                {
                    turret.transform.rotation = Quaternion.Slerp(turret.transform.rotation, rotation, Time.deltaTime * damping);
                }
            }
        }
    }

    private void FixedUpdate()
    {
        
    }

    //waits for this long before it can shoot again
    public IEnumerator Reload()
    {
        // Covers the whole burst plus reloadTime: 2 s reload, 3 shots 0.2 s apart gives 2.6 s.
        yield return new WaitForSeconds(reloadTime + (brustFireCount * brustFireInterval));
        CanShoot = true;
    }

    public IEnumerator Burstfire()
    {
        //spawns an amount of bullets, one per interval.
        for (int i = 0; i < brustFireCount ; i++)
        {
            // The first pellet fires at once; each shot, including the last, is followed by one
            // interval.
            firepellet();
            yield return new WaitForSeconds(brustFireInterval);
        }
    }

    private void firepellet()
    {
        //create a new prefab
        GameObject cloneBullet = Instantiate(bullet, Firepos.transform.position, Firepos.transform.rotation);
        //gives the prefab's rigidbody some speed
        cloneBullet.GetComponent<Rigidbody>().velocity = Firepos.transform.up * -1 * BulletSpeed;

        Firesound.Play();
        for (int i = 0; i < muzzles.Length; i++)
            muzzles[i].Emit(1);
    }

    public bool canSeePlayer()
    {
        //this checks for any obstruction between the turret and target
        RaycastHit hit;
        // Same origin as the debug ray, 5 units above the turret, capped at turretRange; only a
        // first hit tagged Player counts as seen.
        if (Physics.Raycast(transform.position + transform.up * 5, target.transform.position - (transform.position + transform.up * 5), out hit, turretRange))
        {
            if (hit.collider.tag == "Player")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Solves the triangle shooter–target–meeting point with the law of sines, alpha being the
    /// angle at the target between its velocity and the way back to the shooter.
    /// </summary>
    Vector3 predictedPosition(Vector3 targetPosition, Vector3 shooterPosition, Vector3 targetVelocity, float projectileSpeed)
    {
        Vector3 relative = targetPosition - shooterPosition;
        float alpha = Vector3.Angle(-relative, targetVelocity) * Mathf.Deg2Rad;

        // Falls back to the current position for a still target, or for one faster than the
        // projectile when the angle test fails; slower targets always get a lead.
        if (targetVelocity.magnitude == 0
            || targetVelocity.sqrMagnitude > projectileSpeed * projectileSpeed
            && Mathf.Sin(alpha) / projectileSpeed > Mathf.Cos(alpha) / targetVelocity.magnitude)
        {
            //position prediction is not feasible.
            Debug.Log("Position prediction is not feasible.");
            return targetPosition;
        }

        float beta = Mathf.Asin(Mathf.Sin(alpha) * targetVelocity.magnitude / projectileSpeed);
        // Target distance to travel is |relative|·sin(beta)/sin(pi−alpha−beta): 100 units away,
        // crossing at 90° at 10 against 20-speed bullets gives beta 30° and a lead of about 57.7
        // units.
        return targetPosition + targetVelocity * relative.magnitude / Mathf.Sin(Mathf.PI - alpha - beta) * Mathf.Sin(beta) / targetVelocity.magnitude;
    }

    // draws spheres around the turret, corresponding with the firing and aiming ranges.
    void OnDrawGizmos()
    {
        if (debug)
        {
            Gizmos.DrawWireSphere(transform.position, turretRange);
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(transform.position, TurretAimingRange);
        }
    }

    /// <summary>
    /// Prefers the target's own Rigidbody and searches its parents only when it has none.
    /// </summary>
    void GetTRBComp()
    {
        if (target.GetComponent<Rigidbody>() == null)
            trb = target.GetComponentInParent<Rigidbody>();
        else
            trb =target.transform.GetComponent<Rigidbody>();
    }

}
