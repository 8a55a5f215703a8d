/*
 * At scene start, copies this mission's scoring limits into LevelProperties. It then places the
 * player at playerStartPos, including rotation, and moves the goal ring to goalChangePosition.
 * Each move is skipped when its transform is unassigned.
 */
using UnityEngine;

public class MissionReverse : MonoBehaviour
{
    PlayerBhysics player;
    LevelProperties level;

    [SerializeField]
    private Transform playerStartPos;
    [SerializeField]
    private Transform goalChangePosition;

    [Header("Scoring Level")]
    public float Maxpoints = 420;
    public float Mintime = 60f;
    public float Maxtime = 300;

    // Start is called before the first frame update
    void Start()
    {
        level = FindObjectOfType<LevelProperties>();
        player = FindObjectOfType<PlayerBhysics>();
        level.Maxpoints = Maxpoints;
        level.Mintime = Mintime;
        level.Maxtime = Maxtime;

        if (playerStartPos != null)
        {
            player.transform.position = playerStartPos.position;
            player.transform.rotation = playerStartPos.rotation;
        }
        if(goalChangePosition != null)
        {
            // Only the position is copied, so the goal ring keeps its rotation.
            level.GoalRing.transform.position = goalChangePosition.position;
        }
    }
}
