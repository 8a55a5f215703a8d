/*
 * On enable, copies its scoring values into LevelProperties and makes ComboSystem count only
 * combos. It ends the level through LevelProgressControl.GoalHit once the best combo reaches the
 * target.
 */
using UnityEngine;

public class TrickComboMission : MonoBehaviour
{
    public int challengeTarget = 120;

    private void OnEnable()
    {
        LevelProperties Lp = FindObjectOfType<LevelProperties>();
        Lp.Maxpoints = Maxpoints;
        Lp.Mintime = Mintime;
        Lp.Maxtime = Maxtime;
        // A static flag: it stays set until the next stage's ComboSystem wakes.
        ComboSystem.CountOnlyCombos = true;
    }

    private void Update()
    {
        // With the default of 120, this fires once BestCombo exceeds 119.
        if (ComboSystem.BestCombo > challengeTarget - 1)
        {
            EndChallenge();
        }
    }

    void EndChallenge()
    {
        StartCoroutine(FindObjectOfType<LevelProgressControl>().GoalHit(this.gameObject));
        // Raising the target stops Update from starting GoalHit again on later frames.
        challengeTarget = 9999;
    }

    [Header("Scoring Level")]
    public float Maxpoints = 420;
    public float Mintime = 60;
    public float Maxtime = 300;
}
