using UnityEngine;

/// <summary>
/// An item monitor; HardModeMission turns every one off.
/// </summary>
public class MonitorData : MonoBehaviour
{
}
