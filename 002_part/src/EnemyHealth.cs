using UnityEngine;

/// <summary>
/// An enemy's or boss's health. The behaviour scripts read GotHit and clear it themselves.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public int HP;
    public bool GotHit;

    public void DealDamage(int damage)
    {
        throw new System.NotImplementedException();
    }

    public void ResetHealth()
    {
        throw new System.NotImplementedException();
    }
}
