using UnityEngine;

/// <summary>
/// One red ring under a RedRingController, which finds the closest active one.
/// </summary>
public class RedRingUniqueSpawner : MonoBehaviour
{
}
