/*
 * Sets up a harder mission variant at scene start. It copies this mission's scoring limits into
 * the scene's LevelProperties. When NoRings is set, it deactivates ring spawners, the sowers whose
 * prefab carries a RingSpawner, and the objects holding MonitorData. Objects are switched off with
 * SetActive rather than destroyed.
 */
using UnityEngine;
using SplineMesh;

public class HardModeMission : MonoBehaviour
{
    

    [Header("Scoring Level")]
    public float Maxpoints = 420;
    public float Mintime = 60f;
    public float Maxtime = 300;

    public bool NoRings = true;
    // Start is called before the first frame update
    void Start()
    {
        LevelProperties levelProperties = FindObjectOfType<LevelProperties>();
        levelProperties.Maxpoints = Maxpoints;
        levelProperties.Mintime = Mintime;
        levelProperties.Maxtime = Maxtime;
        if (NoRings)
        {
            // FindObjectsOfType returns only active objects, so anything inactive at Start is left
            // as it is.
            RingSpawner[] _rings = FindObjectsOfType<RingSpawner>();
            foreach(RingSpawner ring in _rings)
            {
                ring.gameObject.SetActive(false);
            }
            ExampleSower[] _sweeps = FindObjectsOfType<ExampleSower>();
            foreach (ExampleSower sweer in _sweeps)
            {
                // Only sowers whose prefab spawns rings are disabled; sowers using other prefabs
                // stay active.
                if(sweer.prefab.GetComponent<RingSpawner>() != null)
                {
                    sweer.gameObject.SetActive(false);
                }
            }

            MonitorData[] _monitors = FindObjectsOfType<MonitorData>();
            foreach(MonitorData monit in _monitors)
            {
                monit.gameObject.SetActive(false);
            }
        }
    }
}
