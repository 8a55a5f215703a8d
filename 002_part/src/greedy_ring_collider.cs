/*
 * Tracks one object tagged Ring in static fields shared by every instance. Trigger entry sets it,
 * a later ring replaces it, and any ring leaving clears it. FixedUpdate clears the flag once the
 * object is destroyed.
 */
using UnityEngine;


public class greedy_ring_collider : MonoBehaviour
{
    public static bool HasTarget = false;

    public static GameObject TargetObject;

    private void FixedUpdate()
    {
        if (TargetObject == null)
        {
            HasTarget = false;
            TargetObject = null;
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Ring")
        {
            HasTarget = true;
            TargetObject = col.gameObject;
        }

    }

    public void OnTriggerExit(Collider col)
    {
        if (col.tag == "Ring")
        {
            HasTarget = false;
            TargetObject = null;
        }
    }

}
