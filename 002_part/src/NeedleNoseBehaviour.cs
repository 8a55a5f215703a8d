/*
 * Flies an enemy along a spline until the player comes within DetectionRange. It then switches to
 * a ballistic dive that steers toward a predicted intercept point. It sticks into the ground when
 * a raycast along its velocity hits a GroundDetection layer. Update handles detection and impact,
 * FixedUpdate runs the movement for the current state, and Stuck does nothing further.
 */
using SplineMesh;
using UnityEngine;
public class NeedleNoseBehaviour : MonoBehaviour
{
    enum NeedleActions { FlyAround, Balistic, Stuck };
    NeedleActions currentAction;
    PlayerBhysics player;
    public Spline PatrolingPath;
    [Header("Detection")]
    public float DetectionRange = 200;
    [Header("Patrol")]
    public float PatrolSpeed = 60;
    /// <summary>
    /// Distance travelled along the spline, wrapped to the spline's length.
    /// </summary>
    float curveProgression;
    CurveSample curveSample;

    [Header("Balistic Mode")]
    public float hellFireDist = 100;
    public float hellFireHeight = 20;
    public float balisticSpeed = 160;
    public float LoseTrackingDistance = 30;
    public float damping = 1f;
    public float Drift = 5f;
    public Vector3 targetOffset = Vector3.down;

    Rigidbody EnemyBody;
    Vector3 futurepos;
    bool tracking;
    RaycastHit hit;
    public LayerMask GroundDetection;

    [Header("Visuals")]
    public ParticleSystem BaliscticSmoke;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerBhysics>();
        EnemyBody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if ((player.playerPos - transform.position).sqrMagnitude < (DetectionRange * DetectionRange) && currentAction == NeedleActions.FlyAround)
        {
            GOBalistic();
        }

        // The ray covers 110% of this frame's travel, so impact is caught before the needle passes
        // through the surface.
        if (Physics.Raycast(transform.position, EnemyBody.velocity.normalized, out hit, EnemyBody.velocity.magnitude * 1.1f * Time.deltaTime, GroundDetection))
        {
            GetStuck();
        }
    }

    private void FixedUpdate()
    {
        switch (currentAction)
        {
            case NeedleActions.FlyAround:
                SplineMove(PatrolSpeed);
                break;
            case NeedleActions.Balistic:
                Balistic();
                break;
            case NeedleActions.Stuck:
                break;
        }
    }

    void GOBalistic()
    {
        currentAction = NeedleActions.Balistic;
        tracking = true;
        BaliscticSmoke.Play();
    }

    void Balistic()
    {
        // Once within LoseTrackingDistance, tracking stops for good and the needle keeps flying
        // along its current heading.
        if (Vector3.Distance(transform.position, player.transform.position) < LoseTrackingDistance)
        {
            tracking = false;
        }
        if (tracking)
        {
            Vector3 predictedpos = predictedPosition(player.playerPos, transform.position, player.p_rigidbody.velocity, balisticSpeed);

            // Far from the intercept it aims hellFireHeight above it along the player's up; closer
            // in, it aims at the intercept plus targetOffset rotated with the character model.
            if (Vector3.Distance(transform.position, predictedpos) > hellFireDist)
            {
                futurepos = predictedpos + player.transform.up * hellFireHeight;
                Debug.Log("Hellfiremode");
            }
            else
            {
                futurepos = predictedpos + player.Resources.CharacterAnimator.transform.rotation * targetOffset;
                Debug.Log("Directfiremode");
            }

            Quaternion rotation = Quaternion.LookRotation(futurepos - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
        }
        // Velocity eases toward forward at balisticSpeed; Drift 5 with a 0.02 s step closes 10% of
        // the gap per step.
        EnemyBody.velocity = Vector3.Lerp(EnemyBody.velocity, transform.forward * balisticSpeed, Time.deltaTime * Drift);
    }

    void GetStuck()
    {
        currentAction = NeedleActions.Stuck;
        EnemyBody.velocity *= 0;
        transform.position = hit.point;
        // If the needle points down less steeply, forward y is set to -0.5 so it rests tilted into
        // the ground.
        if (transform.forward.y > -0.5)
        {
            var fwd = transform.forward;
            fwd.y = -0.5f;
            transform.rotation = Quaternion.LookRotation(fwd, Vector3.up);
        }
    }

    /// <summary>
    /// Solves the intercept triangle by the law of sines: gamma is the angle at the shooter, and
    /// the target travels |to|·sin(gamma)/sin(π−alpha−gamma) along its velocity before the hit.
    /// </summary>
    Vector3 predictedPosition(Vector3 targetPosition, Vector3 shooterPosition, Vector3 targetVelocity, float projectileSpeed)
    {
        // For a target 100 away moving at 30 perpendicular to the line (alpha 90°) and speed 160:
        // sin gamma is 0.1875, the travel is about 19.1, and both arrive after about 0.64 s.
        Vector3 to = targetPosition - shooterPosition;
        // alpha is the angle at the target between the direction back to the shooter and the
        // target's velocity.
        float alpha = Vector3.Angle(-to, targetVelocity) * Mathf.Deg2Rad;

        // There are no solutions if the angle is more than 90
        // degrees or if the target's velocity is faster than the
        // projectile's speed.
        if (targetVelocity.sqrMagnitude == 0 || ((targetVelocity.sqrMagnitude > (projectileSpeed * projectileSpeed)) && ((Mathf.Sin(alpha) / projectileSpeed) > (Mathf.Cos(alpha) / targetVelocity.magnitude))))
        {
            Debug.Log("Position prediction is not feasible.");
            // Zero velocity returns the current position, which also avoids dividing by a zero
            // magnitude below.
            return targetPosition;
        }

        //  Calculate the angle opposite to the target's path (theta4)
        float gamma = Mathf.Asin(Mathf.Sin(alpha) * targetVelocity.magnitude / projectileSpeed);
        //  Now we can calculate the prediction threshold
        return targetPosition + targetVelocity * to.magnitude / Mathf.Sin(Mathf.PI - alpha - gamma) * Mathf.Sin(gamma) / targetVelocity.magnitude;
    }

    void SplineMove(float speed)
    {
        curveProgression += speed * Time.deltaTime;
        // With Length 500, a progress of 510 wraps to 10.
        if (curveProgression > PatrolingPath.Length)
        {
            curveProgression -= PatrolingPath.Length;

        }
        curveSample = PatrolingPath.GetSampleAtDistance(curveProgression);
        // Spline samples are offset by the spline object's position, and the 10×deltaTime lerp
        // factor smooths the motion toward them.
        transform.position = Vector3.Lerp(transform.position, PatrolingPath.transform.position + curveSample.location, Time.deltaTime * 10);
        transform.rotation = Quaternion.Lerp(transform.rotation, curveSample.Rotation, Time.deltaTime * 10);
    }

    #region Debug
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, DetectionRange);
    }
    #endregion
}
