/*
 * Keeps three camera sliders, their labels and PlayerPrefs in step, and applies changes to the
 * live camera and player when they exist. OnEnable loads the saved values into the sliders and
 * labels. Each change handler saves its value and then applies it to the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Luminosity.IO;

public class GameOptions : MonoBehaviour
{
    public Toggle RuningAnimTgl;
    public Slider CameraCenterSpeed;
    public Slider CameraDistance;
    public Slider CameraFov;
    public TextMeshProUGUI CCSpeedValueText;
    public TextMeshProUGUI CCDistValueText;
    public TextMeshProUGUI CCFovValueText;

    void OnEnable()
    {
        CameraSpeedOnEnable();
        CameraDistOnEnable();
        CameraFovOnEnable();

    }


    void CameraSpeedOnEnable()
    {
        float FinalValue = PlayerPrefs.GetFloat("CameraLockSpeed", 100);
        Debug.Log("CLS :" + FinalValue);
        CCSpeedValueText.text = FinalValue.ToString("00") + " m/s";

        // The stored speed is ten times the slider value: the default 100 puts the slider at 10,
        // and CameraSpeedChange multiplies it back.
        FinalValue *= 0.1f;
        CameraCenterSpeed.value = FinalValue;
    }

    void CameraDistOnEnable()
    {
        float FinalValue = PlayerPrefs.GetFloat("CameraDistance", 1);
        Debug.Log("CD :" + FinalValue);
        CCDistValueText.text = FinalValue.ToString("0.00");

        CameraDistance.value = FinalValue;
    }

    void CameraFovOnEnable()
    {
        float FinalValue = PlayerPrefs.GetFloat("CameraFOV", 85);
        Debug.Log("CFoV :" + FinalValue);
        CCFovValueText.text = FinalValue.ToString("00.0");
        CameraFov.value = FinalValue;
    }

    public void CameraSpeedChange(float Value)
    {
        Value *= 10;

        PlayerPrefs.SetFloat("CameraLockSpeed", Value);
        CCSpeedValueText.text = Value.ToString("00") + " m/s";
        // Without a HedgeCamera in the scene, only the saved value changes.
        if (FindObjectOfType<HedgeCamera>() != null)
        {
            FindObjectOfType<HedgeCamera>().LockCamAtHighSpeed = Value;
        }
    }

    public void CameraDistanceChange(float Value)
    {
        PlayerPrefs.SetFloat("CameraDistance", Value);
        CCDistValueText.text = Value.ToString("0.00");
        PlayerBhysics Player = FindObjectOfType<PlayerBhysics>();

        Debug.Log(Player != null);
        if (Player != null)
        {
            // The base distances from CameraStats are scaled rather than the current ones, so
            // repeated changes do not compound; a base of 5 with a value of 1.5 gives 7.5.
            Player.Resources.MainCamera.CameraDistaceBottom = Player.Resources.MainCamera.CameraStats.CameraDistaceBottom * Value;
            Player.Resources.MainCamera.CameraDistanceTop = Player.Resources.MainCamera.CameraStats.CameraDistanceTop * Value;
            Debug.Log(Player.Resources.MainCamera.CameraStats.yMaxLimit * Value);
        }
    }

    public void CameraFovChange(float Value)
    {
        PlayerPrefs.SetFloat("CameraFOV", Value);
        CCFovValueText.text = Value.ToString("00.0");
        if (FindObjectOfType<HedgeCamera>() != null)
        {
            // Field of view is in degrees.
            FindObjectOfType<HedgeCamera>().GetComponent<Camera>().fieldOfView = Value;
        }
    }
}
