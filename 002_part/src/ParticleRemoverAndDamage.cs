/*
 * Keeps a damage sphere active for a set time and later destroys the whole object, with both times
 * counted from Start.
 */
using UnityEngine;

public class ParticleRemoverAndDamage : MonoBehaviour
{
    [SerializeField]
    private SphereCollider hazCol;
    [SerializeField]
    private float DisableSphereTriggerAt;
    [SerializeField]
    private float DestroyParticleAt;
    // Start is called before the first frame update
    void Start()
    {
        if (hazCol == null)
        {
            hazCol = GetComponent<SphereCollider>();
        }
        // The inspector values are durations, and Start turns them into absolute times. For
        // example, 0.5 and 3 at Time.time 10 become 10.5 and 13.
        DisableSphereTriggerAt = Time.time + DisableSphereTriggerAt;
        DestroyParticleAt = Time.time + DestroyParticleAt;
    }

    // Update is called once per frame
    void Update()
    {
        // Set every frame, so the collider's state always follows the deadline.
        hazCol.enabled = DisableSphereTriggerAt > Time.time;
        if(DestroyParticleAt < Time.time)
        {
            Destroy(gameObject);
        }
    }
}
