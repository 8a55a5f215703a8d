/*
 * A fired projectile that flies forward at a fixed speed, can steer toward a HomingTargetHolder
 * for a short window, and casts ahead along its velocity each physics step to find a hit. While
 * homing, it takes its target out of HomingAttackControl.HomingList and puts it back when it
 * explodes or expires, if the target is still active. A hit spawns the explosion, destroys the
 * projectile and deals one point of damage to any EnemyHealth above the collider.
 */
using System.Collections.Generic;
using UnityEngine;
using SplineMesh;

public class PlayerProjectiles : MonoBehaviour
{
    public GameObject explosion;
    [SerializeField]
    private float damageRadious;


    public float despawnTime = 30;
    public float speed;


    RaycastHit hit;
    Rigidbody rb_obj;
    [SerializeField]
    LayerMask layermask;

    [Header("Homing")]
    public bool isHomingProjectile;
    public HomingTargetHolder target;
    public float turningSpeed = 2;
    public float homingLifeTime = 0.5f;
    public float homingAcel = 2;
    float finalTurning;


    void Start()
    {
        // Both fields become absolute Time.time deadlines here, so they must not be read as
        // durations afterwards.
        despawnTime = Time.time + despawnTime;
        homingLifeTime = Time.time + homingLifeTime;
        rb_obj = GetComponent<Rigidbody>();
        rb_obj.velocity = transform.forward*speed;

    }

    void FixedUpdate()
    {
        if (Time.time > despawnTime)
        {
            // Destroy takes effect at the end of the frame, so the rest of this step still runs.
            Destroy(this.gameObject);
            if (target != null && target.isActiveAndEnabled)
            {
                HomingAttackControl.HomingList.Add(target);
            }
        }



        if (isHomingProjectile)
        {
            if (Time.time < homingLifeTime)
            {
                if (target != null)
                {
                    Vector3 dir = (target.transform.position + target.offset - transform.position).normalized;
                    // finalTurning eases from 0 toward turningSpeed at a rate set by homingAcel,
                    // so the turn starts gently and tightens.
                    finalTurning = Mathf.Lerp(finalTurning, turningSpeed, Time.deltaTime * homingAcel);
                    // Lerping between two unit vectors and scaling by speed bends the path toward
                    // the target; mid-turn, the result can be slightly slower than speed.
                    rb_obj.velocity = Vector3.Lerp(rb_obj.velocity.normalized, dir, Time.deltaTime * finalTurning) * speed;
                    // The target is removed so it is not offered again while this projectile is
                    // chasing it.
                    HomingAttackControl.HomingList.Remove(target);
                }
            }
        }

        // In FixedUpdate, Time.deltaTime is the fixed step, so each cast covers roughly the
        // distance travelled in one physics step.
        if (damageRadious == 0)
        {
            //Standard detection by raycast
            if (Physics.Raycast(transform.position, rb_obj.velocity.normalized, out hit, speed * Time.deltaTime, layermask, QueryTriggerInteraction.Collide))
            {
                // Ray mode, like sphere mode, accepts solid colliders and anything tagged Enemy,
                // including triggers.
                if (!(hit.collider.isTrigger) || hit.collider.CompareTag("Enemy"))
                {
                    DamageTarget();
                }
            }
            return;
        }

        //Sphere Detection
        if (Physics.SphereCast(transform.position, damageRadious, rb_obj.velocity.normalized, out hit, speed * Time.deltaTime, layermask, QueryTriggerInteraction.Collide))
        {
            if (!(hit.collider.isTrigger) || hit.collider.CompareTag("Enemy"))
            {
                DamageTarget();
            }
        }
    }

    void DamageTarget()
    {
        if (target != null && target.isActiveAndEnabled)
        {
            HomingAttackControl.HomingList.Add(target);
        }
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
        // The hit stored by the last cast is still usable here because Destroy is deferred.
        EnemyHealth ht = hit.collider.GetComponentInParent<EnemyHealth>();
        if (ht != null)
        {
            ht.DealDamage(1);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        //Used to test the damageradious, it should only deal damage if target is closer than the given distance. Damageradious = 0 will do a default raycast
        if (damageRadious > 0)
        {
            Gizmos.DrawWireSphere(transform.position, damageRadious);
        }
    }

}
