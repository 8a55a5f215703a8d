using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The red-ring radar on the HUD; RedRingController sets its colour by distance.
/// </summary>
public class RedRingUiCheck : MonoBehaviour
{
    public Color RadarColor;

    [SerializeField]
    private Image radarImage;

    void Update()
    {
        radarImage.color = RadarColor;
    }
}
