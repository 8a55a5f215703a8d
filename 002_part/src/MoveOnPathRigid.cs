/*
 * Drives a racer along a SplineMesh spline by distance travelled, starting at StartAt, with a
 * speed scaled by Dif and clamped to the stats' range. It also plays a randomly picked voice clip
 * chosen by the player's character and by whether the racer is winning, limited by a timer. It
 * reports to LevelProgressControl when it touches a GoalRing-tagged collider.
 */
using System;
using UnityEngine.Profiling;
using Luminosity.IO;
using UnityEngine;
using SplineMesh;

public class MoveOnPathRigid : MonoBehaviour
{
    public RacerMissionVoices RacerVoices;
    AudioSource Radio;
    public float StartAt;

    [System.Serializable]
    public class RacerStats
    {
        /// <summary>
        /// Speeds are in spline distance units per second.
        /// </summary>
        public float BaseSpeed = 142;
        public float MaxSpeed = 160;
        public float MinSpeed = 90;
        public float Ruberbandingboundaries = 700;
        public AnimationCurve ruberbandingcurve;
    }
    public float Dif { get; set; } = 1;

    public float flightProgress { get; set; }
    public float speed { get; set; }


    //Spline curve
    public Spline FlightPath;
    public RacerStats currentStats;
    float timer;
    public float DelayBetweenBanters = 5;



    // Start is called before the first frame update
    void Start()
    {
        Radio = GetComponent<AudioSource>();
        // Starting at -10 delays the first taunt: with DelayBetweenBanters 5, the timer must run
        // for 15 seconds.
        timer = -10;
        flightProgress = StartAt;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Clamps BaseSpeed * Dif into [MinSpeed, MaxSpeed]. With the defaults, Dif 1.2 gives
        // 170.4, capped to 160; Dif 0.5 gives 71, raised to 90.
        speed = Mathf.Min(currentStats.MaxSpeed, Mathf.Max(currentStats.MinSpeed, currentStats.BaseSpeed * Dif));
        if (FlightPath != null)            
        {
            Flight();
        }
    }

    void Flight()
    {
        flightProgress += Time.deltaTime * speed;
        // Past the end of a non-looping path, the method returns before sampling, so the racer
        // stays at its last position while flightProgress keeps growing.
        if (flightProgress > FlightPath.Length)
        {
            if (FlightPath.IsLoop)
            {
                // On a loop, progress restarts at 0 rather than carrying over the overshoot.
                RestartRacer();
            }
            else
            {
                return;
            }
        }
        CurveSample sample = FlightPath.GetSampleAtDistance(flightProgress);
        // Sample locations are offset only by the spline object's position; its rotation and scale
        // are not applied.
        transform.position = FlightPath.transform.position + sample.location;
        transform.rotation = sample.Rotation;
    }

    public void RestartRacer()
    {
        flightProgress = 0;
    }

    public void PlayTauntLine(bool wining = true)
    {
        // The timer resets whenever a line is due, even for a character with no case below, in
        // which case nothing plays.
        if (timer > DelayBetweenBanters)
        {
            timer = 0;
            switch (GameHandler.PlayerCharacter)
            {
                case GameHandler.Character.Sonic:
                    if (wining)
                    {
                        Radiochat(RacerVoices.RacingSonicW);
                    }
                    else
                    {
                        Radiochat(RacerVoices.RacingSonicL);
                    }

                    break;
                case GameHandler.Character.Mighty:
                    if (wining)
                    {
                        Radiochat(RacerVoices.RacingMightyW);
                    }
                    else
                    {
                        Radiochat(RacerVoices.RacingMightyL);
                    }
                    break;
                case GameHandler.Character.Shadow:
                    if (wining)
                    {
                        Radiochat(RacerVoices.RacingShadowW);
                    }
                    else
                    {
                        Radiochat(RacerVoices.RacingShadowL);
                    }
                    break;
                case GameHandler.Character.Metal:
                    if (wining)
                    {
                        Radiochat(RacerVoices.RacingMetalW);
                    }
                    else
                    {
                        Radiochat(RacerVoices.RacingMetalL);
                    }
                    break;
                case GameHandler.Character.Ray:
                    if (wining)
                    {
                        Radiochat(RacerVoices.RacingRayW);
                    }
                    else
                    {
                        Radiochat(RacerVoices.RacingRayL);
                    }
                    break;
            }
        }
    }
    void Radiochat(AudioClip[] banter)
    {
        // Random.Range with ints excludes the upper bound, so any index of the array can be
        // picked; an empty array has no valid index.
        int tauntpos = UnityEngine.Random.Range(0, banter.Length);
        Radio.clip = banter[tauntpos];
        Radio.Play();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("GoalRing"))
        {
            // The goal handler is looked up in the scene at the moment of contact.
            FindObjectOfType<LevelProgressControl>().RacerHitTheGoal(col.gameObject);
        }
    }
}
