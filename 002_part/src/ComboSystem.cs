using UnityEngine;

/// <summary>
/// The player's combo counters, read by the combo HUD, the results and the trick mission.
/// </summary>
public class ComboSystem : MonoBehaviour
{
    public static float ComboSpeed, ComboRail, EnemyCombo, RingCombo, TrickCombo;

    public static int ComboPoints;
    public static int Multiplier;
    public static int BestCombo;

    public static bool CountOnlyCombos;
}
