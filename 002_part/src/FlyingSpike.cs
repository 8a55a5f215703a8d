/*
 * A homing projectile that flies at constant speed along its facing and turns each physics step
 * toward a predicted intercept point on the player. While farther than hellfireDist from that
 * point it aims hellfireHeight above it, then 2 units above. It explodes on whichever comes first:
 * something in CollidableLayers just ahead, 4 seconds after tracking stops, or lifeTime seconds
 * after Start. Each path spawns the explosion and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingSpike : MonoBehaviour
{
    Transform target;
    PlayerBhysics Player;
    Rigidbody rb;
    public float damping;
    public float speed, hellfireHeight, hellfireDist, distanceratio, lifeTime = 10;
    public GameObject explosion;
    Vector3 tgtspeed;
    Vector3 futurepos;
    Vector3 targetpos;
    public LayerMask CollidableLayers;
    Quaternion rotateToTarget;
    Vector3 direction;
    // Use this for initialization
    void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
        Player = FindObjectOfType<PlayerBhysics>();
        rb = GetComponent<Rigidbody>();
        tracking = true;
        StartCoroutine("LifeTime");
        gameObject.GetComponent<AudioSource>().Play();
    }

    Vector3 predictedPosition(Vector3 targetPosition, Vector3 shooterPosition, Vector3 targetVelocity, float projectileSpeed)
    {
        Vector3 shooterToTarget = targetPosition - shooterPosition;

        // Angle is the angle at the target between the line back to the shooter and the target's
        // velocity, in radians.
        float Angle = Vector3.Angle(-shooterToTarget, targetVelocity) * Mathf.Deg2Rad;

        // Falls back to the current position when the target is still, or when it outruns the
        // projectile and this sine and cosine test holds.
        if (targetVelocity.magnitude == 0 || (targetVelocity.magnitude > projectileSpeed && Mathf.Sin(Angle) / projectileSpeed > Mathf.Cos(Angle) / targetVelocity.magnitude))
            return targetPosition;
        else
        {
            // Law of sines: sin(intercept angle) = sin(Angle) × target speed / projectile speed.
            float InterceptAngle = Mathf.Asin((Mathf.Sin(Angle) * targetVelocity.magnitude) / projectileSpeed);
            // Example: target 10 units away moving sideways (90°) at 5, projectile at 10:
            // intercept angle 30°, third angle 60°, so the aim point is 10 × 0.5 / 0.866 ≈ 5.77
            // units along the target's path.
            return targetPosition + (targetVelocity * (shooterToTarget.magnitude / Mathf.Sin(Mathf.PI - Angle - InterceptAngle)) * Mathf.Sin(InterceptAngle)/ targetVelocity.magnitude);
        }
    }

    void FixedUpdate()
    {
        // Tracking stops within 35% of hellfireDist. With hellfireDist 20 that is 7 units. Nothing
        // sets tracking back to true, so the self-destruct starts once.
        if (tracking && Vector3.Distance(transform.position, target.transform.position) < hellfireDist * 0.35f)
        {
            tracking = false;
            StartCoroutine("Selfdestruct");
        }

        if (tracking)
        {
            // The player's rigidbody velocity feeds the prediction, so the aim leads a moving
            // player.
            Vector3 predictedPos = predictedPosition(target.transform.position, transform.position, Player.p_rigidbody.velocity, speed);
            if (Vector3.Distance(transform.position, predictedPos) > hellfireDist)
                futurepos = predictedPos + target.transform.up * hellfireHeight;
            else
                futurepos = predictedPos + target.transform.up * 2;



            //rotation transform and rigidbody match target
            Quaternion lookOnLook = Quaternion.LookRotation(futurepos - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, lookOnLook, Time.deltaTime * damping);
            // Velocity follows the current facing, not the aim point, so damping alone limits how
            // sharply it turns.
            rb.velocity = transform.forward * speed;
        }
        Debug.DrawRay(transform.position, transform.forward * 10, Color.red);

        RaycastHit hit;
        // The ray ahead reaches 1 unit and hits only CollidableLayers.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 1, CollidableLayers))
        {
           Instantiate(explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
    IEnumerator Selfdestruct()
    {
        yield return new WaitForSeconds(4);
        Instantiate(explosion, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    IEnumerator LifeTime()
    {
        yield return new WaitForSeconds(lifeTime);
        Instantiate(explosion, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    /// <summary>
    /// Start sets this to true as well, so a re-run of Start re-arms tracking.
    /// </summary>
    bool tracking = true;
}
