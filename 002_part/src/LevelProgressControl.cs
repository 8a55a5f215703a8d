using System.Collections;
using UnityEngine;

/// <summary>
/// The level's timer, lives and goal.
/// </summary>
public class LevelProgressControl : MonoBehaviour
{
    public static float GameTimer;
    public static float TimeOffset;
    // A new game starts with three; the player's death code takes them.
    public static int Lives = 3;
    public static bool LevelComplete;

    PlayerBhysics player;

    void Start()
    {
        // Each stage starts its clock from zero, with no rings, not yet complete.
        GameTimer = 0;
        TimeOffset = Time.time;
        Objects_Interaction.RingAmount = 0;
        LevelComplete = false;
        player = FindObjectOfType<PlayerBhysics>();
    }

    void Update()
    {
        // A mission that waits for its start starts the clock when the player first moves.
        if (LevelProperties.TimerNotStarted && player != null && player.SpeedMagnitude > 0)
        {
            LevelProperties.TimerNotStarted = false;
        }
        // While a mission waits for its start, or once the stage is over, the offset moves with
        // the time, so GameTimer and LevelProperties' time score (Time.time - TimeOffset) hold.
        if (LevelProperties.TimerNotStarted || LevelComplete)
        {
            TimeOffset = Time.time - GameTimer;
        }
        else
        {
            GameTimer = Time.time - TimeOffset;
        }
    }

    public IEnumerator GoalHit(GameObject goal)
    {
        return EndStage(StageConpleteControl.levelEndCard.StageComplete);
    }

    /// <summary>
    /// The rival reached the goal first: the race is lost like a failed mission.
    /// </summary>
    public void RacerHitTheGoal(GameObject racer)
    {
        StartCoroutine(EndStage(StageConpleteControl.levelEndCard.MissionFailed));
    }

    IEnumerator EndStage(StageConpleteControl.levelEndCard card)
    {
        // Only the first end counts: a racer or goal reached after it changes nothing.
        if (LevelComplete)
        {
            yield break;
        }
        LevelComplete = true;
        StageConpleteControl.EndCard = card;

        // The goal stays on screen a moment before the results scene replaces the stage.
        yield return new WaitForSeconds(2f);
        GameHandler.GHInstance.LoadResultScreeen();
    }
}
