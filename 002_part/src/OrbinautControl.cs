/*
 * Spins a ring of spikes and, at random intervals, speeds the spin up while pushing the spikes
 * outward, then pulls them back in at normal speed. The RandomAcell coroutine sets movementDir and
 * RotateSpeed, and FixedUpdate reads them to move the spikes each physics step. Start caches each
 * spike's starting local position, and OnEnable puts the spikes back there and restarts the cycle.
 * When the player is within range the whole object creeps toward them on its own height.
 */
using System.Collections;
using UnityEngine;

public class OrbinautControl : MonoBehaviour
{
    Transform Player;

    public Vector3 RotateSpeed;
    Vector3 OldSpeed;
    public float InitialRandomRotationAmm, RandomMultiplier = 3;
    public GameObject SpikePool;
    public Vector2 RandomRange;
    public Transform[] Spikes;
    public Vector3[] SpikesOPos;

    public float step;

    AudioSource voice;
    int movementDir;

    public bool SetBasedOnXpos = true;
    public float spikeSpeed = 0.1f;
    public int SqrDetectDistance = 900;

    private void Start()
    {
        // OldSpeed keeps the base speed so OnEnable can undo a multiplied speed left over from a
        // burst.
        OldSpeed = RotateSpeed;
        Player = GameObject.FindWithTag("Player").transform;
        // GetComponentsInChildren also returns SpikePool's own transform, so the pool itself is in
        // this list.
        Spikes = SpikePool.GetComponentsInChildren<Transform>();
        voice = GetComponent<AudioSource>();
        Vector3 randomRot = new Vector3(0, Random.Range(0, InitialRandomRotationAmm), 0);
        SpikesOPos = new Vector3[Spikes.Length];
        for (int i = 0; i < Spikes.Length; i++)
        {
            SpikesOPos[i] = Spikes[i].localPosition;
        }
        transform.Rotate(randomRot);
        if (SetBasedOnXpos)
        {
            // Each copy gets a yaw of x + z degrees from its placement, so copies in different
            // spots start turned differently.
            Vector3 directionRot = new Vector3(0, transform.position.x + transform.position.z, 0);
            transform.Rotate(directionRot);
        }
    }

    private void OnEnable()
    {
        StartCoroutine(RandomAcell());
        for (int i = 0; i < Spikes.Length; i++)
        {
            Spikes[i].localPosition = SpikesOPos[i];
        }
        movementDir = 0;
        if (OldSpeed != Vector3.zero)
            RotateSpeed = OldSpeed;
    }
    IEnumerator RandomAcell()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(RandomRange.x, RandomRange.y));
            movementDir = 1;
            RotateSpeed *= RandomMultiplier;
            voice.Play();
            // Out for RandomRange.x seconds, then in for a third of that at three times the rate;
            // the growth roughly cancels, e.g. spikeSpeed 0.1 over 3 s gives ×1.35 out and back to
            // about ×1.
            yield return new WaitForSeconds(RandomRange.x);
            movementDir = -1;
            RotateSpeed /= RandomMultiplier;

            yield return new WaitForSeconds(RandomRange.x / 3f);
            movementDir = 0;
        }
    }

    private void FixedUpdate()
    {
        // The spike loop also pushes the pool's own transform, so it is put back at the centre
        // each step.
        SpikePool.transform.localPosition = Vector3.zero;
        SpikePool.transform.Rotate(RotateSpeed * Time.deltaTime);
        foreach (var item in Spikes)
        {
            if (movementDir > 0)
            {
                // The step is proportional to the current local position with y zeroed, so each
                // spike moves straight out from the centre in the horizontal plane.
                Vector3 tmp = item.transform.localPosition * Time.deltaTime * spikeSpeed;
                tmp.y = 0;
                item.transform.localPosition += tmp;
            }
            if (movementDir < 0)
            {
                Vector3 tmp = item.transform.localPosition * Time.deltaTime * spikeSpeed *3;
                tmp.y = 0;
                item.transform.localPosition -= tmp;
            }
        }
        // SqrDetectDistance is squared, so 900 means 30 units.
        if ((Player.position - transform.position).sqrMagnitude < SqrDetectDistance)
        {
            Vector3 newPos = Vector3.MoveTowards(transform.position, Player.position, step * Time.fixedDeltaTime);
            newPos.y = transform.position.y;
            transform.position = newPos;
        }
    }
}
