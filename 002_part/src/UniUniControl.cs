/*
 * Spins a spike pool and, while the player is in range, launches its spikes one at a time as
 * homing FlyingSpike projectiles. The FiringSequence coroutine advances firingSpike, and
 * FixedUpdate uses the same count to close in on the player early and back away once most spikes
 * are gone.
 */
using System.Collections;
using UnityEngine;

public class UniUniControl : MonoBehaviour
{
    Transform Player;

    public Vector3 RotateSpeed;
    public float InitialRandomRotationAmm, RandomMultiplier = 3;
    public GameObject SpikePool;
    public float FireRatio = 2;
    public Vector2 RandomRange;
    public Transform[] Spikes;
    int firingSpike;

    public float step, spikeSpeed = 0.1f;

    public bool SetBasedOnXpos = true;

    public int SqrDetectDistance = 900;
    private void Start()
    {
        Player = GameObject.FindWithTag("Player").transform;
        StartCoroutine(FiringSequence());
        Vector3 randomRot = new Vector3(0, Random.Range(0, InitialRandomRotationAmm), 0);
        transform.Rotate(randomRot);

        if (SetBasedOnXpos)
        {
            Vector3 directionRot = new Vector3(0, transform.position.x + transform.position.z, 0);
            transform.Rotate(directionRot);
        }
    }

    IEnumerator FiringSequence()
    {
        while (true)
        {
            if ((Player.position - transform.position).sqrMagnitude < SqrDetectDistance && firingSpike < Spikes.Length)
            {
                // Unparenting stops the spike from spinning with the pool; enabling its
                // FlyingSpike starts the homing.
                Spikes[firingSpike].transform.parent = null;
                Spikes[firingSpike].GetComponent<FlyingSpike>().enabled = true;
                firingSpike++;
                // Launches are FireRatio seconds apart; when out of range or out of spikes it
                // checks again every frame.
                yield return new WaitForSeconds(FireRatio);
            }
            else
                yield return null;
        }
    }

    private void FixedUpdate()
    {

        SpikePool.transform.Rotate(RotateSpeed * Time.deltaTime);
        if ((Player.position - transform.position).sqrMagnitude < SqrDetectDistance)
        {
            Vector3 positionToBe = Vector3.zero;
            // With 6 spikes the threshold is 4: it approaches while fewer than 4 have gone, then
            // the negative step moves it away.
            if (firingSpike < Spikes.Length / 1.5f)
            {
                positionToBe = Vector3.MoveTowards(transform.position, Player.position, step * Time.fixedDeltaTime);
            }
            else
            {
                positionToBe = Vector3.MoveTowards(transform.position, Player.position, -step * Time.fixedDeltaTime);
            }
                positionToBe.y = transform.position.y;
            transform.position = positionToBe;
        }
    }
}
