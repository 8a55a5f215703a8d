/*
 * Drives a segmented worm. Start spawns Lenght copies of Body in a line behind the head. Each
 * frame, Update takes one looping curve sample to set speed, segment bob height and follow rate,
 * then moves the head forward and has every following part slide toward the part ahead of it. The
 * head steers toward patrolWP while it is outside WPCompradious. On arrival it picks a fresh
 * waypoint within Range of this object, and RequestNewWP limits that to one pick per arrival.
 * BodyParts holds the head at index 0 and then the segments in order, and Move depends on that
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class E_SandWorm_Control : MonoBehaviour
{

    [Header("Body")]
    public GameObject Head;
    public GameObject Body;
    [Space]
    public int Lenght = 5;
    /// <summary>
    /// Added cumulatively along world Z. With -1.5 and Lenght 5, the segments start at z offsets
    /// -1.5, -3, -4.5, -6 and -7.5 from this object.
    /// </summary>
    public float SegmentDistance = -1.5f;
    public float MinDist = .5f;
    public float SpeedChange = 1f;

    /// <summary>
    /// SegmentHeight is read once from the head's local y in Start. curSegmentHeight and curMinDist
    /// are curve-scaled copies that ChangeSpeed rewrites every frame.
    /// </summary>
    float SegmentHeight = 0f;
    float curSegmentHeight = 0f;
    float curMinDist = 0f;

    [Space]
    [Header("Speed")]
    public float Speed;
    public float CurSpeed;
    public AnimationCurve SpeedCurve;

    [Space]
    [Header("Patrol")]
    public float Range = 10;
    public Vector3 patrolWP;
    public float WPCompradious = 10f;
    public bool RequestNewWP = false;
    public float TurnRadious = 1;
    public List<Transform> BodyParts = new List<Transform>();
    public bool debug_script = false;

    void Start()
    {
        CurSpeed = Speed;
        patrolWP = transform.position;

        // The head must be added first, because Move treats index 0 as the leader and makes each
        // later index follow index i-1.
        BodyParts.Add(Head.transform);
        
        SegmentHeight = Head.transform.localPosition.y;
        curSegmentHeight = SegmentHeight;
        float AddDist = 0;

        for (int i = 0; i < Lenght; i++)
        {
            AddDist += SegmentDistance;

            // The offset is in world Z, not along the worm's facing, so the initial line ignores
            // this object's rotation.
            GameObject body = Instantiate(Body, transform.position + new Vector3(0,0,AddDist), Quaternion.identity);
            BodyParts.Add(body.transform);
            // Assigning parent keeps the world position that Instantiate gave the segment.
            body.transform.parent = this.transform;
        }
     
        
    }

    void Update()
    {
        // While time is stopped, nothing moves, pulses or steers.
        if (Time.timeScale != 0)
        {
            ChangeSpeed();
            Move();

            // Inside the radius the worm keeps its heading and takes at most one new waypoint.
            // Outside it, RequestNewWP is rearmed and the head turns toward the current waypoint.
            // patrolWP starts at this object's position with RequestNewWP false, so a head that
            // starts inside the radius runs straight out before turning back.
            if (Vector3.Distance(BodyParts[0].position, patrolWP) < WPCompradious)
            {
                if (RequestNewWP)
                {
                    RequestNewWP = false;
                    patrolWP = NewWP();
                }
            }
            else
            {
                RequestNewWP = true;
                ChangeDir();
            }
        }
    }

    void Move()
    {
        BodyParts[0].Translate(BodyParts[0].forward * CurSpeed * Time.smoothDeltaTime, Space.World);
       
        for (int i = 1; i < BodyParts.Count; i++)
        {
            curBodyPart = BodyParts[i];
            prevBodyPart = BodyParts[i - 1];
            
            Dist = Vector3.Distance(prevBodyPart.position, curBodyPart.position);
            Vector3 newpos = prevBodyPart.position;
            // Odd-indexed parts sit SegmentHeight below the head, and even-indexed ones get
            // curSegmentHeight added back. For example, SegmentHeight 1 and a curve value of 0.5
            // put odd parts at head y − 1 and even parts at head y − 0.5.
            newpos.y = BodyParts[0].position.y - SegmentHeight;

            if (i %2 == 0)
            {
                newpos.y = BodyParts[0].position.y - SegmentHeight + curSegmentHeight;
            }

            // The follow rate grows with the gap to the part ahead, so stretched segments catch up
            // faster. curMinDist is SpeedCurve scaled, so a curve value of 0 stops the segments
            // along with the head.
            float temp_speed = curMinDist == 0 ? 0 : Time.deltaTime * Dist / curMinDist * CurSpeed;


            // Slerp clamps its factor to 0..1, so once the factor reaches 1 a part lands right on
            // its target position.
            curBodyPart.position = Vector3.Slerp(curBodyPart.position, newpos , temp_speed );
            curBodyPart.rotation = Quaternion.Slerp(curBodyPart.rotation, prevBodyPart.rotation, temp_speed);
        }
    }

    /// <summary>
    /// Scratch fields reused by the loop in Move; only Move writes them.
    /// </summary>
    Transform curBodyPart;
    Transform prevBodyPart;
    float Dist;

    void ChangeSpeed()
    {
        // t sweeps 0..1 every 1/SpeedChange seconds, so SpeedChange 0.5 repeats the curve every 2
        // seconds. A single curve value scales all three outputs, so speed, bob and follow rate
        // rise and fall together.
        float t = Mathf.Repeat(Time.time * SpeedChange, 1);
        CurSpeed = SpeedCurve.Evaluate(t) * Speed;
        curSegmentHeight = SpeedCurve.Evaluate(t) * SegmentHeight;
        curMinDist = SpeedCurve.Evaluate(t) * MinDist;
    }

    void ChangeDir()
    {
        Vector3 turnTrgt = patrolWP - BodyParts[0].position;
        // Flattening the vector means the head only yaws toward the waypoint and never pitches.
        turnTrgt.y = 0;
        Quaternion rotTrgt = Quaternion.LookRotation(turnTrgt, Vector3.up);

        // Each frame closes a deltaTime·TurnRadious fraction of the remaining angle, so a larger
        // TurnRadious turns faster.
        BodyParts[0].rotation = Quaternion.Lerp(BodyParts[0].rotation, rotTrgt, Time.deltaTime * TurnRadious);
    }
 
    private Vector3 NewWP()
    {
        Vector2 circle = Random.insideUnitCircle;

        // Waypoints stay at this object's height, in a circle of radius Range around this object
        // rather than around the head.
        return new Vector3(circle.x * Range + transform.position.x, transform.position.y, circle.y * Range + transform.position.z);
    }

    void OnDrawGizmos()
    {
        if (debug_script)
        {
            // Shows the waypoint radius when debug_script is on.
            Gizmos.DrawWireSphere(transform.position, Range);
        }
    }
}
