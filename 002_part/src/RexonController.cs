using UnityEngine;

public class RexonController : MonoBehaviour
{
    private int action = 0;

    /// <summary>
    /// Player instance
    /// </summary>
    private PlayerBhysics player;





    #region Neck Stuff (Rex-on rotation)
    [SerializeField]
    private Transform Head;
    [SerializeField]
    private Transform[] neck;

    [SerializeField]
    private float neckRotationSpeed;

    [SerializeField]
    private float neckDancingMult = 1;
    private float randomTime;

    [SerializeField]
    private Transform neckBase;

    [SerializeField]
    private Vector3 HeadOffset;
    #endregion


    #region Combat values
    [Header("Combat Values")]
    [SerializeField]
    private float maxRange = 100;
    [SerializeField]
    private float minRange = 20;
    [SerializeField]
    public EggGun Gun;


    [SerializeField]
    private LayerMask rayMask;
    #endregion


    private float range;
    private bool canSeePlayer;


    private Vector3 playerDir;
    RaycastHit hit;


    // Start is called before the first frame update
    void Start()
    {
        // The player is looked up only once; if none exists at Start, Gun.target is never set and
        // Update does nothing.
        player = FindObjectOfType<PlayerBhysics>();
        // A random phase puts several instances' wiggles out of step.
        randomTime = Random.Range(0.01f, 0.99f);
        playerDir = transform.forward;
        if (player != null)
        {
            Gun.target = player.transform;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Runs before detection, so it uses the previous frame's canSeePlayer.
        enemyNeckControl();
        if (player != null && action != 4)
        {
            range = (Head.position - player.transform.position).sqrMagnitude;
            ///First the check for range inside the logic... the raycast is an beginning detection check
            if (range < maxRange * maxRange && Physics.Raycast(Head.position + Head.up, player.transform.position - Head.position, out hit, maxRange, rayMask))
            {
                canSeePlayer = hit.collider.GetComponentInParent<PlayerBhysics>() == player;
                // Fires only when the player is seen and farther than minRange: with the defaults,
                // between 20 and 100 units.
                if (Gun != null && canSeePlayer && range > minRange * minRange)
                {
                    Gun.GunTrigger();
                }
            }
            else
            {
                canSeePlayer = false;
            }
        }
    }




    /// <summary>
    /// Rotate the Neck and head in the Y axis and wiggle back and forth
    /// if it can see the player, looks at them...XD
    /// </summary>
    private void enemyNeckControl()
    {

        if (canSeePlayer)
        {
            playerDir = player.transform.position - Head.position;
            //Rotation for head
            Quaternion lookPlayer = Quaternion.LookRotation(playerDir, transform.up) * Quaternion.Euler(HeadOffset);
            // The head turns twice as fast as the neck segments.
            Head.rotation = Quaternion.Lerp(Head.rotation, lookPlayer, Time.deltaTime * neckRotationSpeed * 2);

        }
        // Flattened so the neck turns only around Y. When the player is not seen, playerDir keeps
        // the last heading, starting from transform.forward.
        playerDir.y = 0;


        //Rotation for rest of the Z Axis 
        Vector3 Offset = new Vector3(Mathf.Sin(Time.time + randomTime), 0, Mathf.Sin(Time.time - randomTime));
        // The sine offsets tilt the up vector with a period of about 6.3 s, scaled by
        // neckDancingMult.
        Quaternion finalLookDir = Quaternion.LookRotation(playerDir, transform.up + (Offset * neckDancingMult)) * Quaternion.Euler(HeadOffset);

        for (int i = 1; i < neck.Length + 1; i++)
        {
            // Segment i blends i * 0.3 from the base toward the target: 0.3, 0.6, 0.9.
            // Quaternion.Lerp clamps, so from the fourth segment on each takes the full target.
            Quaternion neckpos = Quaternion.Lerp(neckBase.rotation, finalLookDir, i * 0.3f);
            neck[i - 1].rotation = Quaternion.Lerp(neck[i - 1].rotation, neckpos, Time.deltaTime * neckRotationSpeed);
        }


    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, maxRange);
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, minRange);

    }

}
