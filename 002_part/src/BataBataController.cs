/*
 * Waits for its EnemySpawner to produce an enemy, then copies this spawner's patrol, chase and
 * detection ranges and chase offset into that enemy's BataBataBehaviour once and calls ResetState.
 * valuesSent is cleared on enable and whenever the spawner reports nothing spawned, so each new
 * spawn receives the values again.
 */
using UnityEngine;

public class BataBataController : MonoBehaviour
{
    EnemySpawner spawner;
    bool valuesSent = false;
    [SerializeField] float patrolRange, chaseRange, detectionRange;
    [SerializeField] Vector3 chasePlayerOffset;
    BataBataBehaviour behaviourScript;

    private void Start()
    {
        spawner =GetComponent<EnemySpawner>();
    }
    private void OnEnable()
    {
        valuesSent = false;
    }
    private void Update()
    {
        if(spawner.spawned && valuesSent == false && spawner.Enemyed != null)
        {
            behaviourScript = spawner.Enemyed.GetComponent<BataBataBehaviour>();
            behaviourScript.patrolRange = patrolRange;
            behaviourScript.chaseRange = chaseRange;
            behaviourScript.detectionRange = detectionRange;
            // Goes into the extra offset, which the behaviour adds to its own chasePlayerOffset.
            behaviourScript.chasePlayerOffsetExtra= chasePlayerOffset;
            // ResetState recomputes rangeCheck and the patrol waypoint from the new values.
            behaviourScript.ResetState();
            valuesSent = true;
        }
        if (!spawner.spawned)
        { valuesSent = false; }
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, patrolRange);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, detectionRange);
        Gizmos.DrawWireSphere(transform.position + chasePlayerOffset, 3);
    }
}
