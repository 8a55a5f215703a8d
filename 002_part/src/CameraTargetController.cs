/*
 * Pulls the player's HedgeCamera toward this object while the camera's base target is within
 * LockMaxdistance, the player's action matches RequiredAction and free camera is off. Each frame
 * it blends the camera's override target between player and object, can steer the camera toward
 * the object or a fixed direction, and shortens the camera distance by a curve-driven amount. A
 * manned flag releases these overrides exactly once when the conditions stop holding.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class CameraTargetController : MonoBehaviour
{
    
    private PlayerBhysics Player;
    private HedgeCamera Hcamera;
    [Tooltip("if -1 all actions pass, otherwise it will only accept the action")]
    public int RequiredAction = -1;
    [Tooltip("Reach of the effect")]
    public float LockMaxdistance = 200;
    bool manned;
    [Tooltip("OverrideBaseCameraMovement")]
    public bool OverrideMovement = true;
    [Tooltip("Horizontal rotation speed")]
    public float turningSpeed = 5;
    [Tooltip("Height the camera will be")]
    public float HeightValue = 14;
    [Tooltip("Vertical rotation speed")]
    public float HeightSpeed;

    float distance;

    [Tooltip("Max Lerp Value between player position and object position")]
    public float maxLerp;
    float targetsLerp;
    public AnimationCurve TargetLerping;

    [Tooltip("Max distance from the Lerped position")]
    public float camMaxDistance;
    float distanceLerp;
    public AnimationCurve DistanceLerping;

    [Tooltip("Forces the camera to look in a particular direction")]
    public bool IsDirectionOverride;
    public Vector3 DirectionOverride;
    void Start()
    {
        // Start needs a PlayerBhysics in the scene; the camera is reached through that player's
        // resources.
        Player = FindObjectOfType<PlayerBhysics>();
        Hcamera = Player.Resources.MainCamera;
    }


    void Update()
    {
        LookingCamera();
    }

    
    void LookingCamera()
    {
        // A negative RequiredAction accepts any action; otherwise the player's current action
        // number must equal it.
        bool ActionConditions = RequiredAction < 0 || Player.Resources.Actions.Action == RequiredAction;
        // The squared distance is compared with LockMaxdistance squared, so the range test needs
        // no square root.
        distance = (transform.position - Hcamera.BaseTarget.position).sqrMagnitude;
        if (distance < (LockMaxdistance * LockMaxdistance) && ActionConditions && !Hcamera.FreecamToogle)
        {
            manned = true;
            Vector3 directionRotation = (transform.position - Hcamera.transform.position).normalized;
            float trueDistance = (transform.position - Hcamera.BaseTarget.position).magnitude;
            // targetsLerp is only recomputed on the next line, so this blend uses the previous
            // frame's value (0 on the first active frame).
            Vector3 TargetEffect = Vector3.Lerp(Hcamera.BaseTarget.position, transform.position, targetsLerp);//linear interpolation
            // Closeness runs from 0 at the edge of the range to 1 at the object: at 50 units with
            // LockMaxdistance 200 it is 1 - 0.25 = 0.75. That value feeds both curves, and the
            // target curve is then scaled by maxLerp.
            targetsLerp = TargetLerping.Evaluate(1 - Mathf.Clamp01(trueDistance / LockMaxdistance)) * maxLerp;
            distanceLerp = DistanceLerping.Evaluate(1 - Mathf.Clamp01(trueDistance / LockMaxdistance));
            Hcamera.OverrideTarget.position = TargetEffect;
            if (IsDirectionOverride)
            {
                // The configured direction, negated, replaces the camera-to-object direction.
                directionRotation = -DirectionOverride.normalized;
            }

            if (OverrideMovement)
            {
                Hcamera.TargetOverriden = true;
                Hcamera.FollowDirection(directionRotation, turningSpeed, HeightValue, -10f, HeightSpeed);
            }
            // The distance override is negative: a curve value of 0.5 with camMaxDistance 10 gives
            // -5.
            Hcamera.CameraDistanceOverride = distanceLerp * camMaxDistance * -1;
        }
        else
        {
            // Only the component that applied the overrides clears them, and only once, when it
            // leaves range or its conditions fail.
            if (manned)
            {
                manned = false;
                Hcamera.TargetOverriden = false;
                Hcamera.CameraDistanceOverride = 0;
            }
        }
    }


    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        // The cyan sphere shows the lock range; the red line shows the forced direction, raised by
        // HeightValue.
        Gizmos.DrawWireSphere(transform.position, LockMaxdistance);
        if (IsDirectionOverride)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, transform.position + DirectionOverride * 30 + Vector3.up * HeightValue);
        }
    }
}
