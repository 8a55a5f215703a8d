/*
 * Exercises the in-level pause menu, the HUD, photo mode and hint signs by building each stage
 * object by hand in code, then driving keys, buttons and axes through EngineHost and checking UI
 * state, time scale and cursor state. Inactive creates a component on an inactive object and Fill
 * gives its UI fields objects, so wiring finishes before the object is switched on. MakePlayer and
 * MakeScene hold the built objects in the instance fields that the tests read. MakeInput must run
 * before MakeScene wherever labels or hints need input names turned into sprite tags.
 */
using System.IO;
using System.Reflection;
using Luminosity.IO;
using Luminosity.IO.Examples;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J30 the pause menu and HUD, J31 photo mode, J35 hint signs.</summary>
    public class PauseTests : GameTest
    {
        PlayerBhysics player;
        HedgeCamera mainCamera;
        PhotoMode photo;
        PauseController pause;
        MainMenu menu;
        GameObject mainPage;
        EventSystem events;

        // The inspector's references: every UI text, image, toggle and slider field gets its own.
        static T Fill<T>(T target) where T : Component
        {
            // Reads the fields through typeof(T), not target.GetType(), so only fields visible on
            // the static type are filled; all other fields keep their values.
            foreach (FieldInfo f in typeof(T).GetFields(Any))
            {
                // Only these four UI types are filled; GameObject, PostProcessVolume and other
                // references are assigned by the caller afterwards.
                if (f.FieldType == typeof(TextMeshProUGUI) || f.FieldType == typeof(Image) || f.FieldType == typeof(Toggle) || f.FieldType == typeof(Slider))
                {
                    // Each object is named after its field, so every field gets its own separate
                    // component and no two share one.
                    f.SetValue(target, new GameObject(f.Name).AddComponent(f.FieldType));
                }
            }
            // Returns the same instance, so calls can be chained, as in Fill(Inactive<...>(...)).
            return target;
        }

        static NotificationSystem Notes()
        {
            // The component is built while its object is inactive and switched on only after both
            // panels are set, so its startup code already sees them.
            NotificationSystem notes = Fill(Inactive<NotificationSystem>("Notifications"));
            notes.NotificationPanel = new GameObject("NotificationPanel");
            notes.HintPanel = new GameObject("HintPanel");
            notes.gameObject.SetActive(true);
            return notes;
        }

        static T Inactive<T>(string name) where T : Component
        {
            // Starting inactive holds off the component's Awake and OnEnable until the caller has
            // wired its fields and activates the object.
            var go = new GameObject(name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        static void Bind(ControlScheme scheme, string action, string control, KeyCode key = KeyCode.None)
        {
            // Each call adds one action with exactly one binding; the key defaults to None, so a
            // stick-only action such as Vertical carries only its control name.
            var a = new InputAction { Name = action };
            a.Bindings.Add(new InputBinding { Control = control, Positive = key });
            scheme.Actions.Add(a);
        }

        // Player one's scheme: A-Jump on the space key, Vertical on a stick; the rest unbound.
        static void MakeInput()
        {
            var scheme = new ControlScheme { Name = "Keyboard" };
            // Control is null here, so the Space key is the only input this action names; the
            // photo labels and hint text expect a Space sprite for it.
            Bind(scheme, "A-Jump", null, KeyCode.Space);
            // No key is given, so "Joy Y" is what turns into the sprite tag in the photo-mode
            // movement label.
            Bind(scheme, "Vertical", "Joy Y");
            Make<InputManager>().ControlSchemes.Add(scheme);
        }

        static void Press(string button)
        {
            // The button is held for exactly one frame, then released, so a single press is seen
            // once.
            EngineHost.SetButton(button, true);
            Frames(1);
            EngineHost.SetButton(button, false);
        }

        static void Press(params KeyCode[] keys)
        {
            // All keys go down together and come up together, so chords such as LeftAlt+G count as
            // one press.
            foreach (KeyCode k in keys) EngineHost.SetKey(k, true);
            Frames(1);
            foreach (KeyCode k in keys) EngineHost.SetKey(k, false);
        }

        void MakePlayer()
        {
            var body = new GameObject("Player");
            body.transform.position = new Vector3(0f, 0f, 10f);
            // Gravity is off so the body stays at z = 10 in front of the camera instead of falling
            // during the frames the tests run.
            body.AddComponent<Rigidbody>().useGravity = false;
            player = body.AddComponent<PlayerBhysics>();
            mainCamera = Make<HedgeCamera>("MainCamera");
            mainCamera.gameObject.AddComponent<Camera>();
            // The photo camera must start from this point (0, 2, 0); the photo-mode test checks
            // that it starts exactly here after it is detached.
            mainCamera.transform.position = new Vector3(0f, 2f, 0f);
            player.Resources.MainCamera = mainCamera;
        }

        // A stage's pause canvas, HUD and photo camera, as the level scene holds them.
        void MakeScene(bool withPlayer = true)
        {
            MakePlayer();
            var photoObject = new GameObject("PhotoCamera");
            // The photo camera is a child of the main camera, and it is switched off until photo
            // mode starts; leaving photo mode must put it back under this parent.
            photoObject.transform.SetParent(mainCamera.transform);
            photoObject.SetActive(false);
            photoObject.AddComponent<Camera>();
            // A one-second clip gives the shutter sound something to play; the photo test checks
            // isPlaying after a shot.
            photoObject.AddComponent<AudioSource>().clip = new AudioClip("Snap", 1f);
            photo = photoObject.AddComponent<PhotoMode>();
            player.Resources.PhotoCamera = photo;
            player.Resources.HomingIcon = new GameObject("HomingIcon").transform;
            events = Make<EventSystem>();

            // The pause controller stays inactive until the last line of this method, so its
            // startup runs only once every reference below is in place.
            pause = Inactive<PauseController>("Pause");
            Fill(pause);
            pause.PauseUI = new GameObject("PauseUI");
            pause.GameUI = new GameObject("GameUI");
            pause.CameraDetailsUI = Fill(Inactive<PhotoCameraUI>("CameraDetails")).gameObject;
            menu = Make<MainMenu>();
            MenuPage main = Inactive<MenuPage>("MainPage");
            main.ID = "MainMenu";
            MenuPage options = Inactive<MenuPage>("OptionsPage");
            options.ID = "Options";
            // Page IDs "MainMenu" and "Options" are the names the tests switch between with
            // ChangePage.
            menu.m_pages = new[] { main, options };
            mainPage = main.gameObject;
            pause.MenuSelecter = menu;
            pause.RaceUI = Make<RaceUiControl>();
            pause.cameraUI = Fill(Make<CameraUIController>());
            pause.postprocesses = Fill(Inactive<PP_changer>("Graphics"));
            pause.postprocesses.volume = Make<PostProcessVolume>();
            var profile = ScriptableObject.CreateInstance<PostProcessProfile>();
            // One profile holds bloom, motion blur, ambient occlusion and reflection settings; the
            // graphics changer is given this one volume.
            profile.AddSettings<Bloom>();
            profile.AddSettings<MotionBlur>();
            profile.AddSettings<AmbientOcclusion>();
            profile.AddSettings<ScreenSpaceReflections>();
            pause.postprocesses.volume.profile = profile;
            // With withPlayer false, the player object exists but is switched off, so the HUD and
            // pause have no live player to read.
            player.gameObject.SetActive(withPlayer);
            pause.gameObject.SetActive(true);
        }

        /// <summary>
        /// Looks up the named TextMeshProUGUI field on the pause controller and returns its current
        /// text.
        /// </summary>
        string Hud(string field) => Get<TextMeshProUGUI>(pause, field).text;

        // J30

        [Fact]
        public void HudShowsTheStageAndStartPausesUntilPressedAgain()
        {
            // The test sets the values the HUD reads, lets two frames run and checks the formatted
            // text.
            MakeScene();
            LevelProgressControl.GameTimer = 125.4f;
            player.p_rigidbody.velocity = new Vector3(0f, 0f, 7.6f);
            Frames(2);
            // 125.4 s gives 2 min, 5 s and .4 s, formatted as minutes, seconds and three-digit
            // milliseconds: "02:05.400".
            Assert.Equal("02:05.400", Hud("timerText"));
            // A speed of 7.6 is rounded to 8 and padded to three digits.
            Assert.Equal("008", Hud("speedText"));
            Assert.Equal("000", Hud("RingsCounter"));
            Assert.Equal("3", Hud("lifeCounter"));
            Assert.False(pause.RaceUI.gameObject.activeSelf);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

            // The first Start opens the pause UI and sets time scale to 0, yet the cursor stays
            // locked until the mouse moves.
            Press("Start");
            Assert.True(pause.PauseUI.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(mainPage.activeSelf);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
            EngineHost.SetAxis("Mouse X", 2f);
            Frames(1);
            EngineHost.SetAxis("Mouse X", 0f);
            // One frame of mouse movement on "Mouse X" is what unlocks and shows the cursor while
            // paused.
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            Assert.True(Cursor.visible);

            // The menu leaves the main page before unpausing, so the test can check that the page
            // history gets cleared.
            menu.ChangePage("Options");
            Press("Start");
            // Closing is delayed: the pause UI is still up 0.1 s after the second Start and gone
            // by 0.2 s, when time scale returns to 1 and the cursor is locked and hidden again.
            EngineHost.RunFor(0.1f);
            Assert.True(pause.PauseUI.activeSelf);
            EngineHost.RunFor(0.1f);
            Assert.False(pause.PauseUI.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(menu.m_previousPages);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
            Assert.False(Cursor.visible);
        }

        [Fact]
        public void EscapeAlwaysCountsStartOnlyWithTheEventSystemAndCanPauseOnlyBlocksPausing()
        {
            MakeScene();
            Frames(1);
            // With the event system off, the Start button does nothing, while Escape still opens
            // the pause menu.
            events.enabled = false;
            Press("Start");
            Assert.False(pause.PauseUI.activeSelf);
            Press(KeyCode.Escape);
            Assert.True(pause.PauseUI.activeSelf);

            // CanPause false still lets the open menu close on Escape (gone after 0.2 s), but a
            // further Escape does not pause again and time scale stays 1.
            pause.CanPause = false;
            Press(KeyCode.Escape);
            EngineHost.RunFor(0.2f);
            Assert.False(pause.PauseUI.activeSelf);
            Press(KeyCode.Escape);
            Assert.False(pause.PauseUI.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void AStageWithNoPlayerStillPausesOnEscape()
        {
            // Escape is checked without an active player, so pausing must not depend on reading
            // player data.
            MakeScene(false);
            Press(KeyCode.Escape);
            Assert.True(pause.PauseUI.activeSelf);
        }

        [Fact]
        public void RingCounterFlashesOnRealTimeWhileEmptyAndTurnsWhiteWithRings()
        {
            MakeScene();
            TextMeshProUGUI rings = Get<TextMeshProUGUI>(pause, "RingsCounter");
            // Three frames of 0.1 s each with zero rings leave the counter red.
            Frames(3, 0.1f);
            Assert.Equal(Color.red, rings.color);
            // The game is now paused, so the colour can change only if the flash runs on real
            // time: it is still red after 0.5 s and white after 0.6 s.
            pause.PauseToggle();
            Frames(2, 0.1f);
            Assert.Equal(Color.red, rings.color);
            Frames(1, 0.1f);
            Assert.Equal(Color.white, rings.color);
            Frames(3, 0.1f);
            // Once rings are above zero, the counter stays white and shows the count padded to
            // three digits, "004".
            Objects_Interaction.RingAmount = 4;
            Frames(1);
            Assert.Equal(Color.white, rings.color);
            Assert.Equal("004", rings.text);
        }

        [Fact]
        public void AltGTogglesTheHudAndClearsTheHint()
        {
            MakeScene();
            NotificationSystem notes = Notes();
            Frames(1);
            // A hint is shown first so the test can check that hiding the HUD also hides the hint
            // panel.
            NotificationSystem.Showhint("Tip", "Jump", 5f, true, true);
            // G by itself does nothing; only the LeftAlt+G chord toggles the game UI, and a second
            // chord turns it back on.
            Press(KeyCode.G);
            Assert.True(pause.GameUI.activeSelf);
            Press(KeyCode.LeftAlt, KeyCode.G);
            Assert.False(pause.GameUI.activeSelf);
            Assert.False(notes.HintPanel.activeSelf);
            Press(KeyCode.LeftAlt, KeyCode.G);
            Assert.True(pause.GameUI.activeSelf);
        }

        [Fact]
        public void CameraToastFadesAutoOutButKeepsFreeEvenRightAfterAnAuto()
        {
            MakeScene();
            Image toast = Get<Image>(pause.cameraUI, "CameraUI");
            TextMeshProUGUI label = Get<TextMeshProUGUI>(pause.cameraUI, "CamText");
            // The "Auto" toast fades in: alpha is between 0.3 and 0.6 at 0.1 s, above 0.9 at 0.4
            // s, and almost 0 after 4.4 s.
            EngineHost.RunFor(0.1f);
            Assert.Equal("Auto", label.text);
            Assert.InRange(toast.color.a, 0.3f, 0.6f);
            EngineHost.RunFor(0.3f);
            Assert.True(toast.color.a > 0.9f);
            EngineHost.RunFor(4f);
            Assert.True(toast.color.a < 0.02f);

            // The mode is switched to Auto and then, after 0.1 s, to Free; five seconds later the
            // Free toast is still fully shown and the label's colour matches the image's.
            pause.ChangeCameraModeUI(false);
            EngineHost.RunFor(0.1f);
            pause.ChangeCameraModeUI(true);
            EngineHost.RunFor(5f);
            Assert.Equal("Free", label.text);
            Assert.True(toast.color.a > 0.9f);
            Assert.Equal(toast.color, label.color);
        }

        // J31

        [Fact]
        public void PhotoModeFliesOnRealTimeTakesAShotAndGoesBack()
        {
            // The input scheme comes before the scene so the photo-mode labels can look up the
            // bound controls when photo mode starts.
            MakeInput();
            MakeScene();
            Frames(1);
            Press("Start");
            // Photo mode is entered from the pause menu: the photo camera turns on and both the
            // pause UI and the game UI are hidden.
            pause.CameraToogle();
            Assert.True(photo.gameObject.activeSelf);
            Assert.False(pause.PauseUI.activeSelf);
            Assert.False(pause.GameUI.activeSelf);
            PhotoCameraUI labels = pause.CameraDetailsUI.GetComponent<PhotoCameraUI>();
            Assert.True(labels.gameObject.activeSelf);
            // Each label shows the bound control as a sprite tag; Exit has no binding in this
            // scheme, so it shows the plain action word "Start".
            Assert.Equal("<sprite name=\"Joy Y\"> Move", labels.Movement.text);
            Assert.Equal("<sprite name=\"Space\"> Up", labels.up.text);
            Assert.Equal("Start Exit", labels.Exit.text);
            // On entry, the camera is detached from the main camera and keeps the main camera's
            // position, a forward facing and a 65° field of view.
            Assert.Null(photo.transform.parent);
            Assert.Equal(new Vector3(0f, 2f, 0f), photo.transform.position);
            Assert.True(Vector3.Distance(Vector3.forward, photo.transform.forward) < 1e-4f);
            Assert.Equal(65f, photo.GetComponent<Camera>().fieldOfView);

            // Time scale stays 0 the whole while, so the sideways move (x of 5 to 40 after 1 s)
            // and the field-of-view change from 65° to about 75° must run on real time.
            EngineHost.SetAxis("Horizontal", 1f);
            EngineHost.SetButton("B-Bounce", true);
            EngineHost.RunFor(1f);
            EngineHost.SetAxis("Horizontal", 0f);
            EngineHost.SetButton("B-Bounce", false);
            Assert.InRange(photo.transform.position.x, 5f, 40f);
            Assert.InRange(photo.GetComponent<Camera>().fieldOfView, 74.9f, 75.1f);
            Assert.Equal(0f, Time.timeScale);

            // Select writes exactly one PNG into the Screenshots folder under DataFolder and plays
            // the shutter clip.
            Press("Select");
            Assert.Single(Directory.GetFiles(Path.Combine(DataFolder, "Screenshots"), "*.png"));
            Assert.True(photo.GetComponent<AudioSource>().isPlaying);
            // R3 hides the control labels and the homing icon, so they stay out of the picture.
            Press("R3-CenterCamera");
            Assert.False(labels.gameObject.activeSelf);
            Assert.False(player.Resources.HomingIcon.gameObject.activeSelf);

            // Start leaves photo mode: the camera goes back under the main camera with identity
            // rotation, the pause and game UI and the homing icon come back, and the game stays
            // paused.
            Press("Start");
            Frames(1);
            Assert.False(photo.gameObject.activeSelf);
            Assert.Same(mainCamera.transform, photo.transform.parent);
            Assert.Equal(Quaternion.identity, photo.transform.rotation);
            Assert.True(pause.PauseUI.activeSelf);
            Assert.True(pause.GameUI.activeSelf);
            Assert.True(player.Resources.HomingIcon.gameObject.activeSelf);
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void PhotoCameraStopsShortOfAWall()
        {
            MakeScene();
            var wall = new GameObject("Wall");
            // The wall is 1 unit deep at z = 4, so its near face is at z = 3.5.
            wall.transform.position = new Vector3(0f, 2f, 4f);
            wall.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
            Frames(1);
            // Photo mode is started from the static entry point without pausing first; Vertical is
            // held at -1 for 180 frames.
            PauseController.ToogleCam();
            EngineHost.SetAxis("Vertical", -1f);
            float nearest = 0f;
            for (int i = 0; i < 180; i++)
            {
                Frames(1);
                nearest = Mathf.Max(nearest, photo.transform.position.z);
            }
            // The largest z the camera reaches must stay between 1 and 3.2, which is at least 0.3
            // short of the wall's near face at 3.5.
            Assert.InRange(nearest, 1f, 3.5f - 0.3f);
        }

        // J35

        [Fact]
        public void TouchingAHintShowsItWithInputImagesAndTurnsItOffForItsDelay()
        {
            MakeInput();
            MakePlayer();
            // The player needs its own collider and the interaction component for the hint's
            // trigger sphere to pick up the contact.
            player.gameObject.AddComponent<CapsuleCollider>();
            player.gameObject.AddComponent<Objects_Interaction>();
            NotificationSystem notes = Notes();

            Hint hint = Inactive<Hint>("Hint");
            SphereCollider trigger = hint.gameObject.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            AudioSource sound = hint.gameObject.AddComponent<AudioSource>();
            sound.clip = new AudioClip("Hint", 1f);
            // The hint's private fields are set by name before the object is activated, so its
            // startup code sees them already in place.
            Set(hint, "Title", "Jumping");
            Set(hint, "Text", "Press A-Jump, then A-Jump again");
            Set(hint, "trigger", trigger);
            Set(hint, "hintSound", sound);
            Set(hint, "Iner", new GameObject("Iner").transform);
            Set(hint, "Outer", new GameObject("Outer").transform);
            // The player starts at z = 10, outside the trigger sphere at the origin, so no hint
            // shows during these first two frames.
            hint.gameObject.SetActive(true);
            Frames(2);
            Assert.False(notes.HintPanel.activeSelf);

            // Moving to z = 0.5 puts the player inside the trigger.
            player.transform.position = new Vector3(0f, 0f, 0.5f);
            Frames(2);
            Assert.True(notes.HintPanel.activeSelf);
            Assert.Equal("Jumping", notes.HintTitle.text);
            // Each "A-Jump" in the text is replaced by the sprite tag of its bound key, Space.
            Assert.Equal("Press <sprite name=\"Space\">, then <sprite name=\"Space\"> again", notes.HintText.text);
            Assert.True(sound.isPlaying);
            // The trigger turns off when the hint fires; it is still off 3.9 s later, and back on
            // 0.2 s after the player has left.
            Assert.False(trigger.enabled);
            EngineHost.RunFor(3.9f);
            Assert.False(trigger.enabled);
            player.transform.position = new Vector3(0f, 0f, 5f);
            EngineHost.RunFor(0.2f);
            Assert.True(trigger.enabled);
        }
    }
}
