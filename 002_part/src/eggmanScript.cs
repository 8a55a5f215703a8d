/*
 * Runs a boss that orbits centerPoint on an ellipse and fights while the player is within
 * ArenaRadious of that centre. Each frame ArenaCheck decides whether the fight is on; leaving the
 * arena resets health and Inbatle, so BattleStarts runs again on the next entry. During the fight
 * the boss turns toward the player, cycles a fire shield, spawns bots and switches into faster
 * attacks at exact health values, plays boss music and fires volleys from every shooting point.
 * Update runs the arena check, orbit and centre-facing first, so battle rotation starts from that
 * pose each frame.
 */
using UnityEngine;

public class eggmanScript : MonoBehaviour
{

    [Header("General")]
    public Transform[] shootingPoints;
    EnemyHealth health;
    int currentSPoint;

    [SerializeField]public bool bossStarted;
    [SerializeField]public bool Inbatle;
    PlayerBhysics Player;
    [Header("Events")]
    public float ArenaRadious = 100;
    public float BodyRotationSpeed = 5;
    public float maxHealth;
    public GameObject fireShield;
    public GameObject explosionParticle;
    public bool fixedCamera;
    public GameObject bossCamera;

    [Header("Phase 1")]
    public float maxProjectiles;
    float projectilesAmnt;
    public float coolDownLength;
    float coolDownTimer;
    public float timeBetweenFireballs;
    float timeBetweenTimer;
    public GameObject fireballProjectile;

    public float xSpread;
    public float zSpread;
    public float yOffset;
    public Transform centerPoint;
    float timer = 8;
    public float shieldLength;
    float shieldTimer;
    public float shieldLoadTime;
    float shieldLoadTimer;

    public float rotSpeed;
    public bool rotateClockwise;

    public float botSpawnHealth;
    public Transform botSpawnPoint;
    public GameObject bot;
    bool botSpawned;

    [Header("Phase 2")]
    public float phase2Health;
    public GameObject minibots;
    public float fastRotateSpeed;
    public float fastTimeBetweenFireballs;
    public float botGroupSpawnHealth;
    public float secondBotSpawnHealth;
    bool secondBotSpawned;

    [Header("Music")]
    public AudioSource music;
    public AudioClip bossMusic;
    AudioClip prevAudio;

        // Start is called before the first frame update
        void Start()
    {
        Player = FindObjectOfType<PlayerBhysics>();
        health = GetComponent<EnemyHealth>();
    }

    void BattleStarts()
    {
        coolDownTimer = 0;
        timeBetweenTimer = timeBetweenFireballs;
        prevAudio = music.clip;
        shieldTimer = shieldLength;
        shieldLoadTimer = shieldLoadTime;
        botSpawned = false;
        Inbatle = true;
    }
    // Update is called once per frame
    void Update()
    {

        ArenaCheck();
        // timer is the orbit angle in radians, advancing rotSpeed radians per second.
        timer += Time.deltaTime * rotSpeed;
        Rotate();
        // During battle, bodyRotationTowardsPlayer blends from this centre-facing rotation each
        // frame rather than from the previous frame's rotation.
        transform.LookAt(centerPoint);

        DeathCheck();
        if (bossStarted)
        {
            if (!Inbatle)
            {
                // Runs once per arena entry, since Inbatle stays true until ArenaCheck clears it.
                BattleStarts();
            }
            bodyRotationTowardsPlayer();
            if (fixedCamera)
                bossCamera.SetActive(true);
            // Matches only when HP equals phase2Health exactly; nothing here sets rotSpeed or
            // timeBetweenFireballs back afterwards.
            if (health.HP == phase2Health)
            {
                rotSpeed = fastRotateSpeed;
                timeBetweenFireballs = fastTimeBetweenFireballs;
            }

            shieldLoadTimer -= Time.deltaTime;
            // With shieldLoadTime 5 and shieldLength 3 the shield is off 5 s, on 3 s, then repeats
            // every 8 s.
            if (shieldLoadTimer <= 0)
            {
                shieldTimer -= Time.deltaTime;
                if (shieldTimer > 0)
                {
                    fireShield.SetActive(true);
                }
                else if (shieldTimer <= 0)
                {
                    fireShield.SetActive(false);
                    shieldLoadTimer = shieldLoadTime;
                    shieldTimer = shieldLength;
                }
            }
            
            // BattleStarts clears botSpawned, so this bot can come once per battle;
            // secondBotSpawned is never cleared here, so the second bot comes once per object
            // lifetime.
            if (health.HP == botSpawnHealth && !botSpawned)
            {
                Instantiate(bot, botSpawnPoint.position, botSpawnPoint.rotation);
                botSpawned = true;
            }

            if(health.HP == botGroupSpawnHealth)
            {
                // Runs every frame HP holds this value; activating an already active object
                // changes nothing.
                minibots.SetActive(true);
            }
            if (health.HP == secondBotSpawnHealth && !secondBotSpawned)
            {
                Instantiate(bot, botSpawnPoint.position, botSpawnPoint.rotation);
                secondBotSpawned = true;
            }

            // The clip is assigned every frame, and playback starts only when nothing is playing.
            music.clip = bossMusic;
            if (!music.isPlaying)
            {
                music.Play();
            }

            coolDownTimer -= Time.deltaTime;

            // Example: maxProjectiles 3, timeBetweenFireballs 0.5: volleys at 0.5 s, 1.0 s and 1.5
            // s, each spawning one fireball per shooting point.
            if (coolDownTimer < 0 && projectilesAmnt < maxProjectiles)
            {
                timeBetweenTimer -= Time.deltaTime;
                if (timeBetweenTimer < 0)
                {
                    foreach (var item in shootingPoints)
                    {
                        Instantiate(fireballProjectile, item.position, item.rotation);                        
                    }
                    projectilesAmnt++;
                    timeBetweenTimer = timeBetweenFireballs;
                    // After the last volley it rests coolDownLength, then counts volleys anew.
                    if (projectilesAmnt >= maxProjectiles)
                    {
                        projectilesAmnt = 0;
                        coolDownTimer = coolDownLength;
                    }
                    if (currentSPoint > shootingPoints.Length - 1)
                        currentSPoint = 0;
                }
            }
        }
    }

    void bodyRotationTowardsPlayer()
    {
        Vector3 targtmp = Player.transform.position;
        targtmp.y = transform.position.y;
        Quaternion lookOnLook = Quaternion.LookRotation(targtmp - transform.position, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, lookOnLook, Time.deltaTime * BodyRotationSpeed);

        // Shooting points aim at the player's full position, height included, while the body only
        // turns about the vertical axis.
        Quaternion lookOnLook2 = Quaternion.LookRotation(Player.transform.position - transform.position, Vector3.up);
        foreach (Transform item in shootingPoints)
        {
            // Each point blends from the body's rotation, not from its own previous rotation.
            item.rotation = Quaternion.Lerp(transform.rotation, lookOnLook2, Time.deltaTime * BodyRotationSpeed);
        }
    }

    void ArenaCheck()
    {
        // Distance is measured from centerPoint, not from the boss, and compared squared.
        bossStarted = (centerPoint.position - Player.transform.position).sqrMagnitude < ArenaRadious * ArenaRadious;
        if (!bossStarted)
        {
            // Health is reset on every frame the player stays outside the arena.
            health.ResetHealth();
            Inbatle = false;
        }
    }

    void DeathCheck()
    {
    }
    void Rotate()
    {
        if (rotateClockwise)
        {
            // The boss sits on an ellipse with radii xSpread and zSpread at height yOffset;
            // negating x mirrors the path so it runs the other way, starting at -xSpread when
            // timer is 0.
            float xPos = -Mathf.Cos(timer) * xSpread;
            float zPos = Mathf.Sin(timer) * zSpread;

            Vector3 newPosition = new Vector3(xPos, yOffset, zPos);
            transform.position = newPosition + centerPoint.position;
        }
        else
        {
            float xPos = Mathf.Cos(timer) * xSpread;
            float zPos = Mathf.Sin(timer) * zSpread;

            Vector3 newPosition = new Vector3(xPos, yOffset, zPos);
            transform.position = newPosition + centerPoint.position;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // Shows the arena sphere that ArenaCheck uses.
        Gizmos.DrawWireSphere(centerPoint.position, ArenaRadious);
    }
}
