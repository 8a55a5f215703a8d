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
        // Out of the fight (the level holds it, or the player left): the combat scripts reset.
        Waiting
    }

    public BossEggState BossState;
    public EnemyHealth BossEHealth;
    public AudioSource BossSFX;
    // The lines have their own source, so a sound effect doesn't cut the boss off.
    public AudioSource BossVoice;
    public Transform ArenaCenter;

    void Update()
    {
        // EnemyHealth destroys itself at no HP, so a health that is gone has run out too.
        if (BossEHealth == null || BossEHealth.HP <= 0)
        {
            BossState = BossEggState.Defeated;
        }
        else if (BossState == BossEggState.Waiting)
        {
            // Out of the fight it heals, so the next fight starts from the first phase.
            BossEHealth.ResetHealth();
        }
    }

    void LateUpdate()
    {
        // A hit counts for the frame it lands in: the combat scripts read GotHit in Update.
        if (BossEHealth != null)
        {
            BossEHealth.GotHit = false;
        }
    }

    public void PlayCustomLine(AudioClip[] lines)
    {
        if (lines.Length > 0)
        {
            PlayCustomLine(lines[Random.Range(0, lines.Length)]);
        }
    }

    public void PlayCustomLine(AudioClip line)
    {
        BossVoice.clip = line;
        BossVoice.Play();
    }
}
