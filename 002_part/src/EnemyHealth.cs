using UnityEngine;

/// <summary>
/// An enemy's or boss's health. DealDamage sets GotHit; the behaviour scripts read it.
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
            Destroy(gameObject);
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
