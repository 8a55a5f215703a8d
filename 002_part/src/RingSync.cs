/*
 * Spins this object by RingRotationSpeed degrees per second on each axis and publishes the result
 * in the static RingRotation for other scripts to read.
 */
using UnityEngine;

public class RingSync : MonoBehaviour
{
    public static Quaternion RingRotation;

    public Vector3 RingRotationSpeed;

    void Update()
    {
        transform.Rotate(RingRotationSpeed * Time.deltaTime);
        RingRotation = transform.rotation;
    }
}
