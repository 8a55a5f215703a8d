/*
 * Keeps a stored target rotation for this transform, in the editor as well as in play. With
 * fetchOnEdit on, LateUpdate keeps capturing the current rotation, as local Euler angles or, with
 * a reference, relative to that reference. changeRotation, or onUpdate every frame, makes the next
 * LateUpdate lerp once toward the target by the fraction Lerp; changeRotationImediate does that
 * step at once. Example: Lerp 0.93 covers 93% of the remaining angle per step.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FingerPosition : MonoBehaviour
{
    [SerializeField] Vector3 position;
    [SerializeField] Vector3 rotation;
    [SerializeField] Quaternion quatRotation;
    public float Lerp = 0.93f;
    public bool onUpdate;
    public bool fetchOnEdit;
    public Transform reference;
    [SerializeField] bool apply = false;
    void LateUpdate()
    {
        if (fetchOnEdit)
        {
            if(reference == null)
            {
                rotation = transform.localRotation.eulerAngles;
            }
            else
            {
                quatRotation = Quaternion.Inverse(reference.rotation) * transform.rotation;
            }
        }
        if (onUpdate && !fetchOnEdit)
        {
            changeRotation();
        }
        if (apply)
        {
            if (reference == null)
            {
                transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(rotation), Lerp);
            }
            else
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, reference.rotation * quatRotation, Lerp);
            }
            apply = false;
        }   
    }

    public void changeRotation()
    {
        apply = true;
    }

    public void changeRotationImediate()
    {
        if (reference == null)
        {
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(rotation), Lerp);
        }
        else
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, reference.rotation * quatRotation, Lerp);
        }
    }
}
