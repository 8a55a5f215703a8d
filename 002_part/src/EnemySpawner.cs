using UnityEngine;

/// <summary>
/// Spawns an enemy; the *Controller scripts beside it read what it spawned.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    public bool spawned;
    public GameObject Enemyed;
}
