/*
 * Does the same as PelletController, but homes on a PlayerBhysics. While the player is Grounded it
 * aims at an intercept point from predictedPosition; otherwise it aims at the player's current
 * position. It also draws a debug ray along its velocity each step.
 */
using UnityEngine;

public class PelletControllerPredict : MonoBehaviour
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
    public PlayerBhysics target;
    public float preditcionMultiplier = 1.3f;
    public float turningSpeed = 2;
    public float homingLifeTime = .5f;
    public float homingAcel = 2;
    private float finalTurning;



    // Start is called before the first frame update
    void Start()
    {
        // Durations become absolute deadlines, as in PelletController.
        despawnTime = Time.time + despawnTime;
        homingLifeTime = Time.time + homingLifeTime;

        rb_obj = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (Time.time > despawnTime)
        {
            Destroy(gameObject);
        }

        if (isHomingProjectile && Time.time < homingLifeTime && target != null)
        {
            // The speed passed in is SpeedMagnitude scaled by preditcionMultiplier, while the
            // direction comes from the raw rigidbody velocity.
            Vector3 _predicted = predictedPosition(target.playerPos, transform.position, target.p_rigidbody.velocity,
                speed, target.SpeedMagnitude * preditcionMultiplier);
            Vector3 _diviation = 
                (target.Grounded) ? (_predicted - transform.position).normalized : (target.playerPos - transform.position).normalized;
            finalTurning = Mathf.Lerp (finalTurning, turningSpeed, Time.deltaTime * homingAcel);
            // Blends direction by deltaTime·finalTurning and scales by speed; the blended vector
            // can be shorter than 1.
            rb_obj.velocity = Vector3.Lerp(rb_obj.velocity.normalized, _diviation, Time.deltaTime * finalTurning) * speed;
        }

        if (gravityAffected)
        {

            // The probe length is this step's travel at the actual velocity.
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

        // Each ray stays visible for 40 seconds and is only deltaTime long.
        Debug.DrawRay(transform.position, rb_obj.velocity.normalized * Time.deltaTime, Color.red, 40);
    }

    private void DamageTarget()
    {
        // Root-down search, so a hit on any child collider reaches the interaction component.
        Objects_Interaction _part = hit.collider.transform.root.GetComponentInChildren<Objects_Interaction>();
        if (_part != null)
        {
            _part.DamagePlayer(DamageKind);
        }
        if (explosion != null)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
        }
       
        Destroy(gameObject);
    }
    /// <summary>
    /// Solves the shooter–target–intercept triangle with the law of sines. targetMoveAngle is the
    /// angle at the target and shootAngle is the angle at the shooter. The target's travel to
    /// intercept is |displacement|·sin(shootAngle)/sin(π − moveAngle − shootAngle), and the result
    /// adds targetVelocity times that travel divided by TargetSpeed.
    /// </summary>
    Vector3 predictedPosition(Vector3 targetPosition, Vector3 shooterPosition, Vector3 targetVelocity, float projectileSpeed, float TargetSpeed)
    {
        Vector3 targetDisplacement = targetPosition - shooterPosition;
        // In radians: 0 when the target heads straight at the shooter, π when it heads straight
        // away.
        float targetMoveAngle = Vector3.Angle(-targetDisplacement, targetVelocity) * Mathf.Deg2Rad;

        // Below a velocity magnitude of 60 (compared squared to skip a square root), the current
        // position is returned unchanged and a message is logged.
        if (targetVelocity.sqrMagnitude < Mathf.Pow(60, 2))
        {
            Debug.Log("Position prediction is not feasible.");
            return targetPosition;
        }

        //Shooting at the object if he is way faster and going away from us.
        if (TargetSpeed * TargetSpeed > projectileSpeed * projectileSpeed && (Mathf.Sin(targetMoveAngle) / projectileSpeed) > Mathf.Cos(targetMoveAngle) / TargetSpeed )
        {
            // This branch divides by three times projectileSpeed, giving a smaller shootAngle than
            // the other branch for the same inputs.
            float shootAngle = Mathf.Asin((Mathf.Sin(targetMoveAngle) * TargetSpeed) / (projectileSpeed * 3));
            return targetPosition + targetVelocity * targetDisplacement.magnitude / Mathf.Sin(Mathf.PI - targetMoveAngle - shootAngle) * Mathf.Sin(shootAngle) / TargetSpeed;
        }
        else
        {
            // Here TargetSpeed is at most projectileSpeed, or the target heads in at under 45°, so
            // sin(angle)·TargetSpeed stays within projectileSpeed and Asin within its range.
            float shootAngle = Mathf.Asin((Mathf.Sin(targetMoveAngle) * TargetSpeed) / projectileSpeed);
            // Worked case: angle 90°, TargetSpeed 10 and projectileSpeed 20 give shootAngle
            // asin(0.5) = 30° and a third angle of 60°. The travel is then d·sin30/sin60 ≈ 0.577d,
            // added as targetVelocity·0.577d/10.
            return targetPosition + targetVelocity * targetDisplacement.magnitude / Mathf.Sin(Mathf.PI - targetMoveAngle - shootAngle) * Mathf.Sin(shootAngle) / TargetSpeed;
        }

        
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
