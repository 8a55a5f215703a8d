using UnityEngine;

/// <summary>
/// Editor-created asset holding the camera's base values; the options scale the live camera from
/// these.
/// </summary>
[CreateAssetMenu(fileName = "New Camera Stats", menuName = "Camera/Camera Stats")]
public class CameraStats : ScriptableObject
{
    public float CameraDistaceBottom;
    public float CameraDistanceTop;
    public float yMaxLimit;
}
