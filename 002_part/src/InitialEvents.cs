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

        MusMixer.SetFloat("Volume", Mathf.Log10(PlayerPrefs.GetFloat("Music_Volume")) * 20f);
        SFXMixer.SetFloat("Volume", Mathf.Log10(PlayerPrefs.GetFloat("SFX_Volume")) * 20f);
        VCSMixer.SetFloat("Volume", Mathf.Log10(PlayerPrefs.GetFloat("Voices_Volume")) * 20f);

        // Movement and camera sensitivity defaults are written whenever no FirstRun key exists.
        if (!PlayerPrefs.HasKey("FirstRun"))
        {
            PlayerPrefs.SetInt("MovXSenstivity", 0);
            PlayerPrefs.SetInt("MovYSenstivity", 0);
            PlayerPrefs.SetFloat("CamXSpeedFloat", 0.2f);
            PlayerPrefs.SetFloat("CamYSpeedFloatFUCK", 0.1f);
            PlayerPrefs.SetInt("CamXSenstivity", 2);
            PlayerPrefs.SetInt("CamYSenstivity", 2);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
