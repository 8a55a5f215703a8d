/*
 * Holds settings for an enemy produced by an EnemySpawner on the same object and pushes them once
 * into the spawned enemy's EggPawnBehaviour and its EggGun. valuesSent blocks repeats until the
 * spawner reports nothing spawned or this component is enabled again.
 */
using UnityEngine;

public class EggPawnBehaviourControler : MonoBehaviour
{

    [Space]
    [SerializeField]
    int ammunition = 30;
    [SerializeField]
    float fireRate = 0.2f;
    [SerializeField]
    float accuracy = 0.05f;
    EnemySpawner spawner;
    bool valuesSent;
    EggPawnBehaviour behaviourScript;
    [SerializeField]
    float patrolRadious;
    [SerializeField]
    float aimingRange;
    [SerializeField]
    int fireCount;
    [SerializeField]
    bool hasShield;
    void Start()
    {
        spawner = GetComponent<EnemySpawner>();
        if (hasShield)
        {
            Debug.Log("Eggpawn With Shield", this);
        }
    }

    private void OnEnable()
    {
        valuesSent = false;
    }

    void Update()
    {

        // Waits until the spawner reports a spawn and its enemy reference exists.
        if (spawner.spawned && !valuesSent && spawner.Enemyed)
        {
            behaviourScript = spawner.Enemyed.GetComponent<EggPawnBehaviour>();
            behaviourScript.patrolRadious = patrolRadious;
            behaviourScript.aimingRange = aimingRange;
            // The shield and ammunition are set before ResetState, so ResetState finds the shield
            // collider and copies the new Ammunition into CurrentAmmunition.
            behaviourScript.toogleShield(hasShield);
            if (behaviourScript.EggGun != null)
            {
                behaviourScript.EggGun.Ammunition = ammunition;
                behaviourScript.EggGun.firecount = fireCount;
                behaviourScript.EggGun.fireRate = fireRate;
                behaviourScript.EggGun.accuracy = accuracy;
            }
            behaviourScript.ResetState();
            valuesSent = true;
        }

        // Clearing the flag here lets the next spawn receive the values.
        if (!spawner.spawned)
        {
            valuesSent = false;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, patrolRadious);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, aimingRange);
    }
}
