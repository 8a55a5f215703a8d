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

    [Header("Sensitivity")]
    public float SensitivityX = 0.5f;
    public float SensitivityY = 0.5f;
    public float CameraSpeed = 0.2f;

    /// <summary>
    /// Reads the camera sensitivity again after the options have changed it. The keys are the ones
    /// InitialEvents seeds; the options sliders store floats under them, and until they do, the
    /// values set here are kept.
    /// </summary>
    public void GetNewSens()
    {
        SensitivityX = PlayerPrefs.GetFloat("CamXSenstivity", SensitivityX);
        SensitivityY = PlayerPrefs.GetFloat("CamYSenstivity", SensitivityY);
        CameraSpeed = PlayerPrefs.GetFloat("CamXSpeedFloat", CameraSpeed);
    }
}
