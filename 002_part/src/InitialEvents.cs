using UnityEngine;
using UnityEngine.Audio;
using Luminosity.IO;
using Luminosity.IO.Examples;

public class InitialEvents : MonoBehaviour
{
    public MainMenu Menu;
    public AnimatorControllerBackground BG;
    public AudioMixer MusMixer, SFXMixer, VCSMixer;
    // Start is called before the first frame update
    void Start()
    {
        // The menu needs a free, visible cursor for mouse navigation.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        // Default volume 0.8 gives about -1.9 dB through 20·log10.
        if (!PlayerPrefs.HasKey("Music_Volume"))
        {
            PlayerPrefs.SetFloat("Music_Volume", 0.8f);
        }
        if (!PlayerPrefs.HasKey("SFX_Volume"))
        {
            PlayerPrefs.SetFloat("SFX_Volume", 0.8f);
        }
        if (!PlayerPrefs.HasKey("Voices_Volume"))
        {
            PlayerPrefs.SetFloat("Voices_Volume", 0.8f);
        }

        MusMixer.SetFloat("Volume", Decibels("Music_Volume"));
        SFXMixer.SetFloat("Volume", Decibels("SFX_Volume"));
        VCSMixer.SetFloat("Volume", Decibels("Voices_Volume"));

        // Movement and camera sensitivity defaults are written on the first run only, as floats,
        // the type the options store and the player and camera read.
        if (!PlayerPrefs.HasKey("FirstRun"))
        {
            PlayerPrefs.SetInt("FirstRun", 1);
            PlayerPrefs.SetFloat("MovXSenstivity", 0);
            PlayerPrefs.SetFloat("MovYSenstivity", 0);
            PlayerPrefs.SetFloat("CamXSpeedFloat", 0.2f);
            PlayerPrefs.SetFloat("CamYSpeedFloatFUCK", 0.1f);
            PlayerPrefs.SetFloat("CamXSenstivity", 2);
            PlayerPrefs.SetFloat("CamYSenstivity", 2);
        }
    }

    /// <summary>
    /// A volume stored as -200 is "Off" and goes to the mixer as -200, as AudioSlider sends it.
    /// </summary>
    float Decibels(string key)
    {
        float volume = PlayerPrefs.GetFloat(key);
        return volume == -200f ? -200f : Mathf.Log10(volume) * 20f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
