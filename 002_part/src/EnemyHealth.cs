using UnityEngine;

/// <summary>
/// An enemy's or boss's health. DealDamage sets GotHit, which stays set until every script has
/// had a frame to read it.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public int HP;
    public bool GotHit;
    int startHP;
    int hitFrame;

    private void Awake()
    {
        startHP = HP;
    }

    public void DealDamage(int damage)
    {
        HP -= damage;
        GotHit = true;
        hitFrame = Time.frameCount;
        if (HP <= 0)
        {
            ComboSystem.Add(ComboUI.ComboType.Enemy);
            // Switched off, not destroyed: triggers and spawners read whether it is still active.
            gameObject.SetActive(false);
        }
    }

    private void LateUpdate()
    {
        if (Time.frameCount > hitFrame)
        {
            GotHit = false;
        }
    }

    /// <summary>
    /// Back to the HP set in the inspector.
    /// </summary>
    public void ResetHealth()
    {
        HP = startHP;
    }
}
