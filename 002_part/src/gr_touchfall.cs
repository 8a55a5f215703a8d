/*
 * Platform that falls after any trigger contact. After delay it stops being kinematic, turns its
 * status light red and plays a sound. FixedUpdate arms breaking once its speed exceeds
 * minimumBreakSpeed, then, when it slows below 80% of that, as on landing, spawns gibs and an
 * explosion and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gr_touchfall : MonoBehaviour
{
    public Rigidbody rb;

    public float delay;
    public float minimumBreakSpeed;

    public GameObject gib;
    public int gibCount;
    public float gibDistance;
    private Vector3 gibUpwards = new Vector3(0, 0.8f, 0);

    private bool breakeable;
    private bool broken;
    private Vector3 gibController;
    public GameObject Explosion;


    public GameObject statLight;
    public Material redlight;

    private AudioSource audioData;
    public AudioClip breakclip;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        audioData = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Each trigger entry starts another coroutine, repeating the light and sound steps.
        StartCoroutine(DropObj());
    }

    IEnumerator DropObj()
    {
        yield return new WaitForSeconds(delay);
        rb.isKinematic = false;
        statLight.GetComponent<Renderer>().material = redlight;
        audioData.Play();
    }

    private void FixedUpdate()
    {
        if (rb.velocity.magnitude > minimumBreakSpeed && !breakeable)
        {
            breakeable = true;
            // The new clip is heard the next time Play runs.
            audioData.clip = breakclip;
        }

        // Hysteresis: with 10 it arms above 10 and breaks below 8; broken keeps this to once.
        if (rb.velocity.magnitude < (minimumBreakSpeed * 0.8) && breakeable && !broken)
        {
            breakeable = false;
            broken = true;

            for (int i = 0; i < gibCount; i++)
            {
                // Random x and y within gibDistance, z always 5.
                gibController = new Vector3(Random.Range(-gibDistance, gibDistance), Random.Range(-gibDistance, gibDistance), 5);
                GameObject ThisGib = Instantiate(gib, transform.position + gibController, transform.rotation);
                // Random direction biased upward by 0.8, scaled by 3000.
                ThisGib.GetComponent<Rigidbody>().AddForce((Random.insideUnitSphere + gibUpwards) * 3000);
            }

            Instantiate(Explosion, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
