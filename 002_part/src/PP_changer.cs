/*
 * Connects a graphics and effects settings menu to a post-processing volume, PlayerPrefs and the
 * live player. On every enable, SetvaluesOnStart fetches the bloom, ambient occlusion, motion blur
 * and reflection layers from the volume profile, then restores the saved toggles and sliders; the
 * layers come first since the handlers called next use them. The bloom, motion blur and occlusion
 * slider handlers treat 0 as off: they save it, uncheck the matching toggle and show "off", while
 * any other value checks the toggle, is saved and is applied to the layer. Reflection and
 * anti-aliasing sliders instead pick a quality level from the value's integer part. The trail and
 * trick toggles save their state and reach the player only when PlayerBhysics.MasterPlayer is set.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;

public class PP_changer : MonoBehaviour
{
    [Header("Toggles")]
    public Toggle BloomEnableToggle;
    public Toggle motionBlurEnableToggle;
    public Toggle ReflectionsEnableToggle;
    public Toggle ambientOcclusionEnableToggle;
    public Toggle AliasEnableToggle;
    [Space]
    public Toggle BodyTrailToggle;
    public Toggle ShoesTrailToggle;
    public Toggle ImagesTrailToggle;
    public Toggle TricksToggle;

    [Header("Sliders")]
    public Slider BloomIntensitySlider;
    public Slider motionBlurIntensitySlider;
    public Slider ReflectionIntensitySlider;
    public Slider ambientOcclusionIntensitySlider;
    public Slider AliasSlider;

    [Header("Text")]
    public TextMeshProUGUI BloomText;
    public TextMeshProUGUI motionBlurText;
    public TextMeshProUGUI ReflectionsText;
    public TextMeshProUGUI ambientOcclusionText;
    public TextMeshProUGUI AliasText;

    private Bloom BloomLayer;
    private AmbientOcclusion AOLayer;
    private MotionBlur MBLayer;
    private ScreenSpaceReflections Reflections;

    public PostProcessVolume volume;

    /// <summary>
    /// Runs on every enable, so reopening the menu reloads the saved values and reapplies them to
    /// the volume.
    /// </summary>
    void OnEnable()
    {
        SetvaluesOnStart();

        
    }

    public void SetvaluesOnStart()
    {
        // The profile must hold all four layer types; TryGetSettings returns false and outputs
        // null for a missing one.
        volume.profile.TryGetSettings(out BloomLayer);
        volume.profile.TryGetSettings(out AOLayer);
        volume.profile.TryGetSettings(out MBLayer);
        volume.profile.TryGetSettings(out Reflections);

        // Stored as 1 or 0 with 1 as default, so any positive value means on; setting isOn raises
        // the toggle's change event only when the state actually changes.
        BodyTrailToggle.isOn = PlayerPrefs.GetInt("Efx_TrailBody", 1) > 0;
        ShoesTrailToggle.isOn = PlayerPrefs.GetInt("Efx_TrailShoes", 1) > 0;
        ImagesTrailToggle.isOn = PlayerPrefs.GetInt("Efx_TrailImages", 1) > 0;
        TricksToggle.isOn = PlayerPrefs.GetInt("Efx_Tricks", 1) > 0;



        // The handler applies the value and rewrites the same key before the slider is set;
        // assigning slider.value raises the slider's change event only when it differs from the
        // current value.
        BloomSliderOnChange(PlayerPrefs.GetFloat("PP_bloom_Intensity", 1.0f));
        BloomIntensitySlider.value = PlayerPrefs.GetFloat("PP_bloom_Intensity", 1.0f);

        // The default of 10 becomes a shutter angle of 50 in the handler.
        BlurSliderOnChange(PlayerPrefs.GetFloat("PP_motionBlur_Intensity", 10.0f));
        motionBlurIntensitySlider.value = PlayerPrefs.GetFloat("PP_motionBlur_Intensity", 10f);

        OclusionSliderOnChange(PlayerPrefs.GetFloat("PP_ambientOcclusion_Intensity", 1f));
        ambientOcclusionIntensitySlider.value = PlayerPrefs.GetFloat("PP_ambientOcclusion_Intensity", 1.0f);

        // Reflection level 3, shown as Medium, is the default.
        ReflectionSliderOnChange(PlayerPrefs.GetFloat("PP_Reflection_Preset", 3f));
        ReflectionIntensitySlider.value = PlayerPrefs.GetFloat("PP_Reflection_Preset", 3f);

        // Quality level 3 by default, read as an int unlike the other sliders.
        AliasSliderOnChange(PlayerPrefs.GetInt("PP_Alias_Quality", 3));
        AliasSlider.value = PlayerPrefs.GetInt("PP_Alias_Quality", 3);
    }

    public void BloomToggleBtn(bool ison)
    {
        if (ison)
        {
            PlayerPrefs.SetInt("PP_bloom", 1);
            BloomLayer.enabled.value = true;
            return;
        }

        PlayerPrefs.SetInt("PP_bloom", 0);
        BloomLayer.enabled.value = false;
    }

    public void BlurToggleBtn(bool ison)
    {
        if (ison)
        {
            PlayerPrefs.SetInt("PP_motionBlur", 1);
            MBLayer.enabled.value = true;
            return;
        }

        PlayerPrefs.SetInt("PP_motionBlur", 0);
        MBLayer.enabled.value = false;
    }

    public void OclusionToggleBtn(bool ison)
    {
        if (ison)
        {
            PlayerPrefs.SetInt("PP_ambientOcclusion", 1);
            AOLayer.enabled.value = true;
            return;
        }

        PlayerPrefs.SetInt("PP_ambientOcclusion", 0);
        AOLayer.enabled.value = false;
    }

    public void ReflectionToggleBtn(bool ison)
    {
        // When called from the toggle, the preset key drops to 1 (Very Low) or 0 (off), whatever
        // level was saved before.
        PlayerPrefs.SetFloat("PP_Reflection_Preset", ison? 1:0);
        Reflections.enabled.value = ison;
        // Turning the toggle off pulls the slider to 0 so both controls show off; turning it on
        // leaves the slider where it is.
        if (!ison && ReflectionIntensitySlider.value != 0.0f)
        {
            ReflectionIntensitySlider.value = 0f;
            return;
        }
    }

    public void AliasToggleBtn(bool ison)
    {
        PlayerPrefs.SetInt("PP_Alias_Quality", ison? 1:0);
        AliasController.ChangeAlias(0);
        if (!ison && AliasSlider.value != 0.0f)
        {
            AliasSlider.value = 0f;
            return;
        }
    }

    public void TrailBodyButton(bool ison)
    {
        PlayerPrefs.SetInt("Efx_TrailBody", ison ? 1 : 0);
        // Saved even when no MasterPlayer exists; only a live player is changed here.
        if (PlayerBhysics.MasterPlayer != null)
        {
            // Trail index 0 serves the body trail setting, and TrailShoesButton uses index 1.
            PlayerBhysics.MasterPlayer.Resources.Effects.ToogleTrails(0, ison);
        }
        

    }
    public void TrailShoesButton(bool ison)
    {
        PlayerPrefs.SetInt("Efx_TrailShoes", ison ? 1 : 0);
        if (PlayerBhysics.MasterPlayer != null)
        {
            PlayerBhysics.MasterPlayer.Resources.Effects.ToogleTrails(1, ison);
        }


    }
    public void TrailImagesButton(bool ison)
    {
        PlayerPrefs.SetInt("Efx_TrailImages", ison ? 1 : 0);
        if (PlayerBhysics.MasterPlayer != null)
        {
            // Image trails go through the after-image component instead of a trail index.
            PlayerBhysics.MasterPlayer.Resources.Effects.AfterImages.ToogleAfterImages(ison);
        }


    }

    public void TrickEffectsButton(bool ison)
    {
        PlayerPrefs.SetInt("Efx_Tricks", ison ? 1 : 0);
        if (PlayerBhysics.MasterPlayer != null)
        {
            PlayerBhysics.MasterPlayer.Resources.Actions.Action11.TrickEffects = ison;
        }
    }

    #region PostProcessing Sliders
    public void BloomSliderOnChange(float value)
    {
        // Exact 0 is the off position: the layer is disabled and 0 is saved, while the intensity
        // keeps its previous value.
        if (value == 0.0f)
        {
            BloomEnableToggle.isOn = false;
            BloomLayer.enabled.value = false;
            PlayerPrefs.SetFloat("PP_bloom_Intensity", value);
            BloomText.text = "off";
            return;
        }
        BloomEnableToggle.isOn = true;
        BloomLayer.enabled.value = true;
        PlayerPrefs.SetFloat("PP_bloom_Intensity", value);
        BloomLayer.intensity.value = value;
        // For example, 1 shows "1.00".
        BloomText.text = value.ToString("F2");
    }
    public void BlurSliderOnChange(float value)
    {
        if (value == 0.0f)
        {
            motionBlurEnableToggle.isOn = false;
            MBLayer.enabled.value = false;
            motionBlurText.text = "off";
            PlayerPrefs.SetFloat("PP_motionBlur_Intensity", value);
            return;
        }

        motionBlurEnableToggle.isOn = true;
        PlayerPrefs.SetFloat("PP_motionBlur_Intensity", value);
        MBLayer.enabled.value = true;
        // Slider units are scaled by 5, so 10 gives a 50 degree shutter angle and the label "50".
        MBLayer.shutterAngle.value = value * 5;
        motionBlurText.text = (value * 5).ToString("F0");
    }
    public void OclusionSliderOnChange(float value)
    {
        if (value == 0.0f)
        {
            ambientOcclusionEnableToggle.isOn = false;
            ambientOcclusionText.text = "off";
            PlayerPrefs.SetFloat("PP_ambientOcclusion_Intensity", value);
            return;
        }

        ambientOcclusionEnableToggle.isOn = true;
        PlayerPrefs.SetFloat("PP_ambientOcclusion_Intensity", value);
        ambientOcclusionText.text = value.ToString("F2");

        AOLayer.intensity.value = value;
    }

    public void ReflectionSliderOnChange(float value)
    {
        // The cast truncates toward zero, so 3.7 becomes level 3 (Medium) and 0.9 becomes 0 (off).
        int level = (int)value;
        ReflectionToggleBtn(level > 0);
        Reflections.enabled.value = level > 0;
        ReflectionsEnableToggle.isOn = level > 0;
        // Replaces the 1 or 0 that ReflectionToggleBtn stored above with the slider's own value.
        PlayerPrefs.SetFloat("PP_Reflection_Preset", value);

        switch (level)
        {
            // Level 0 keeps the lowest preset loaded while the layer is disabled, labelled "Off".
            case 0:
                Reflections.preset.value = ScreenSpaceReflectionPreset.Lower;
                ReflectionsText.text = "Off";
                break;
            case 1:
                Reflections.preset.value = ScreenSpaceReflectionPreset.Lower;
                ReflectionsText.text = "Very Low";
                break;
            case 2:
                Reflections.preset.value = ScreenSpaceReflectionPreset.Low;
                ReflectionsText.text = "Low";
                break;
            case 3:
                Reflections.preset.value = ScreenSpaceReflectionPreset.Medium;
                ReflectionsText.text = "Medium";
                break;
            case 4:
                Reflections.preset.value = ScreenSpaceReflectionPreset.High;
                ReflectionsText.text = "High";
                break;
            case 5:
                Reflections.preset.value = ScreenSpaceReflectionPreset.Higher;
                ReflectionsText.text = "Very-High";
                break;
            case 6:
                Reflections.preset.value = ScreenSpaceReflectionPreset.Ultra;
                ReflectionsText.text = "Ultra";
                break;
            case 7:
                Reflections.preset.value = ScreenSpaceReflectionPreset.Overkill;
                ReflectionsText.text = "Why?";
                break;
            // Levels outside 0 to 7 fall back to Lower and leave the label as it was.
            default:
                Reflections.preset.value = ScreenSpaceReflectionPreset.Lower;
                break;
        }
    }

    public void AliasSliderOnChange(float value)
    {
        int level = (int)value;
        // These must come first: each stores 1 or 0 and applies level 0 (a change of the toggle
        // runs AliasToggleBtn again), and the next two lines replace both.
        AliasToggleBtn(level > 0);
        AliasEnableToggle.isOn = level > 0;
        PlayerPrefs.SetInt("PP_Alias_Quality", (int)value);
        AliasController.ChangeAlias(level);

        // Levels above 6 or below 0 leave the label unchanged, though the level is still saved and
        // passed to AliasController.
        switch (level)
        {
            default:
                break;
            case 0:
                AliasText.text = "Off";
                break;
            case 1:
                AliasText.text = "FXAA Low";
                break;
            case 2:
                AliasText.text = "FXAA Med";
                break;
            case 3:
                AliasText.text = "SMAA Low";
                break;
            case 4:
                AliasText.text = "SMAA Med";
                break;
            case 5:
                AliasText.text = "SMAA High";
                break;
            case 6:
                AliasText.text = "TAA Ultra";
                break;
        }
    }

    #endregion
}
