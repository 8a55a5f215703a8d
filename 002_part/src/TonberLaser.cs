using UnityEngine;

/// <summary>
/// The beam runs along local -Y up to Range, and line points are in this object's local space.
/// </summary>
public class TonberLaser : MonoBehaviour
{

    //Laser
    public float Range = 30;
    BoxCollider Col;
    LineRenderer Laser;
    [SerializeField] Transform LaserEndEffect;
    RaycastHit hit;

    // Start is called before the first frame update
    void Start()
    {
        Col = GetComponent<BoxCollider>();
        Laser = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Laser.SetPosition(0, Vector3.zero);
        Laser.SetPosition(1, -(Vector3.up * Range));
        LaserEndEffect.localPosition = Vector3.zero;

        // On a hit, beam, end effect and collider stop at the hit point. With no hit the collider
        // keeps its last size.
        if (Physics.Raycast(transform.position, -transform.up, out hit, Range))
        {
            Laser.SetPosition(1, transform.InverseTransformPoint(hit.point));
            LaserEndEffect.position = hit.point;
            // The collider is centred half way down the beam, e.g. a hit at 12 gives size 12 and
            // centre -6.
            Col.center = new Vector3(0, -hit.distance / 2, 0);
            Col.size = new Vector3(1, hit.distance, 1);
        }
    }
}
