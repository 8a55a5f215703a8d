/*
 * Fires one PelletController when the player comes within SpawnDistace. The spawn point is
 * jittered horizontally within randomradious, and the pellet gets Direction as its velocity, the
 * magnitude of Direction as its speed, and the player as its target. If an ObjectPooler exists,
 * this spawner is then returned to its "DeadPool" and deactivated. OnEnable clears once so a
 * reused spawner can fire again.
 */
using UnityEngine;

public class ProjectileSpawner : MonoBehaviour
{
    PlayerBhysics player;
    public PelletController Projectile;
    public float SpawnDistace = 120;
    public float randomradious = 30;
    public Vector3 Direction = Vector3.down * 20;
    bool once = false;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerBhysics>();
       
    }

    private void OnEnable()
    {
        once = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Compares squared distances to skip a square root; SpawnDistace 120 compares against
        // 14400.
        if((player.transform.position - transform.position).sqrMagnitude < SpawnDistace * SpawnDistace && !once)
        {
            Vector3 _random = Random.insideUnitSphere * randomradious;
            // Zeroing y keeps the jitter horizontal, within randomradious of this object.
            _random.y = 0;
            var pellet = Instantiate(Projectile, transform.position + _random, Quaternion.identity);
            // Without a pooler the spawner stays active, and once stops it from firing again.
            once = true;
            pellet.GetComponent<Rigidbody>().velocity = Direction;
            pellet.speed = Direction.magnitude;
            pellet.target = player.transform;
            if(ObjectPooler.Instance != null)
            {
                ObjectPooler.Instance.returnToPool("DeadPool", this.gameObject);
                this.gameObject.SetActive(false);
            }

            
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, SpawnDistace);
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, randomradious);
    }
}
