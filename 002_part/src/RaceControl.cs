/*
 * Runs a race against an AI racer on a spline. Start hands the path and stats to the racer and
 * writes scoring limits into LevelProperties. Each frame, Update estimates the player's distance
 * along the path and reads the racer's progress. It sets the racer's rubber-band Dif from the gap
 * between them and reports progress and lead changes to the race UI. The UI is opened once, as
 * soon as PauseController.instance exists.
 */
using UnityEngine;
using UnityEngine.UI;
using SplineMesh;

public class RaceControl : MonoBehaviour
{
    public Spline RacePath;
    public float DetectionDivisors = 30;
    public MoveOnPathRigid Racer;
    PlayerBhysics player;
    public float ClosestSample = 0;
    float PlayerProgression;
    float RacerProgression;
    bool RaceUILoaded;
    public Sprite RacerUi;
    public MoveOnPathRigid.RacerStats RacerStats;
    RaceUiControl RaceUI;

    public float Maxpoints = 420;
    public float Mintime = 60f;
    public float Maxtime = 300;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerBhysics>();
        Racer.FlightPath = RacePath;
        RaceUI = null;
        Racer.currentStats = RacerStats;
        // The sampling step is at least 1/200 of the path length, which caps GetProgression at
        // about 200 samples. For example, a 10000-long path raises 30 to 50.
        DetectionDivisors = Mathf.Max(RacePath.Length / 200, DetectionDivisors);
        LevelProperties levelProperties = FindObjectOfType<LevelProperties>();
        levelProperties.Maxpoints = Maxpoints;
        levelProperties.Mintime = Mintime;
        levelProperties.Maxtime = Maxtime;
    }

    // Update is called once per frame
    void Update()
    {

        // Retried each frame until the pause controller exists; after the first success the flag
        // keeps the UI from being started again.
        if (!RaceUILoaded && PauseController.instance != null)
        {
            PauseController.instance.StartRaceUI();
            RaceUI = PauseController.instance.RaceUI;
            RaceUILoaded = !RaceUILoaded;
            RaceUI.UpdateUI(player.Resources.CharacterStats.RaceUIIcon, RacerUi);
        }
        PlayerProgression = GetProgression(player.playerPos);
        RacerProgression = Racer.flightProgress;

        // The curve input is (B − gap)/B, where gap is racer minus player progress. It is 1 when
        // level, 0 when the racer leads by B and 2 when the player leads by B; with B 100 and the
        // racer 50 ahead, it is 0.5.
        Racer.Dif = RacerStats.ruberbandingcurve.Evaluate( (RacerStats.Ruberbandingboundaries - ( RacerProgression - PlayerProgression)) / RacerStats.Ruberbandingboundaries);


        SentInfoToUIandSFX();

    }

    /// <summary>
    /// Starts true, so the first lead change reported is the racer taking the lead.
    /// </summary>
    bool PlayerLeads = true;

    void SentInfoToUIandSFX()
    {
        // Static progress values are fractions of the path length, from 0 at the start to 1 at the
        // end.
        RaceUiControl.ProgressionPlayer = PlayerProgression / RacePath.Length;
        RaceUiControl.ProgressionRacer = RacerProgression / RacePath.Length;


        // No lead change is reported before the UI loads or after the level is complete, and equal
        // progress changes nothing.
        if (RaceUI != null && !LevelProgressControl.LevelComplete)
        {
            if (PlayerLeads && PlayerProgression < RacerProgression)
            {
                RaceUI.ChangeLead(false);
                PlayerLeads = false;
                Racer.PlayTauntLine(PlayerLeads);
            }

            else if (!PlayerLeads && PlayerProgression > RacerProgression)
            {
                RaceUI.ChangeLead(true);
                PlayerLeads = true;
                Racer.PlayTauntLine(PlayerLeads);
            }
           

            
        }
    }



    /// <summary>
    /// A coarse nearest-point search. It samples the spline every DetectionDivisors units, offsets
    /// each sample by the spline transform's position only, and returns the distance of the closest
    /// sample, so results snap to the step size. It also stores that distance in ClosestSample.
    /// </summary>
    private float GetProgression(Vector3 ColPos)
    {

        // Starts very large so the first sample always becomes the closest.
        float _diff = 9.999999e+6f;
        float check = 0;

        while (check < RacePath.Length)
        {
            float _sqrDist = (RacePath.GetSampleAtDistance(check).location + RacePath.transform.position - ColPos).sqrMagnitude;
            if (_sqrDist < _diff)
            {
                _diff = _sqrDist;
                ClosestSample = check;
                

            }

            check += DetectionDivisors;
        }

        return ClosestSample;
    }

    private void OnDrawGizmosSelected()
    {
        if (RacePath != null)
        {
            float check = 0;
            while (check < RacePath.Length)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(RacePath.GetSampleAtDistance(check).location  + RacePath.transform.position, 5);

                // Uses the same step rule as Start, recomputed from the current field.
                check += Mathf.Max(RacePath.Length / 200, DetectionDivisors);
            }
        }
    }
}
