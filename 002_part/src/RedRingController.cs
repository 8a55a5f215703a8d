/*
 * In mission 2 only, finds the nearest active red ring spawner each frame, drives a radar beep and
 * UI colour from its squared distance, and spawns the goal at the player once RedRingCount reaches
 * the number of child spawners. Start resets that static count and, in mission 2, plays the
 * tutorial clip.
 */
using UnityEngine;

public class RedRingController : MonoBehaviour
{
    public LevelProperties Mission;
    public RedRingUiCheck Ui;
    public RedRingUniqueSpawner[] RedRings;
    public GameObject Goal;

    private Transform Player;
    public static int RedRingCount;
    public GameObject LevelCTRL;

    private AudioSource RadarSfx;
    public AudioSource TailsTut;
    bool Radarplaying;

    public int ClosestRing;
    private int delay;
    bool GoalSpawned;

    void Start()
    {
        RedRingCount = 0;
        Mission = FindObjectOfType<LevelProperties>();
        Ui = FindObjectOfType<RedRingUiCheck>();
        RedRings = GetComponentsInChildren<RedRingUniqueSpawner>();
        // Requires an object tagged Player in the scene.
        Player = GameObject.FindWithTag("Player").transform;
        RadarSfx = GetComponent<AudioSource>();

        if (Mission.MNumber == 2)
        {
            TailsTut.Play();
        }
    }

    /// <summary>
    /// Returns the index of the nearest active ring, or 0 when none is active.
    /// </summary>
    int GetClosestRing(RedRingUniqueSpawner[] rings)
    {
        int best = 0;
        float closest = float.PositiveInfinity;
        Vector3 currentPos = Player.transform.position;

        for (int i = 0; i < rings.Length; i++)
        {
            Vector3 distance = rings[i].transform.position - currentPos;
            float curDistance = distance.sqrMagnitude;

            if (curDistance < closest && rings[i].gameObject.activeSelf)
            {
                closest = curDistance;
                best = i;
            }
        }

        return best;
    }

    void Update()
    {
        if (Mission.MNumber == 2)
        {
            ClosestRing = GetClosestRing(RedRings);
            float distance = (Player.position - RedRings[ClosestRing].transform.position).sqrMagnitude;

            // Squared thresholds: 360000, 160000, 40000 and 10000 are 600, 400, 200 and 100 units.
            // Entering 600 units plays a beep and sets a 120-frame countdown.
            if (distance < 360000 && !Radarplaying)
            {
                Radarplaying = true;
                RadarSfx.Play();
                delay = 120;
                Ui.RadarColor = Color.white;
            }
            else
            {
                // Each closer band takes off one more per frame: within 100 units it drops 4 a
                // frame, so beeps repeat every 30 frames.
                delay--;

                if (distance < 360000) Ui.RadarColor = Color.green;

                if (distance < 160000)
                {
                    Ui.RadarColor = Color.yellow;
                    delay--;


                    if (distance < 40000)
                    {
                        Ui.RadarColor = Color.red;
                        delay--;


                        if (distance < 10000)
                        {
                            Ui.RadarColor = Color.magenta;
                            delay--;
                        }
                    }
                }
            }

            // Lets the next frame within 600 units beep again.
            if (delay < 1)
            {
                Radarplaying = false;
            }

            if (distance > 360000) Ui.RadarColor = Color.white;

            if (RedRingCount >= RedRings.Length && !GoalSpawned)
            {
                GoalSpawned = true;
                // Goal now holds the spawned copy; GoalSpawned keeps this to one spawn.
                Goal = Instantiate(Goal);
                Goal.transform.position = Player.transform.position;
            }
        }
    }
}
