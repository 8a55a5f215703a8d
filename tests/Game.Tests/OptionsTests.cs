/*
 * Exercises the options pages' scripts. Each helper builds a page script on an inactive object,
 * assigns its sliders, toggles and texts, and hooks every control's onValueChanged to the script's
 * handler before activating it, so the first asserts see the values the script sets up on start.
 * Tests then change controls through value or isOn, which fires those handlers. They check what
 * reaches the mixers, the post-processing profile and layer, the cameras, the player and the input
 * bindings, and which PlayerPrefs keys are written. AliasController's static ChangeAlias and
 * ChangeViewDistance are expected to act only on layers and cameras held by a live controller.
 */
using Luminosity.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J19 volume, J20 post-processing and player effects, J21 anti-aliasing and view distance, J22 display, J23 camera, J24 input tuning.</summary>
    public class OptionsTests : GameTest
    {
        static Slider NewSlider(float min, float max, UnityAction<float> handler, GameObject go = null)
        {
            // The listener is added only after the range is set, so any value change caused by
            // setting the range never reaches the handler. An optional go puts the slider on an
            // existing object.
            Slider slider = (go ?? new GameObject("Slider")).AddComponent<Slider>();
            slider.maxValue = max;
            slider.minValue = min;
            if (handler != null) slider.onValueChanged.AddListener(handler);
            return slider;
        }

        static Toggle NewToggle(UnityAction<bool> handler)
        {
            Toggle toggle = Make<Toggle>();
            // The handler is attached before the toggle's owner wakes, so isOn changes made at
            // start-up reach it.
            toggle.onValueChanged.AddListener(handler);
            return toggle;
        }

        static TextMeshProUGUI Text()
        {
            return Make<TextMeshProUGUI>();
        }

        // The object starts inactive, so the fields are set before Awake and OnEnable, as a scene's are.
        static T Inactive<T>(out GameObject go) where T : Component
        {
            go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        // J19

        static AudioSlider MakeVolume(string key, AudioMixer mixer)
        {
            var go = new GameObject(key);
            // The slider is made without a handler because Onchange belongs to the AudioSlider,
            // which must be added first. 0.0001 is the lowest value it can hold, so a later 0 is
            // clamped to it.
            Slider slider = NewSlider(0.0001f, 1f, null, go);
            AudioSlider volume = go.AddComponent<AudioSlider>();
            volume.MixerName = key;
            volume.Mixer = mixer;
            volume.info = Text();
            slider.onValueChanged.AddListener(volume.Onchange);
            return volume;
        }

        static float Db(AudioMixer mixer)
        {
            // Reads the mixer's exposed "Volume" parameter; the bool that GetFloat returns is
            // ignored.
            mixer.GetFloat("Volume", out float db);
            return db;
        }

        [Fact]
        public void VolumeSliderStoresDecibelsAndShowsOffAtTheMinimum()
        {
            var mixer = new AudioMixer();
            AudioSlider volume = MakeVolume("Music_Volume", mixer);
            Frames(1);
            Slider slider = volume.GetComponent<Slider>();
            // With no stored key, the slider starts at 1, shown as "100".
            Assert.Equal(1f, slider.value);
            Assert.Equal("100", volume.info.text);

            // 0.5 gives 20·log10(0.5) ≈ -6.02 dB in the mixer, while the pref keeps the raw 0.5.
            // The label is the percentage padded to three digits, "050".
            slider.value = 0.5f;
            Assert.Equal(-6.02f, Db(mixer), 2);
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("Music_Volume"));
            Assert.Equal("050", volume.info.text);

            // 0 is clamped to the 0.0001 minimum, which the same formula would turn into -80 dB,
            // but -200 dB and the label "Off" are expected instead.
            slider.value = 0f;
            Assert.Equal(-200f, Db(mixer));
            Assert.Equal("Off", volume.info.text);
        }

        [Fact]
        public void StoredVolumeIsAppliedOnStartIncludingOff()
        {
            // One key holds a linear value and the other the -200 Off value, so both forms are
            // read back on start. 0.25 gives 20·log10(0.25) ≈ -12.04 dB and the label "025".
            PlayerPrefs.SetFloat("SFX_Volume", 0.25f);
            PlayerPrefs.SetFloat("Voices_Volume", -200f);
            AudioMixer sfxMixer = new AudioMixer(), voiceMixer = new AudioMixer();
            AudioSlider sfx = MakeVolume("SFX_Volume", sfxMixer);
            AudioSlider voices = MakeVolume("Voices_Volume", voiceMixer);
            Frames(1);
            Assert.Equal(-12.04f, Db(sfxMixer), 2);
            Assert.Equal("025", sfx.info.text);
            Assert.Equal(-200f, Db(voiceMixer));
            Assert.Equal("Off", voices.info.text);
        }

        [Fact]
        public void PreviewSoundRestartsAtMostOncePerCooldown()
        {
            AudioSlider volume = MakeVolume("SFX_Volume", new AudioMixer());
            // playSound lets Onchange play the AudioSource. The ten-second clip is still playing
            // at the last call, so its time shows whether it was restarted.
            volume.playSound = true;
            AudioSource sound = volume.gameObject.AddComponent<AudioSource>();
            sound.clip = new AudioClip("Ring", 10f);
            Frames(1);
            // A change one frame after start does not play. After five more frames a change does
            // play. Ten frames later a change finds the sound past 0.1 s, so it was not restarted.
            volume.Onchange(0.4f);
            Assert.False(sound.isPlaying);
            Frames(5);
            volume.Onchange(0.5f);
            Assert.True(sound.isPlaying);
            Frames(10);
            volume.Onchange(0.6f);
            Assert.True(sound.time > 0.1f);
        }

        // J20, J21

        static PostProcessLayer MakeAliasController(out Camera camera)
        {
            PostProcessLayer layer = Make<PostProcessLayer>();
            camera = Make<Camera>();
            // The arrays are filled while the controller is inactive, so the layer and camera are
            // registered when it wakes and applies saved or default settings.
            AliasController controller = Inactive<AliasController>(out GameObject go);
            controller.Layers = new[] { layer };
            controller.CamerasPlayer = new[] { camera };
            go.SetActive(true);
            return layer;
        }

        static PlayerEffects MakePlayer()
        {
            PlayerBhysics player = Make<PlayerBhysics>();
            // Effects and actions hang off the player's Resources. Later asserts reach them
            // through PlayerBhysics.MasterPlayer, which relies on this player being the master.
            PlayerEffects effects = player.Resources.Effects = Make<PlayerEffects>();
            // The body trail comes first; the toggle test checks Trails[0].
            effects.Trails = new[] { new GameObject("BodyTrail"), new GameObject("ShoesTrail") };
            effects.AfterImages = Make<AfterImageControl>();
            player.Resources.Actions = Make<ActionManager>();
            player.Resources.Actions.Action11 = Make<TrickActionControl>();
            return effects;
        }

        static PP_changer MakeGraphicsPage(PostProcessProfile profile)
        {
            PP_changer pp = Inactive<PP_changer>(out GameObject page);
            pp.volume = Make<PostProcessVolume>();
            pp.volume.profile = profile;
            // Each toggle and slider is wired to its own handler before the page wakes. Slider
            // ranges vary per effect, from 0–4 for occlusion up to 0–20 for motion blur, and the
            // alias level runs from 0 to 6.
            pp.BloomEnableToggle = NewToggle(pp.BloomToggleBtn);
            pp.motionBlurEnableToggle = NewToggle(pp.BlurToggleBtn);
            pp.ambientOcclusionEnableToggle = NewToggle(pp.OclusionToggleBtn);
            pp.ReflectionsEnableToggle = NewToggle(pp.ReflectionToggleBtn);
            pp.AliasEnableToggle = NewToggle(pp.AliasToggleBtn);
            pp.BodyTrailToggle = NewToggle(pp.TrailBodyButton);
            pp.ShoesTrailToggle = NewToggle(pp.TrailShoesButton);
            pp.ImagesTrailToggle = NewToggle(pp.TrailImagesButton);
            pp.TricksToggle = NewToggle(pp.TrickEffectsButton);
            pp.BloomIntensitySlider = NewSlider(0f, 5f, pp.BloomSliderOnChange);
            pp.motionBlurIntensitySlider = NewSlider(0f, 20f, pp.BlurSliderOnChange);
            pp.ambientOcclusionIntensitySlider = NewSlider(0f, 4f, pp.OclusionSliderOnChange);
            pp.ReflectionIntensitySlider = NewSlider(0f, 7f, pp.ReflectionSliderOnChange);
            pp.AliasSlider = NewSlider(0f, 6f, pp.AliasSliderOnChange);
            pp.BloomText = Text();
            pp.motionBlurText = Text();
            pp.ambientOcclusionText = Text();
            pp.ReflectionsText = Text();
            pp.AliasText = Text();
            // Activation runs the page's start-up with every control already in place.
            page.SetActive(true);
            return pp;
        }

        static PostProcessProfile MakeProfile(out Bloom bloom, out AmbientOcclusion ao, out ScreenSpaceReflections ssr)
        {
            var profile = ScriptableObject.CreateInstance<PostProcessProfile>();
            bloom = profile.AddSettings<Bloom>();
            // Motion blur is added but not returned, since no assert reads it.
            profile.AddSettings<MotionBlur>();
            ao = profile.AddSettings<AmbientOcclusion>();
            ssr = profile.AddSettings<ScreenSpaceReflections>();
            return profile;
        }

        [Fact]
        public void GraphicsPageAppliesDefaultsAndEffectTogglesReachThePlayer()
        {
            PostProcessLayer layer = MakeAliasController(out _);
            PlayerEffects effects = MakePlayer();
            PP_changer pp = MakeGraphicsPage(MakeProfile(out Bloom bloom, out _, out ScreenSpaceReflections ssr));
            // With no stored prefs, bloom is on at intensity 1 and shown as "1.00", motion blur
            // shows "50", and reflections use the Medium preset.
            Assert.True(bloom.enabled.value);
            Assert.Equal(1f, bloom.intensity.value);
            Assert.Equal("1.00", pp.BloomText.text);
            Assert.Equal("50", pp.motionBlurText.text);
            Assert.Equal(ScreenSpaceReflectionPreset.Medium, ssr.preset.value);
            // The alias toggle starts off: turning it on must not undo the level the slider chose.
            Assert.Equal("SMAA Low", pp.AliasText.text);
            // Level 3 is stored and selects SMAA on the registered layer.
            Assert.Equal(3, PlayerPrefs.GetInt("PP_Alias_Quality"));
            Assert.Equal(PostProcessLayer.Antialiasing.SubpixelMorphologicalAntialiasing, layer.antialiasingMode);
            // Trick effects start on for the master player's trick action.
            Assert.True(PlayerBhysics.MasterPlayer.Resources.Actions.Action11.TrickEffects);

            // Turning three player toggles off deactivates the body trail object, disables
            // after-images and stops trick effects.
            pp.BodyTrailToggle.isOn = false;
            pp.ImagesTrailToggle.isOn = false;
            pp.TricksToggle.isOn = false;
            Assert.False(effects.Trails[0].activeSelf);
            Assert.False(effects.AfterImages.enabled);
            Assert.False(PlayerBhysics.MasterPlayer.Resources.Actions.Action11.TrickEffects);
            // The default of 1 makes this assert fail if the key was never written.
            Assert.Equal(0, PlayerPrefs.GetInt("Efx_TrailBody", 1));
        }

        [Fact]
        public void EffectsSwitchedOffStayOffWhenThePageOpensAgain()
        {
            PostProcessLayer layer = MakeAliasController(out _);
            PP_changer pp = MakeGraphicsPage(MakeProfile(out Bloom bloom, out AmbientOcclusion ao, out ScreenSpaceReflections ssr));
            // A zeroed slider counts as off for bloom and occlusion, while reflections and
            // anti-aliasing use their toggles.
            pp.BloomIntensitySlider.value = 0f;
            pp.ambientOcclusionIntensitySlider.value = 0f;
            pp.ReflectionsEnableToggle.isOn = false;
            pp.AliasEnableToggle.isOn = false;

            // Disabling and re-enabling reruns the page's OnDisable and OnEnable, which must not
            // switch the effects back on.
            pp.gameObject.SetActive(false);
            pp.gameObject.SetActive(true);
            Assert.False(bloom.enabled.value);
            // Bloom's label is a lowercase "off", while reflections and anti-aliasing use "Off".
            Assert.Equal("off", pp.BloomText.text);
            Assert.False(ao.enabled.value);
            Assert.False(ssr.enabled.value);
            Assert.Equal("Off", pp.ReflectionsText.text);
            Assert.Equal("Off", pp.AliasText.text);
            Assert.Equal(PostProcessLayer.Antialiasing.None, layer.antialiasingMode);
        }

        [Fact]
        public void ChangeAliasSetsRegisteredLayersAndViewDistanceRegisteredCameras()
        {
            PostProcessLayer layer = MakeAliasController(out Camera camera);
            // With no saved settings, the controller starts at SMAA with Low quality and an 8000
            // far clip plane.
            Assert.Equal(SubpixelMorphologicalAntialiasing.Quality.Low, layer.subpixelMorphologicalAntialiasing.quality);
            Assert.Equal(8000f, camera.farClipPlane);
            // 1 gives FXAA in fast mode, 6 gives TAA with a 0.75 jitter spread, and 7, above the
            // alias slider's 0–6 range, gives no anti-aliasing.
            AliasController.ChangeAlias(1);
            Assert.Equal(PostProcessLayer.Antialiasing.FastApproximateAntialiasing, layer.antialiasingMode);
            Assert.True(layer.fastApproximateAntialiasing.fastMode);
            AliasController.ChangeAlias(6);
            Assert.Equal(PostProcessLayer.Antialiasing.TemporalAntialiasing, layer.antialiasingMode);
            Assert.Equal(0.75f, layer.temporalAntialiasing.jitterSpread);
            AliasController.ChangeAlias(7);
            Assert.Equal(PostProcessLayer.Antialiasing.None, layer.antialiasingMode);

            ViewDistanceChanger changer = Inactive<ViewDistanceChanger>(out GameObject page);
            Slider slider = NewSlider(1f, 20f, changer.onValueChange);
            // The slider and label are private fields, set by name before the page wakes.
            Set(changer, "vDSlider", slider);
            Set(changer, "visualValue", Text());
            page.SetActive(true);
            // The 1–20 slider counts in thousands. It starts at 8 for the default 8000, and 12
            // writes 12000 both to the pref and to the registered camera's far plane.
            Assert.Equal(8f, slider.value);
            slider.value = 12f;
            Assert.Equal(12000f, PlayerPrefs.GetFloat("ViewDistance"));
            Assert.Equal(12000f, camera.farClipPlane);
        }

        [Fact]
        public void SavedAliasAndDistanceApplyWhenALevelLoadsAndDestroyedOnesAreLetGo()
        {
            // The prefs are saved before the controller is built, so its wake-up applies them
            // instead of the defaults.
            PlayerPrefs.SetInt("PP_Alias_Quality", 6);
            PlayerPrefs.SetFloat("ViewDistance", 5000f);
            PostProcessLayer layer = MakeAliasController(out Camera camera);
            Assert.Equal(PostProcessLayer.Antialiasing.TemporalAntialiasing, layer.antialiasingMode);
            Assert.Equal(5000f, camera.farClipPlane);

            Object.Destroy(Object.FindObjectOfType<AliasController>().gameObject);
            // Destroy takes effect at the end of the frame, so one frame passes before the static
            // calls. After that they leave the old layer and camera unchanged.
            Frames(1);
            AliasController.ChangeAlias(1);
            AliasController.ChangeViewDistance(100f);
            Assert.Equal(PostProcessLayer.Antialiasing.TemporalAntialiasing, layer.antialiasingMode);
            Assert.Equal(5000f, camera.farClipPlane);
        }

        // J22

        [Fact]
        public void ApplyResSetsResolutionFullScreenQualityAndVsync()
        {
            ResolutionChanger display = Inactive<ResolutionChanger>(out GameObject page);
            // Every label, dropdown and toggle is assigned before the page wakes and fills them.
            display.CurrentQual = Text();
            display.CurrentRes = Text();
            display.CurrentFullscreen = Text();
            display.CurrentVsync = Text();
            display.QualityDropDownMenu = Make<Dropdown>();
            display.ResolutionDropDownMenu = Make<Dropdown>();
            display.Fullscreen = Make<Toggle>();
            display.Vsync = Make<Toggle>();
            page.SetActive(true);
            Frames(1);
            // After a frame the resolution dropdown sits at entry 1, and the quality dropdown
            // lists QualitySettings.names in order.
            Assert.Equal(1, display.ResolutionDropDownMenu.value);
            Assert.Equal(QualitySettings.names, display.QualityDropDownMenu.options.ConvertAll(o => o.text));

            // Entry 0 is expected to be 1280 x 720 at 60 Hz. The controls are changed first and
            // ApplyRes is then called once.
            display.ResolutionDropDownMenu.value = 0;
            display.QualityDropDownMenu.value = 2;
            display.Fullscreen.isOn = false;
            display.Vsync.isOn = false;
            display.ApplyRes();
            // ApplyRes applies the resolution, windowed mode, quality level 2 and a vSyncCount of
            // 0, and rewrites the labels, with "No" for vsync.
            Assert.Equal(1280, Screen.currentResolution.width);
            Assert.False(Screen.fullScreen);
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Equal(0, QualitySettings.vSyncCount);
            Assert.Equal("1280 x 720 @ 60Hz", display.CurrentRes.text);
            Assert.Equal(QualitySettings.names[2], display.CurrentQual.text);
            Assert.Equal("No", display.CurrentVsync.text);
        }

        // J23

        static GameOptions MakeCameraPage()
        {
            GameOptions options = Inactive<GameOptions>(out GameObject page);
            // Ranges: center speed 0–30, distance 0.5–2 as a factor, field of view 60–110 degrees.
            options.CameraCenterSpeed = NewSlider(0f, 30f, options.CameraSpeedChange);
            options.CameraDistance = NewSlider(0.5f, 2f, options.CameraDistanceChange);
            options.CameraFov = NewSlider(60f, 110f, options.CameraFovChange);
            options.CCSpeedValueText = Text();
            options.CCDistValueText = Text();
            options.CCFovValueText = Text();
            page.SetActive(true);
            return options;
        }

        [Fact]
        public void CameraSlidersReachTheHedgeCamera()
        {
            HedgeCamera hedge = Make<HedgeCamera>();
            Camera camera = hedge.gameObject.AddComponent<Camera>();
            hedge.CameraStats = ScriptableObject.CreateInstance<CameraStats>();
            // Base distances 4 and 8 are what the distance slider scales.
            hedge.CameraStats.CameraDistaceBottom = 4f;
            hedge.CameraStats.CameraDistanceTop = 8f;
            MakePlayer();
            // The page reaches the camera through the master player's MainCamera, so that
            // reference is set before the page wakes.
            PlayerBhysics.MasterPlayer.Resources.MainCamera = hedge;

            GameOptions options = MakeCameraPage();
            // The defaults show a 100 m/s lock speed, which is slider 10, and a field of view of
            // 85, "85.0" with one decimal.
            Assert.Equal("100 m/s", options.CCSpeedValueText.text);
            Assert.Equal(100f, hedge.LockCamAtHighSpeed);
            Assert.Equal("85.0", options.CCFovValueText.text);
            Assert.Equal(85f, camera.fieldOfView);

            // Worked values: a center speed of 12 is stored and applied as 120, ten times the
            // slider. Distance 1.5 scales 4 and 8 to 6 and 12. A field of view of 70 goes straight
            // to the Camera.
            options.CameraCenterSpeed.value = 12f;
            options.CameraDistance.value = 1.5f;
            options.CameraFov.value = 70f;
            Assert.Equal(120f, PlayerPrefs.GetFloat("CameraLockSpeed"));
            Assert.Equal(120f, hedge.LockCamAtHighSpeed);
            Assert.Equal(6f, hedge.CameraDistaceBottom);
            Assert.Equal(12f, hedge.CameraDistanceTop);
            Assert.Equal(70f, camera.fieldOfView);
        }

        // J24

        static InputAction AddStick(ControlScheme scheme, string name, string axis)
        {
            var action = new InputAction { Name = name };
            // Each stick has a single binding on the given axis with a 0.2 dead zone.
            action.Bindings.Add(new InputBinding { Control = axis, DeadZone = 0.2f });
            scheme.Actions.Add(action);
            return action;
        }

        static Slider MakeInputSlider(SliderInputChanger.ChangeType type, float multiplier, params string[] actions)
        {
            SliderInputChanger changer = Inactive<SliderInputChanger>(out GameObject go);
            changer.m_ChangeType = type;
            changer.ValueMultiplier = multiplier;
            changer.info = Text();
            // The scheme and action names are private fields set by name. The actions go in as an
            // array, so one slider can drive several actions.
            Set(changer, "m_controlSchemeName", "Gamepad");
            Set(changer, "m_inputActionName", actions);
            // The 0–4 slider is added last on the changer's own inactive object. ValueMultiplier
            // scales between the slider value and the setting.
            NewSlider(0f, 4f, changer.OnChange, go);
            go.SetActive(true);
            return go.GetComponent<Slider>();
        }

        [Fact]
        public void DeadZoneSensitivityAndInvertChangeWhatTheActionsRead()
        {
            var manager = new GameObject("InputManager");
            var scheme = new ControlScheme { Name = "Gamepad" };
            InputAction horizontal = AddStick(scheme, "Horizontal", "Joy X");
            InputAction vertical = AddStick(scheme, "Vertical", "Joy Y");
            // The Gamepad scheme is registered with InputManager, with the singleton and gamepad
            // adapter on the same object.
            manager.AddComponent<InputManager>().ControlSchemes.Add(scheme);
            manager.AddComponent<IManagerSingleton>();
            GenericGamepadStateAdapter adapter = manager.AddComponent<GenericGamepadStateAdapter>();

            // With multiplier 0.5, the 0.2 dead zone reads back as slider 0.4, and slider 0.6
            // writes 0.3 to both actions, shown as "0.30". A sensitivity slider at 4 gives 2, on
            // Horizontal only.
            Slider deadZone = MakeInputSlider(SliderInputChanger.ChangeType.DeadZone, 0.5f, "Horizontal", "Vertical");
            Assert.Equal(0.4f, deadZone.value, 4);
            deadZone.value = 0.6f;
            Assert.Equal(0.3f, vertical.Bindings[0].DeadZone, 4);
            Assert.Equal("0.30", deadZone.GetComponent<SliderInputChanger>().info.text);
            MakeInputSlider(SliderInputChanger.ChangeType.Value, 0.5f, "Horizontal").value = 4f;
            Assert.Equal(2f, horizontal.Bindings[0].Sensitivity);

            // The invert toggle uses the same private name fields and is switched on after its
            // object wakes.
            InvertToogleScript invert = Inactive<InvertToogleScript>(out GameObject go);
            Toggle toggle = go.AddComponent<Toggle>();
            Set(invert, "m_controlSchemeName", "Gamepad");
            Set(invert, "m_inputActionName", "Horizontal");
            toggle.onValueChanged.AddListener(invert.OnToogle);
            go.SetActive(true);
            toggle.isOn = true;

            // Joy X at 0.5 with sensitivity 2, inverted, is expected to read -1 on Horizontal. Joy
            // Y at 0.25 is under Vertical's 0.3 dead zone, so Vertical reads 0 while the raw axis
            // still reads 0.25.
            EngineHost.SetAxis("Joy X", 0.5f);
            EngineHost.SetAxis("Joy Y", 0.25f);
            Assert.Equal(-1f, InputManager.GetAxis("Horizontal"));
            Assert.Equal(0f, InputManager.GetAxis("Vertical"));
            Assert.Equal(0.25f, InputManager.GetAxis("Joy Y"));

            PS4Compat compat = Make<PS4Compat>();
            compat.PS4 = ScriptableObject.CreateInstance<GenericGamepadProfile>();
            compat.Generic = ScriptableObject.CreateInstance<GenericGamepadProfile>();
            // ChangeValue switches the first gamepad's profile in the adapter between the PS4 and
            // Generic fields.
            compat.ChangeValue(true);
            Assert.Same(compat.PS4, adapter.GetProfile(GamepadIndex.GamepadOne));
            compat.ChangeValue(false);
            Assert.Same(compat.Generic, adapter.GetProfile(GamepadIndex.GamepadOne));
        }

        [Fact]
        public void SensitivitySlidersSeedTheirPrefsAndReachThePlayerAndCamera()
        {
            PlayerBinput input = Make<PlayerBinput>();
            HedgeCamera hedge = Make<HedgeCamera>();
            // The names passed here match pref keys that the menu boot writes, such as
            // CamXSpeedFloat.
            Slider movement = MakeInputSlider(SliderInputChanger.ChangeType.Sensitivity, 1f, "MovXSenstivity", "MovYSenstivity");
            Slider look = MakeInputSlider(SliderInputChanger.ChangeType.CamSensitivity, 1f, "CamXSenstivity", "CamYSenstivity");
            Slider speed = MakeInputSlider(SliderInputChanger.ChangeType.CamSpeed, 1f, "CamXSpeedFloat");
            // The speed slider starts at 0.2, the value the menu boot writes for CamXSpeedFloat.
            Assert.Equal(0.5f, look.value);
            Assert.Equal(0.2f, speed.value);

            // With multiplier 1 each value passes straight through: movement to
            // PlayerBinput.SensitivityY, look to the camera's SensitivityY, and speed to its
            // CameraSpeed.
            movement.value = 1.5f;
            look.value = 2f;
            speed.value = 0.8f;
            Assert.Equal(1.5f, input.SensitivityY);
            Assert.Equal(2f, hedge.SensitivityY);
            Assert.Equal(0.8f, hedge.CameraSpeed);
        }
    }
}
