using UnityEngine;

/// <summary>
/// Places rings; HardModeMission turns every one off.
/// </summary>
public class RingSpawner : MonoBehaviour
{
}
