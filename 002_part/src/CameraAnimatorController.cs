/*
 * Reports whether a requested camera stage differs from the animator's current "CamPos" integer,
 * then writes it either way, so callers can react only to real changes.
 */
using UnityEngine;

public class CameraAnimatorController : MonoBehaviour
{ 
    Animator cameraAnimator;

    // Start is called before the first frame update
    void Start()
    {
        cameraAnimator = GetComponent<Animator>();
    }

    public bool ChancePosition(int Stage)
    {
        bool Change;

        if (cameraAnimator.GetInteger("CamPos") == Stage)
        {
            Change = false;
        }
        else
        {
            Change = true;
        }

        cameraAnimator.SetInteger("CamPos", Stage);

        return Change;
    }
}
