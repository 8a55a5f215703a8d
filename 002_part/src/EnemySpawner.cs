using UnityEngine;

/// <summary>
/// Spawns an enemy; the *Controller scripts beside it read what it spawned.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    public GameObject Enemy;

    public GameObject Enemyed;

    // A knocked-out enemy switches itself off, and then none is out.
    public bool spawned
    {
        get { return Enemyed != null && Enemyed.activeSelf; }
    }

    private void Start()
    {
        Enemyed = Instantiate(Enemy, transform.position, transform.rotation);
        // The enemy kept in the scene is an inactive template; its copy is the live one.
        Enemyed.SetActive(true);
    }
}
