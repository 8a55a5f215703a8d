/*
 * Moves a rigidbody projectile that can home on a target for a short window. Each physics step it
 * probes ahead along its velocity. On a hit it damages the hit object's Objects_Interaction,
 * spawns the explosion if one is set, and destroys itself. It also self-destructs after
 * despawnTime seconds.
 */
using UnityEngine;

public class PelletController : MonoBehaviour
{
    public Objects_Interaction.DamageType DamageKind;

    public GameObject explosion;
    [SerializeField]
    private float damageRadious;
    public float despawnTime = 30;
    public bool gravityAffected;
    public bool RotateProjectile;
    public float speed;
    private RaycastHit hit;
    private Rigidbody rb_obj;
    [SerializeField]
    private LayerMask layermask;

    [Header("Homing")]
    public bool isHomingProjectile = false;
    public Transform target;
    public float turningSpeed = 2;
    public float homingLifeTime = .5f;
    public float homingAcel = 2;
    private float finalTurning;



    // Start is called before the first frame update
    void Start()
    {
        // Both fields change from durations into absolute deadlines here; despawnTime 30 at
        // Time.time 5 becomes 35.
        despawnTime = Time.time + despawnTime;
        homingLifeTime = Time.time + homingLifeTime;

        rb_obj = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Destroy takes effect at the end of the frame, so the rest of this step still runs.
        if (Time.time > despawnTime)
        {
            Destroy(gameObject);
        }

        // Homing acts only before homingLifeTime passes and while a target exists; afterwards the
        // velocity is left as it is.
        if (isHomingProjectile && Time.time < homingLifeTime && target != null)
        {
            Vector3 _diviation = (target.position - transform.position).normalized;
            // finalTurning starts at 0 and eases toward turningSpeed, so turning strength ramps up
            // over the first steps.
            finalTurning = Mathf.Lerp (finalTurning, turningSpeed, Time.deltaTime * homingAcel);
            // Blends the current direction toward the target by deltaTime·finalTurning and then
            // scales by speed. A blend of two unit vectors can be shorter than 1, so the resulting
            // speed can dip slightly below speed.
            rb_obj.velocity = Vector3.Lerp(rb_obj.velocity.normalized, _diviation, Time.deltaTime * finalTurning) * speed;
        }

        if (gravityAffected)
        {

            // The probe length is the distance covered this step at the actual velocity, so a
            // pellet that gravity speeds up still checks the whole gap it is about to cross.
            if (Physics.Raycast(transform.position, rb_obj.velocity.normalized, out hit, rb_obj.velocity.magnitude * Time.deltaTime, layermask))
            {
                DamageTarget();
            }
        }
        else
        {
            //if you dont set any particular code this will work as a raycast
            if (damageRadious == 0)
            {
                // Without gravity the probe length uses speed, not the rigidbody's actual velocity
                // magnitude.
                if (Physics.Raycast(transform.position, rb_obj.velocity.normalized, out hit, speed * Time.deltaTime, layermask))
                {
                    DamageTarget();
                }
            }
            else//in case the damage radious is set this will act as a spherecast
            {
                {
                    if (Physics.SphereCast(transform.position, damageRadious, rb_obj.velocity.normalized, out hit, speed * Time.deltaTime, layermask))
                    {
                        DamageTarget();
                    }
                }
            }
        }

        if (RotateProjectile)
        {
            transform.rotation = Quaternion.LookRotation(rb_obj.velocity.normalized);
        }
    }

    private void DamageTarget()
    {
        // Searches from the hit collider's root down through its children, so a hit on any child
        // collider reaches the interaction component.
        Objects_Interaction _part = hit.collider.transform.root.GetComponentInChildren<Objects_Interaction>();
        if (_part != null)
        {
            _part.DamagePlayer(DamageKind);
        }
        if (explosion != null)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
        }
       
        // DamageTarget reads hit, so it is only called right after a successful cast.
        Destroy(gameObject);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        if (damageRadious > 0)
        {
            Gizmos.DrawWireSphere(transform.position, damageRadious);
        }
    }

   
}
