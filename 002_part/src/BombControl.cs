/*
 * Timed bomb that arms on its first Update, blinks while the fuse burns and, when the fuse expires
 * or a tracked player comes within ProximityDetection, spawns the Explosion prefab and destroys
 * itself. The blinking flag keeps only one blink coroutine running at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombControl : MonoBehaviour
{
    public float FuseTime;
    public float BlinkingTime;
    public GameObject Explosion;
    public GameObject Blink;
    private bool armed=false;
    private bool blinking = false;
    private float detonationTime;
    public bool ProximityFuse;
    public float ProximityDetection;
    public PlayerBhysics Player { get; set; }
    void Start()
    {
        // Placeholder deadline; the first Update replaces it with Time.time + FuseTime.
        detonationTime = Time.time + 30;
        if (ProximityFuse && Player == null)
            Player = FindObjectOfType<PlayerBhysics>();
    }

    /// <summary>
    /// Each cycle shows Blink for 30% of blinktime and hides it for 70%; the flag clears only when
    /// the full cycle ends.
    /// </summary>
    IEnumerator BombBlink(float blinktime)
    {
        blinking = true;
        Blink.SetActive(true);
        yield return new WaitForSeconds(blinktime*0.3f);
        Blink.SetActive(false);
        yield return new WaitForSeconds(blinktime*0.7f);
        blinking = false;
    }
    void Update()
    {
        if (armed == false)
        {
            detonationTime = Time.time + FuseTime;
            armed = true;
        }
        else
        {
            // Slow blinking for the first 80% of the fuse, e.g. 8 s of a 10 s fuse, then five
            // times faster.
            if ((detonationTime - FuseTime * 0.2f) > Time.time && blinking==false)
            {
                if(Blink != null)
                { StartCoroutine(BombBlink(BlinkingTime)); }
            }
            else
            {
                if(Blink != null && blinking==false)
                { StartCoroutine(BombBlink(BlinkingTime/5)); }
            }
        }
        // Compares squared distances to avoid a square root.
        bool proxFuse = ProximityFuse && (Player.playerPos - transform.position).sqrMagnitude < (ProximityDetection* ProximityDetection);

        // Either the elapsed fuse or the proximity check detonates the bomb.
        if (detonationTime < Time.time | proxFuse)
        {
            Instantiate(Explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if (ProximityFuse)
        {
            Gizmos.DrawWireSphere(transform.position, ProximityDetection);
        }
    }
}
