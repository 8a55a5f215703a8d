/*
 * Copies per-spawn ranges and a chase offset into the NewMotobugBehaviour of the enemy spawned by
 * the EnemySpawner on this object, then calls ResetState so they take effect. valuesSent limits
 * this to once per spawn; it is cleared on enable and whenever the spawner reports nothing
 * spawned, so a respawn receives the values again.
 */
using UnityEngine;

public class NewMotobugBehaviourController : MonoBehaviour
{
    EnemySpawner spawner;
    bool valuesSent;


    NewMotobugBehaviour behaviourScript;

    [SerializeField]
    private float patrolRange;

    [SerializeField]
    private float chaseRange;

    [SerializeField]
    private float detectionRange;

    [SerializeField]
    private Vector3 chasePlayerOffset;

    // Start is called before the first frame update
    void Start()
    {
        spawner = GetComponent<EnemySpawner>();
    }

    private void OnEnable()
    {
        valuesSent = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(spawner.spawned && !valuesSent && spawner.Enemyed)
        {
            behaviourScript = spawner.Enemyed.GetComponent<NewMotobugBehaviour>();
            behaviourScript.patrolRange = patrolRange;
            behaviourScript.chaseRange = chaseRange;
            behaviourScript.detectionRange = detectionRange;
            behaviourScript.chasePlayerOffsetExtra = chasePlayerOffset;
            behaviourScript.ResetState();
            valuesSent = true;
        }

        if(!spawner.spawned)
        {
            valuesSent = false;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, patrolRange);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, detectionRange);
        // Marks the extra chase offset relative to this object, drawn with a fixed radius of 3.
        Gizmos.DrawWireSphere(transform.position + chasePlayerOffset, 3);
    }
}
