using UnityEngine;

/// <summary>
/// The player's interaction and damage handler; it also holds the ring count.
/// </summary>
public class Objects_Interaction : MonoBehaviour
{
    public static int RingAmount;

    // After a hit the player can't be hurt again for this many seconds.
    public float SafeTime = 2f;
    float safeUntil;

    // No value is named by the scripts yet.
    public enum DamageType
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Ring"))
        {
            RingAmount++;
            ComboSystem.Add(ComboUI.ComboType.Ring);
            // greedy_ring_collider drops a destroyed ring as its target.
            Destroy(col.gameObject);
            return;
        }

        if (col.CompareTag("GoalRing"))
        {
            StartCoroutine(FindObjectOfType<LevelProgressControl>().GoalHit(col.gameObject));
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
    /// A hit in the moment of safety after another, or once the lives are gone, does nothing.
    /// </summary>
    public void DamagePlayer(DamageType type)
    {
        if (Time.time < safeUntil || LevelProgressControl.Lives <= 0)
        {
            return;
        }
        safeUntil = Time.time + SafeTime;
        if (RingAmount > 0)
        {
            RingAmount = 0;
            return;
        }
        LevelProgressControl.Lives--;
        if (LevelProgressControl.Lives == 0)
        {
            GameHandler.GHInstance.GameOver();
        }
    }
}
