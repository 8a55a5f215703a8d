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

    [Header("Sensitivity")]
    public float SensitivityX = 0.5f;
    public float SensitivityY = 0.5f;
    public float CameraSpeed = 0.2f;

    /// <summary>
    /// Called each frame while a zone overrides the camera: the yaw eases toward direction at
    /// turnSpeed and the pitch toward height degrees at heightSpeed, and the camera sits distance
    /// (negative is behind) plus CameraDistanceOverride along its view from OverrideTarget.
    /// </summary>
    public void FollowDirection(Vector3 direction, float turnSpeed, float height, float distance, float heightSpeed)
    {
        Vector3 angles = transform.eulerAngles;
        float yaw = angles.y;
        if (new Vector3(direction.x, 0f, direction.z) != Vector3.zero)
        {
            Quaternion turn = Quaternion.Slerp(Quaternion.Euler(0f, yaw, 0f), Quaternion.LookRotation(new Vector3(direction.x, 0f, direction.z)), Time.deltaTime * turnSpeed);
            yaw = turn.eulerAngles.y;
        }
        float pitch = Mathf.Lerp(angles.x > 180f ? angles.x - 360f : angles.x, height, Time.deltaTime * heightSpeed);
        transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
        transform.position = OverrideTarget.position + transform.forward * (distance + CameraDistanceOverride);
    }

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
