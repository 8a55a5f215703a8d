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

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Ring"))
        {
            RingAmount++;
            // greedy_ring_collider drops a destroyed ring as its target.
            Destroy(col.gameObject);
            return;
        }

        CollecteableScript item = col.GetComponentInParent<CollecteableScript>();
        if (item != null)
        {
            // Collect only hides the item; CollectItem records and saves it.
            item.Collect();
            GameHandler.CollectItem(item.CollecteableKind, item.ID);
        }

        Hint hint = col.GetComponentInParent<Hint>();
        if (hint != null)
        {
            hint.ShowHint();
        }
    }

    /// <summary>
    /// With rings the player loses them all; with none a life, and the last life ends the game.
    /// </summary>
    public void DamagePlayer(DamageType type)
    {
        if (RingAmount > 0)
        {
            RingAmount = 0;
            return;
        }
        LevelProgressControl.Lives--;
        if (LevelProgressControl.Lives <= 0)
        {
            GameHandler.GHInstance.GameOver();
        }
    }
}
