/*
 * Connects a UI slider to an audio mixer's exposed "Volume" parameter and saves the slider
 * position in PlayerPrefs under MixerName. Linear slider values become decibels through 20·log10.
 * The slider minimum counts as Off: it is saved as -200 and sent to the mixer as -200. Start
 * restores the saved state, Onchange handles slider moves, and Update only advances a frame
 * counter that spaces out the preview sound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;

public class AudioSlider : MonoBehaviour
{
    public string MixerName;
    public AudioMixer Mixer;
    public TextMeshProUGUI info;
    private Slider m_slider;
    public float ValueMultiplier = 5;
    public bool playSound;
    public int framescooldown = 30;

    private AudioSource Sound;
    private int count;

    // Start is called before the first frame update
    void Start()
    {
        // With the default cooldown of 30, count starts at 25 and exceeds 30 after six frames, so
        // a preview can play soon after the panel opens.
        count = framescooldown-5;
        if (playSound)
        {
            Sound = GetComponent<AudioSource>();
        }


        m_slider = GetComponent<Slider>();
        if (!PlayerPrefs.HasKey(MixerName))
        {
            // On first use the value 1 (full volume) is stored; the mixer itself is not set on
            // this path.
            PlayerPrefs.SetFloat(MixerName, 1);
            info.text = "100";
            m_slider.value = m_slider.maxValue;
        }
        else
        {
            if (PlayerPrefs.GetFloat(MixerName) == -200f)
            {
                Mixer.SetFloat("Volume", -200);
                info.text = "Off";
            }
            else
            {
                // A saved value of 0.5 gives log10(0.5)·20 ≈ -6 dB and the label "050".
                Mixer.SetFloat("Volume", Mathf.Log10(PlayerPrefs.GetFloat (MixerName)) * 20f);
                info.text = (PlayerPrefs.GetFloat(MixerName) * 100).ToString("000");
            }

            m_slider.value = PlayerPrefs.GetFloat(MixerName);
        }

    }

    // Update is called once per frame
    void Update()
    {
        count++;
    }

    public void Onchange(float Value)
    {
        // The minimum is handled separately because, with a minimum of 0, Log10 would return
        // negative infinity.
        if(Value == m_slider.minValue)
        {
            Mixer.SetFloat("Volume", -200);
            PlayerPrefs.SetFloat(MixerName, -200);
            info.text = "Off";
        }
        else
        {
            Mixer.SetFloat("Volume", Mathf.Log10(Value) * 20f);
            PlayerPrefs.SetFloat(MixerName, Value);
            info.text = (Value * 100).ToString("000");  
        }

        if(playSound && count > framescooldown)
        {
            // Stopping before Play restarts the clip from its beginning, and resetting count
            // starts a new cooldown.
            Sound.Stop();
            count = 0;
            Sound.Play();
        }

       
    }
}
