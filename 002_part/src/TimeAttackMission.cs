/*
 * On enable, copies this mission's scoring values into the scene's LevelProperties, which must
 * exist.
 */
using UnityEngine;

public class TimeAttackMission : MonoBehaviour
{
    private void OnEnable()
    {
        LevelProperties Lp = FindObjectOfType<LevelProperties>();
        Lp.Maxpoints = Maxpoints;
        Lp.Mintime = Mintime;
        Lp.Maxtime = Maxtime;
    }

    [Header("Scoring Level")]
    public float Maxpoints = 420;
    public float Mintime = 60;
    public float Maxtime = 300;
}
