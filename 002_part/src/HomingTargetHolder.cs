/*
 * Marks a homing-attack target. It adds itself to HomingAttackControl.HomingList once that list
 * exists, and keeps an offset to the aim point, which follows center whenever center is set.
 */
using UnityEngine;

public class HomingTargetHolder : MonoBehaviour
{
    public Transform center;
    public Vector3 offset = Vector3.up;
    bool added;

    void Start()
    {
        // Rotates the inspector offset into world orientation once. Without a center, later
        // rotation of this object does not change it.
        offset = transform.rotation * offset;
    }

    void Update()
    {
        // Checked every frame because the list may still be null; added ensures a single
        // registration.
        if (HomingAttackControl.HomingList != null && !added)
        {
            HomingAttackControl.HomingList.Add(this);
            added = true; 
        }
        if (center != null)
        {
            offset = center.position - transform.position;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        if(center == null)
        {
            Gizmos.DrawWireSphere(transform.position + (transform.rotation * offset), 2);
        }
        else
        {
            Gizmos.DrawWireSphere(transform.position + (center.position - transform.position), 2);
        }
    }
}
