using UnityEngine;

/// <summary>
/// An enemy's or boss's health. DealDamage sets GotHit for the frame it is dealt in: every hit
/// comes in a FixedUpdate, before the Updates that read it, and LateUpdate clears it.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public int HP;
    public bool GotHit;
    int startHP;

    private void Awake()
    {
        startHP = HP;
    }

    public void DealDamage(int damage)
    {
        HP -= damage;
        GotHit = true;
        if (HP <= 0)
        {
            ComboSystem.Add(ComboUI.ComboType.Enemy);
            // Switched off, not destroyed: triggers and spawners read whether it is still active.
            gameObject.SetActive(false);
        }
    }

    private void LateUpdate()
    {
        GotHit = false;
    }

    /// <summary>
    /// Back to the HP set in the inspector.
    /// </summary>
    public void ResetHealth()
    {
        HP = startHP;
    }
}
