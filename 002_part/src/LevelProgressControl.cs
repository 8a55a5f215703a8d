using System.Collections;
using UnityEngine;

/// <summary>
/// The level's timer, lives and goal.
/// </summary>
public class LevelProgressControl : MonoBehaviour
{
    public static float GameTimer;
    public static float TimeOffset;
    public static int Lives;
    public static bool LevelComplete;

    public IEnumerator GoalHit(GameObject goal)
    {
        throw new System.NotImplementedException();
    }

    public void RacerHitTheGoal(GameObject racer)
    {
        throw new System.NotImplementedException();
    }
}
