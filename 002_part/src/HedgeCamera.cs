using UnityEngine;

/// <summary>
/// The gameplay camera controller. It sits on the same object as the Camera.
/// </summary>
public class HedgeCamera : MonoBehaviour
{
    [Header("Targets")]
    public Transform BaseTarget;
    public Transform OverrideTarget;
    public bool TargetOverriden;

    [Header("Settings")]
    public CameraStats CameraStats;
    public float CameraDistaceBottom;
    public float CameraDistanceTop;
    public float CameraDistanceOverride;
    public float LockCamAtHighSpeed;
    public bool FreecamToogle;

    public void FollowDirection(Vector3 direction, float turnSpeed, float height, float distance, float heightSpeed)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Reads the camera sensitivity again after the options have changed it.
    /// </summary>
    public void GetNewSens()
    {
        throw new System.NotImplementedException();
    }
}
