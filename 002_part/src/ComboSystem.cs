using UnityEngine;

/// <summary>
/// The player's combo counters, read by the combo HUD, the results and the trick mission. Each
/// counter falls by one a second and rises with what the player does; the combo runs while a
/// counter is above 0.3 and is banked when the last one falls back to it.
/// </summary>
public class ComboSystem : MonoBehaviour
{
    public static float ComboSpeed, ComboRail, EnemyCombo, RingCombo, TrickCombo;

    public static int ComboPoints;
    public static int Multiplier;
    public static int BestCombo;

    public static bool CountOnlyCombos;

    /// <summary>
    /// The running combo's points, banked into ComboPoints when it ends.
    /// </summary>
    static int combo;

    [Tooltip("Above this speed the speed combo rises instead of falling.")]
    public float ComboSpeedThreshold = 60f;

    PlayerBhysics player;
    int lastAction;

    private void Awake()
    {
        // Each stage starts with no combo; a trick mission switched on later sets CountOnlyCombos
        // again.
        ComboSpeed = ComboRail = EnemyCombo = RingCombo = TrickCombo = 0;
        ComboPoints = Multiplier = BestCombo = combo = 0;
        CountOnlyCombos = false;
        player = GetComponent<PlayerBhysics>();
    }

    private void Update()
    {
        if (player.SpeedMagnitude > ComboSpeedThreshold)
        {
            // Each whole second of speed is a step.
            int seconds = (int)ComboSpeed;
            ComboSpeed += Time.deltaTime;
            if ((int)ComboSpeed > seconds)
            {
                Step();
            }
        }
        else
        {
            ComboSpeed = Fall(ComboSpeed);
        }
        EnemyCombo = Fall(EnemyCombo);
        RingCombo = Fall(RingCombo);
        TrickCombo = Fall(TrickCombo);

        // Action 11 is the trick; a trick counts once, when it starts.
        int action = player.Resources.Actions.Action;
        if (action == 11 && lastAction != 11)
        {
            Add(ComboUI.ComboType.Trick);
        }
        lastAction = action;

        Multiplier = ActiveCounters();
        if (Multiplier == 0 && combo > 0)
        {
            ComboPoints += combo;
            BestCombo = Mathf.Max(BestCombo, combo);
            combo = 0;
            if (ComboUI.Instance != null)
            {
                ComboUI.Instance.ClearCombo();
            }
        }
    }

    /// <summary>
    /// An enemy knocked out, a ring picked up or a trick: that counter rises by one.
    /// </summary>
    public static void Add(ComboUI.ComboType type)
    {
        switch (type)
        {
            case ComboUI.ComboType.Enemy:
                EnemyCombo++;
                break;
            case ComboUI.ComboType.Ring:
                RingCombo++;
                break;
            case ComboUI.ComboType.Trick:
                TrickCombo++;
                break;
        }
        Step();
    }

    /// <summary>
    /// Each step a counter rises adds the multiplier's points, at least one, to the running combo.
    /// </summary>
    static void Step()
    {
        Multiplier = ActiveCounters();
        combo += Mathf.Max(1, Multiplier);
    }

    /// <summary>
    /// The HUD shows a combo type while its counter is above 0.3.
    /// </summary>
    static int ActiveCounters()
    {
        int active = 0;
        foreach (float counter in new[] { ComboSpeed, ComboRail, EnemyCombo, RingCombo, TrickCombo })
        {
            if (counter > .3f)
            {
                active++;
            }
        }
        return active;
    }

    static float Fall(float counter)
    {
        return Mathf.Max(0, counter - Time.deltaTime);
    }
}
