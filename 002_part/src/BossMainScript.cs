using UnityEngine;

/// <summary>
/// The part every boss shares: its state, health, voice and arena. The boss's own combat script
/// sits beside it.
/// </summary>
public class BossMainScript : MonoBehaviour
{
    public enum BossEggState
    {
        InAction,
        Defeated,
        // Out of the fight, while the player is outside the arena: the combat scripts reset.
        Waiting
    }

    public BossEggState BossState;
    public EnemyHealth BossEHealth;
    public AudioSource BossSFX;
    // The lines have their own source, so a sound effect doesn't cut the boss off.
    public AudioSource BossVoice;
    public Transform ArenaCenter;
    // The fight runs while the player is within this distance of ArenaCenter.
    public float ArenaRadious = 100;

    PlayerBhysics Player;

    void Start()
    {
        Player = FindObjectOfType<PlayerBhysics>();
    }

    void Update()
    {
        // A health that has run out ends the fight for good.
        if (BossState == BossEggState.Defeated || BossEHealth.HP <= 0)
        {
            BossState = BossEggState.Defeated;
        }
        else if ((ArenaCenter.position - Player.transform.position).sqrMagnitude < ArenaRadious * ArenaRadious)
        {
            BossState = BossEggState.InAction;
        }
        else
        {
            BossState = BossEggState.Waiting;
            // Out of the fight it heals, so the next fight starts from the first phase.
            BossEHealth.ResetHealth();
        }
    }

    public void PlayCustomLine(AudioClip[] lines)
    {
        if (lines.Length > 0)
        {
            PlayCustomLine(lines[Random.Range(0, lines.Length)]);
        }
    }

    /// <summary>
    /// A line that is already playing isn't restarted.
    /// </summary>
    public void PlayCustomLine(AudioClip line)
    {
        if (BossVoice.isPlaying && BossVoice.clip == line)
        {
            return;
        }
        BossVoice.clip = line;
        BossVoice.Play();
    }
}
