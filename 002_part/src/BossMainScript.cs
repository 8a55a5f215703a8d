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
        Defeated
    }

    public BossEggState BossState;
    public EnemyHealth BossEHealth;
    public AudioSource BossSFX;
    public Transform ArenaCenter;

    public void PlayCustomLine(AudioClip[] lines)
    {
        throw new System.NotImplementedException();
    }

    public void PlayCustomLine(AudioClip line)
    {
        throw new System.NotImplementedException();
    }
}
