using UnityEngine;

/// <summary>
/// The player's interaction and damage handler; it also holds the ring count.
/// </summary>
public class Objects_Interaction : MonoBehaviour
{
    public static int RingAmount;

    // No value is named by the scripts yet.
    public enum DamageType
    {
    }

    public void DamagePlayer(DamageType type)
    {
        throw new System.NotImplementedException();
    }
}
