using System.Collections;
using UnityEngine;
/// <summary>
/// Turret that waits ReactionTime after spotting the player, fires bursts from every Firepos in
/// turn, then waits out Reload before it can start another burst.
/// </summary>
public class EggShooterCont : MonoBehaviour
{

    public Animator Skin;
    GameObject target;
    AudioSource Voice;

    [Header("Enemy Stats")]
    public float damping;   //adjust this value to decide how fast the turret look at the target
    public float speed;     //adjust the speed of the target you want the rocket to travel
    public float ReactionTime = 0.5f;   //adjust the value for time stay idle before fix target
    public float turretRange;   //enemy sight range
    public float EyesHeight = 3f;   //Height of the check sight ray
    public float reloadTime;    //adjust the time you need the turret to reload
    public float brustFireCount;    //the number of times to fire the object per shooting point
    public float brustFireInterval; //delay between bursts

    public float GunsFireInterval;  //delay for firing the guns

    [Header("Objects")]
    public GameObject[] turret; //How many guns on the turret / if there is more than one then it will not work with smooth lock on
    public GameObject[] Muzzles;    //Muzzle flash that will appear when shooting
    public GameObject[] Firepos;    //position for turret to fire the object
    bool CanShoot = true;

    [Header("Other Stuff")]
    public GameObject smoke;
    public Rigidbody trb;
    Vector3 futurepos;
    AudioSource Firesound;
    public GameObject body;
    public GameObject bullet;

    public bool SeePlayer;
    public bool Disabled;
    public bool lockvertical;
    public bool TopTurret;
    public bool debug;

    // Use this for initialization
    void Start()
    {
        Voice = GetComponent<AudioSource>();
        Firesound = Firepos[0].GetComponent<AudioSource>();
        Disabled = false;
        target = GameObject.FindGameObjectWithTag("Player");
    }

    private void OnEnable()
    {
        Disabled = false;
        CanShoot = true;
    }
    public bool canSeePlayer()
    {
        RaycastHit hit;
        // The ray starts EyesHeight above the pivot and aims at the target. Only a first hit on a
        // Player-tagged collider counts as sight, so any closer collider blocks it.
        if (Physics.Raycast(transform.position + (transform.up * EyesHeight), target.transform.position - (transform.position + (transform.up*EyesHeight)), out hit, turretRange))
        {
            if (hit.collider.tag == "Player" ) 
            {
                return true;
            } 
        }
        return false;
    }

    public IEnumerator Reload()
    {
        
        // Burstfire starts this timer when its last burst is done, so the whole burst, reaction
        // time and gun intervals included, comes before the reload.
        yield return new WaitForSeconds(reloadTime);
        CanShoot = true;
    }

    public IEnumerator Burstfire()
    {
        yield return new WaitForSeconds(ReactionTime);
        Skin.SetTrigger("StartShooting");
        Voice.Play();
        yield return new WaitForSeconds(0.3f);
        // brustFireCount is a float, so a fraction rounds up. A value of 2.5 runs i = 0, 1, 2,
        // which is three bursts.
        for (int i = 0; i < brustFireCount; i++)
        {
            for (int t = 0; t < Firepos.Length; t++)
            {
                firepellet(Firepos[t]);
                // Muzzles is indexed by the Firepos index, so it needs at least as many entries as
                // Firepos.
                Muzzles[t].SetActive(true);
                yield return new WaitForSeconds(GunsFireInterval);
            }
            yield return new WaitForSeconds(brustFireInterval);
        }
        Skin.SetTrigger("StopShooting");
        StartCoroutine("Reload");
    }

    void firepellet(GameObject firepos)
    {
        float sqrDist = (firepos.transform.position - target.transform.position).sqrMagnitude;
        GameObject cloneBullet = Instantiate(bullet, firepos.transform.position, firepos.transform.rotation);
        // Aims 2 units above the target along its up axis. The spread radius is max(sqrDist/1000,
        // 2): at 30 units the squared distance is 900, giving 2; at 100 units it is 10000, giving
        // 10.
        cloneBullet.GetComponent<Rigidbody>().velocity = ((target.transform.position + (target.transform.up * 2) + (Random.insideUnitSphere * Mathf.Max(sqrDist/1000,2) )) - firepos.transform.position).normalized * speed;
        cloneBullet.GetComponent<PelletController>().speed = speed;
        Firesound.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
            if (Vector3.Distance(target.transform.position, transform.position) < turretRange)
            {
                //////check if player can be seen
                Debug.DrawRay(transform.position + (transform.up * EyesHeight), target.transform.position - (transform.position + (transform.up * EyesHeight)));

                // Takes the Rigidbody from a parent when the Player-tagged object has none of its
                // own.
                if (target.GetComponent<Rigidbody>() == null)
                {
                    trb = target.GetComponentInParent<Rigidbody>();
                }
                else
                {
                    trb = target.transform.GetComponent<Rigidbody>();
                }
                /////Shoot at player if player can be seen
                if (CanShoot && canSeePlayer())
                {
                    SeePlayer = true;
                    // CanShoot drops in this same frame and comes back after the burst's reload,
                    // so each reload cycle starts only one burst.
                    StartCoroutine("Burstfire");
                    CanShoot = false;
                }
                else
                {  
                    SeePlayer = false;
                }
            }

        ///////Disabled state
        if (Disabled)
        {
            smoke.SetActive(true);
            this.enabled = false;
            return;
        }

        /////////////face player//////////////
        if (target != null)
        {
            float heightDiff = target.transform.position.y - transform.position.y - 5f;
            Skin.SetFloat("Direction", heightDiff);
        }
       
    }

    void FixedUpdate()
    {
        if (target != null)
        {
            Quaternion lookOnLook = Quaternion.LookRotation(target.transform.position - turret[0].transform.position);
            Quaternion rotation = Quaternion.Slerp(body.transform.rotation, lookOnLook, Time.deltaTime * damping);
            // Keeps only the y and w components, so the body turns about the vertical axis and
            // does not tilt.
            body.transform.rotation = new Quaternion(0, rotation.y, 0, rotation.w);
            if (!lockvertical)
            {
                // && binds before ||. The turrets tilt toward the target only when it is above a
                // bottom turret or below a top turret. Otherwise they copy the body's yaw.
                if (target.transform.position.y > transform.position.y && !TopTurret || target.transform.position.y < transform.position.y && TopTurret)
                    foreach (var item in turret)
                    {
                        item.transform.rotation = Quaternion.Slerp(item.transform.rotation, lookOnLook, Time.deltaTime * damping);
                    }
                else
                    foreach (var item in turret)
                    {
                        item.transform.rotation = new Quaternion(0, rotation.y, 0, rotation.w);
                    }
            }
        }
       

    }

    void OnDrawGizmos()
    {
        if (debug)
            Gizmos.DrawWireSphere(transform.position, turretRange);
    }
}
