/*
 * Keeps view distance in PlayerPrefs in world units while the slider works in thousands.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ViewDistanceChanger : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI visualValue;
    [SerializeField] Slider vDSlider;
    HedgeCamera Hcamera;

    private void Awake()
    {
        Hcamera = FindObjectOfType<HedgeCamera>();
    }

    private void OnEnable()
    {
        // The default of 8000 becomes slider value 8 and the label "8000".
        vDSlider.value = (PlayerPrefs.GetFloat("ViewDistance", 8000) / 1000);
        visualValue.text = (vDSlider.value * 1000).ToString("0");
    }

    public void onValueChange(float value)
    {
        // Slider 8.5 becomes 8500, which is stored and passed to AliasController.
        value *= 1000;
        PlayerPrefs.SetFloat("ViewDistance", value);
       visualValue.text = value.ToString("0");
        AliasController.ChangeViewDistance(value);
    }
}
