using UnityEngine;

/// <summary>
/// The red-ring radar on the HUD; RedRingController sets its colour by distance.
/// </summary>
public class RedRingUiCheck : MonoBehaviour
{
    public Color RadarColor;
}
