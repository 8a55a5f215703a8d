/*
 * While the object tagged Player is within range, Update requests firepellet and locks CanShoot
 * until the Reload coroutine clears it after reloadTime. firepellet spawns one bullet at each
 * Firepos, sent along that point's negative local up at speed, and plays the first Firepos's
 * AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombLauncher : MonoBehaviour
{
    private Transform Player;
    public GameObject[] Firepos;
    public bool CanShoot = true;
    public GameObject bullet;
    public float range;
    public float speed;
    public float reloadTime;
    AudioSource Firesound;
    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindWithTag("Player").transform;
        // Every volley plays this one source, taken from the first Firepos.
        Firesound = Firepos[0].GetComponent<AudioSource>();
    }
    public IEnumerator Reload()
    {
        yield return new WaitForSeconds(reloadTime);
        CanShoot = true;
    }

    void firepellet()
    {
        foreach (GameObject firpositions in Firepos)
        {
            GameObject t = Instantiate(bullet, firpositions.transform.position, firpositions.transform.rotation);
            // Bullets travel down each fire point's local up axis.
            t.GetComponent<Rigidbody>().velocity = firpositions.transform.up * -1 * speed;
            Firesound.Play();
        }
    }

    private void Update()
    {
        if (CanShoot == true && Vector3.Distance(transform.position, Player.transform.position) < range)
        {
            StartCoroutine("firepellet");
            CanShoot = false;
            StartCoroutine("Reload");
        }
    }
}
