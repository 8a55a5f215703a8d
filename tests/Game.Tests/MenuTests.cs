/*
 * Exercises the game's menu scripts in xUnit tests built on GameTest. Each test builds its objects
 * in code, moves time forward with Frames and EngineHost.RunFor, and asserts on texts, buttons,
 * PlayerPrefs, loaded scenes and static GameHandler fields. Built creates a component on an
 * inactive object so that setup runs before the object wakes. Wired fills the component's empty UI
 * fields with child controls. Menu and LevelButton combine the two to make a level-select screen
 * whose buttons point back at it. Where a test depends on static GameHandler fields or prefs, it
 * sets them before the scripts are built or stepped.
 */
using System;
using System.Linq;
using System.Reflection;
using Luminosity.IO.Examples;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;
using Level = LevelSelect.LevelName;
using Mode = GameHandler.GameMode;
using Who = GameHandler.Character;

namespace Game.Tests
{
    /// <summary>J05 loading screen, J08 boot defaults, J10 video speed, J11 level select, J12 story select, J13 legacy records, J14 carousel, J15 background, J17 helpers.</summary>
    public class MenuTests : GameTest
    {
        // Builds an object inactive, sets the scene's values on it, then wakes it.
        static T Built<T>(string name, Action<T> setup) where T : Component
        {
            var go = new GameObject(name);
            // A component added to an inactive object does not get Awake or OnEnable until
            // activation. Fields set in setup are therefore already in place when those run, and
            // the SetActive(true) below triggers them.
            go.SetActive(false);
            T script = go.AddComponent<T>();
            setup(script);
            go.SetActive(true);
            return script;
        }

        // Gives a script's empty serialized UI references (texts, images, buttons, toggles, sliders) child controls, as its scene does.
        static T Wired<T>(T script) where T : Component
        {
            // Reflection runs over typeof(T), the static type argument. Private fields declared on
            // base classes are not returned, so those fields stay null even when serialized.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                bool ui = typeof(Graphic).IsAssignableFrom(f.FieldType) || typeof(Selectable).IsAssignableFrom(f.FieldType);
                // Skips fields that are not UI graphics or selectables, are not serialized (public
                // or [SerializeField]), or already hold a value. References assigned before Wired
                // are kept, and a second call adds nothing.
                if (!ui || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(script) != null) continue;
                // Each control is a child named after its field and sits under the script's
                // transform. The loading and carousel tests rely on this when they search with
                // GetComponentsInChildren.
                var control = new GameObject(f.Name);
                control.transform.SetParent(script.transform);
                f.SetValue(script, control.AddComponent(f.FieldType));
            }
            return script;
        }

        static string[] Texts(params TMP_Text[] texts)
        {
            // Keeps argument order, so the asserts compare labels position by position against
            // their expected arrays.
            return texts.Select(t => t.text).ToArray();
        }

        static LevelSelect Menu()
        {
            // The EventSystem is made first because later tests select through
            // EventSystem.current.
            Make<EventSystem>();
            return Built<LevelSelect>("LevelSelect", s =>
            {
                // Wired runs before MenuImage is assigned, so the preview controller on its own
                // Image object replaces anything Wired placed there. The fade timings asserted in
                // the hover test are measured with ChangeSpeed set to 2.
                Wired(s).MenuImage = Make<Image>("Preview").gameObject.AddComponent<ImageMenuController>();
                s.MenuImage.ChangeSpeed = 2f;
            });
        }

        static LevelButtonInfo LevelButton(LevelSelect select, Level level, int id)
        {
            // Each button is named after its level and id and has a Button on its own object.
            // ChallengeInfo is set to "Run <id>", and that text later appears in Info and in
            // SHLevelInfo.
            return Built<LevelButtonInfo>(level + " " + id, b =>
            {
                b.gameObject.AddComponent<Button>();
                b.levelSelector = select;
                b.LevelToGo = level;
                b.ChallengeID = id;
                b.ChallengeInfo = "Run " + id;
                // A separate Sprite per button lets Assert.Same tell which button's image the
                // preview is showing.
                b.LevelImage = new Sprite();
            });
        }

        [Fact]
        public void LoadingScreenShowsTheStageAndGoesFiveSecondsAfterTheLevelLoads()
        {
            // Each call makes a separate loading screen. Wired fills its text and image controls,
            // and the Animator is assigned by hand because Wired only fills graphics and
            // selectables.
            Func<LoadingScript> newLoader = () => Built<LoadingScript>("Loading", l => Wired(l).LoadingAnimator = l.gameObject.AddComponent<Animator>());
            GameHandler handler = Make<GameHandler>();
            // The static level file, info and color are set before either loading screen is built.
            // The file name is expected to show as "Hill Top Zone", with the Level_ prefix dropped
            // and underscores turned into spaces.
            GameHandler.SHLevelFile = "Level_Hill_Top_Zone";
            GameHandler.SHLevelInfo = "Reach the goal";
            GameHandler.CharacterColor = Color.red;
            // A first loading screen built a frame earlier shows replacement: after LoadScene and
            // one frame, the older one is destroyed and LSinstance points to the newer one.
            LoadingScript older = newLoader();
            Frames(1);
            LoadingScript loader = newLoader();
            handler.LoadScene(GameHandler.SHLevelFile);
            Frames(1);
            Assert.True(older == null);
            Assert.Same(loader, LoadingScript.LSinstance);
            Assert.Equal(new[] { "Hill Top Zone", "Reach the goal" }, Texts(loader.GetComponentsInChildren<TextMeshProUGUI>()));
            // The first Image child is expected to take CharacterColor.
            Assert.Equal(Color.red, loader.GetComponentInChildren<Image>().color);

            // The level's HUD, with what PauseController reaches as it wakes and runs.
            var volume = Make<PostProcessVolume>();
            volume.profile = ScriptableObject.CreateInstance<PostProcessProfile>();
            volume.profile.AddSettings<Bloom>();
            volume.profile.AddSettings<AmbientOcclusion>();
            volume.profile.AddSettings<MotionBlur>();
            volume.profile.AddSettings<ScreenSpaceReflections>();
            Built<PauseController>("HUD", p =>
            {
                // The options object gets the volume whose profile holds all four effect settings.
                // PauseController's other references are given plain components or objects.
                Wired(p).postprocesses = Built<PP_changer>("Options", o => Wired(o).volume = volume);
                p.RaceUI = Make<RaceUiControl>();
                p.Radar = Make<CollecteableRadarUiController>();
                p.PauseUI = new GameObject("PauseUI");
                p.cameraUI = Wired(Make<CameraUIController>());
            });
            // One frame after the HUD appears, the animator's Loaded flag is expected to be set.
            // The two RunFor checks then bracket removal: the screen is still present at 4.9 s and
            // destroyed by 5.1 s.
            Frames(1);
            Assert.True(loader.LoadingAnimator.GetBool("Loaded"));
            EngineHost.RunFor(4.9f);
            Assert.True(loader != null);
            EngineHost.RunFor(0.2f);
            Assert.True(loader == null);
        }

        [Fact]
        public void MenuBootFreesTheCursorAndWritesMissingDefaultsOnce()
        {
            // The cursor starts locked and hidden so that its release by the boot script can be
            // observed.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            // "Off", as the volume slider stores it.
            PlayerPrefs.SetFloat("SFX_Volume", -200f);
            InitialEvents boot = Make<InitialEvents>();
            // The mixers are kept in music, SFX, voices order to match the order of the pref keys
            // compared below.
            AudioMixer[] mixers = { boot.MusMixer = new AudioMixer(), boot.SFXMixer = new AudioMixer(), boot.VCSMixer = new AudioMixer() };
            Frames(1);
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            Assert.True(Cursor.visible);
            // Missing volume keys get 0.8, and the stored SFX value of -200 is left alone. Each
            // mixer then holds 20·log10 of its value, so 0.8 gives about -1.938 dB and the Off
            // value gives -200 dB. The mixer values are rounded to three decimals so they compare
            // exactly.
            Assert.Equal(new[] { 0.8f, -200f, 0.8f }, new[] { "Music_Volume", "SFX_Volume", "Voices_Volume" }.Select(k => PlayerPrefs.GetFloat(k)));
            Assert.Equal(new[] { -1.938f, -200f, -1.938f }, mixers.Select(m => { m.GetFloat("Volume", out float db); return (float)Math.Round(db, 3); }));
            // Camera defaults are written too. The key spellings, including "Senstivity", must
            // match the strings the scripts use.
            Assert.Equal(0.2f, PlayerPrefs.GetFloat("CamXSpeedFloat"));
            Assert.Equal(2f, PlayerPrefs.GetFloat("CamYSenstivity"));

            // What the player chose in the options outlasts the next menu start.
            PlayerPrefs.SetFloat("CamYSenstivity", 5f);
            // A second boot only fills missing keys, so the 5 stored just above survives. One
            // mixer is shared here because its values are not checked.
            InitialEvents again = Make<InitialEvents>();
            again.MusMixer = again.SFXMixer = again.VCSMixer = new AudioMixer();
            Frames(1);
            Assert.Equal(5f, PlayerPrefs.GetFloat("CamYSenstivity"));
        }

        [Fact]
        public void MenuVideoEasesTowardTheAskedSpeed()
        {
            VideoPlayer video = Make<VideoPlayer>("Video");
            MainMenuVideoPlayerController speed = video.gameObject.AddComponent<MainMenuVideoPlayerController>();
            Frames(1);
            speed.SetVideoSpeed(2f);
            // A single 0.1 s frame moves playback from the VideoPlayer's default of 1 to 1.5,
            // halfway to 2. After three more seconds it is within 0.01 of 2.
            Frames(1, 0.1f);
            Assert.Equal(1.5f, video.playbackSpeed, 3);
            EngineHost.RunFor(3f);
            Assert.Equal(2f, video.playbackSpeed, 2);
        }

        [Fact]
        public void LevelButtonsLockByProgressAndPreviewTheirRecordOnHoverAndSelect()
        {
            GameHandler handler = Make<GameHandler>();
            // Only the first Hill Top unlock flag is set. The record and rank go into slot 2, the
            // challenge that the hover checks.
            handler.Level_Hill_Top_Zone_Unlock[0] = true;
            handler.Sonic_Hill_Top_Zone[2] = 125.25f;
            handler.Sonic_Rank_Level_Hill_Top_Zone[2] = 5;
            LevelSelect select = Menu();
            LevelButtonInfo[] buttons =
            {
                LevelButton(select, Level.Level_Hill_Top_Zone, 0), LevelButton(select, Level.Level_Hill_Top_Zone, 1),
                LevelButton(select, Level.Level_Hill_Top_Zone, 2), LevelButton(select, Level.Level_Tutorial, 0),
                LevelButton(select, Level.Level_Sunset_Boulevard, 0), LevelButton(select, Level.No_Level, 0)
            };
            // Expected lock pattern: Hill Top 0 and 1 and the tutorial are open; Hill Top 2,
            // Sunset Boulevard and No_Level are not. The locked button 2 still previews on hover.
            Assert.Equal(new[] { true, true, false, true, false, false }, buttons.Select(b => b.GetComponent<Button>().interactable));

            EngineHost.PointerEnter(buttons[2].gameObject);
            // 125.25 s is expected as 02:05.250, that is minutes, seconds and three decimal
            // places.
            Assert.Equal(new[] { "Hill Top Zone", "Sonic", "Run 2", "02:05.250", "A" }, Texts(select.Title, select.Character, select.Info, select.TimeRecord, select.Ranking));
            // After 0.6 s the preview shows button 2's sprite, faded almost fully in (alpha above
            // 0.95).
            EngineHost.RunFor(0.6f);
            Image preview = select.MenuImage.GetComponent<Image>();
            Assert.Same(buttons[2].LevelImage, preview.sprite);
            Assert.True(preview.color.a > 0.95f);

            // Selecting through the EventSystem updates the same panel that hovering does. Button
            // 1 has no record, so placeholders show.
            EventSystem.current.SetSelectedGameObject(buttons[1].gameObject);
            Assert.Equal(new[] { "Run 1", "-:--.---", "-" }, Texts(select.Info, select.TimeRecord, select.Ranking));

            // A new hover stops the fade it replaces, so the second image never shows.
            EngineHost.RunFor(0.25f);
            EngineHost.PointerEnter(buttons[0].gameObject);
            // 0.35 s after the new hover the old sprite still shows. A further second later,
            // button 0's sprite is in and opaque.
            EngineHost.RunFor(0.35f);
            Assert.Same(buttons[2].LevelImage, preview.sprite);
            EngineHost.RunFor(1f);
            Assert.Same(buttons[0].LevelImage, preview.sprite);
            Assert.True(preview.color.a > 0.95f);
        }

        [Fact]
        public void LevelButtonStartsItsModeAndLoadsTheLevelBehindTheLoadingScreen()
        {
            Make<GameHandler>();
            // The mode starts as Story so the test can show that choosing a challenge overrides
            // it.
            GameHandler.CurrentGamemode = Mode.Story;
            LevelSelect select = Menu();
            EventSystem events = EventSystem.current;
            // Choosing copies the button's level file, info, level and challenge number into
            // GameHandler right away and enables GoBtn. Selection of GoBtn, the scene loads and
            // the mode are asserted one frame later.
            LevelButton(select, Level.Level_Hill_Top_Zone, 1).SelectLevelandMission();
            Assert.Equal(new[] { "Level_Hill_Top_Zone", "Run 1" }, new[] { GameHandler.SHLevelFile, GameHandler.SHLevelInfo });
            Assert.Equal(Level.Level_Hill_Top_Zone, GameHandler.CurrentLevel);
            Assert.Equal(1, GameHandler.ChallengeNo);
            Assert.True(select.GoBtn.interactable);
            Frames(1);
            Assert.Same(select.GoBtn.gameObject, events.currentSelectedGameObject);
            // The loading HUD scene is loaded ahead of the level.
            Assert.Equal(new[] { "HUD_LoadingScreen", "Level_Hill_Top_Zone" }, EngineHost.LoadedScenes);
            Assert.Equal(Mode.Challenge, GameHandler.CurrentGamemode);

            // On a fresh menu, challenge 0 is expected to give TimeAttack rather than Challenge.
            LevelButton(Menu(), Level.Level_Hill_Top_Zone, 0).SelectLevelandMission();
            Assert.Equal(Mode.TimeAttack, GameHandler.CurrentGamemode);
        }

        [Fact]
        public void StoryChapterHoverShowsItsInfoAndGoStartsTheStory()
        {
            GameHandler handler = Make<GameHandler>();
            handler.StoryModeScene = "Story";
            // Slot 1 of the Hill Top times, 61.5 s, is expected on the chapter hover as 01:01.500.
            handler.Sonic_Hill_Top_Zone[1] = 61.5f;
            // With saved progression 11, chapter 10 is expected to be open and chapter 12 locked.
            GameHandler.SavedStoryProgression = 11;
            LevelSelect select = Menu();
            StoryButtonInfo[] chapters = new[] { 10, 12 }.Select(id => Built<StoryButtonInfo>("Chapter", c =>
            {
                c.gameObject.AddComponent<Button>();
                c.levelSelector = select;
                c.LevelToGo = Level.Level_Hill_Top_Zone;
                c.StoryIDToGo = id;
                c.StoryInfo = "Chapter " + id;
            })).ToArray();
            Assert.Equal(new[] { true, false }, chapters.Select(c => c.GetComponent<Button>().interactable));

            EngineHost.PointerEnter(chapters[0].gameObject);
            Assert.Equal(new[] { "Hill Top Zone", "Chapter 10", "01:01.500" }, Texts(select.Title, select.Info, select.TimeRecord));
            chapters[0].SelectLevelandMission();
            Assert.Equal("Level_Hill_Top_Zone", GameHandler.SHLevelFile);
            // Choosing a chapter copies its StoryIDToGo into StoryCurrenProgression.
            Assert.Equal(10, GameHandler.StoryCurrenProgression);
            Assert.True(select.GoBtn.interactable);
            // StartStoryMode sets the mode to Story and, one frame later, only StoryModeScene has
            // been loaded, with no loading HUD.
            select.StartStoryMode();
            Frames(1);
            Assert.Equal(Mode.Story, GameHandler.CurrentGamemode);
            Assert.Equal(new[] { "Story" }, EngineHost.LoadedScenes);
        }

        [Fact]
        public void ContinuingAStoryNeverBegunStartsTheTutorialOnTheLoadingPage()
        {
            Make<GameHandler>();
            // The page starts inactive so that its activation can be observed, and it is
            // registered in m_pages with the ID "LoadingPage".
            MenuPage loading = Built<MenuPage>("LoadingPage", p => p.ID = "LoadingPage");
            loading.gameObject.SetActive(false);
            Make<MainMenu>().m_pages = new[] { loading };
            GameHandler.StoryCurrenProgression = 30;
            // InitiateStory wakes with a LevelSelect on its own object. With progression 30 it is
            // expected, during that wake, to show the page and reset progression to 10. After a
            // frame it should have loaded the loading HUD and the tutorial.
            Built<InitiateStory>("Continue", i => i.gameObject.AddComponent<LevelSelect>());
            Assert.True(loading.gameObject.activeSelf);
            Assert.Equal(10, GameHandler.StoryCurrenProgression);
            Frames(1);
            Assert.Equal(new[] { "HUD_LoadingScreen", "Level_Tutorial" }, EngineHost.LoadedScenes);
        }

        [Fact]
        public void LegacyPanelShowsThePickedMissionsRecordFromPrefs()
        {
            // Two givers are made so the test can check that only the first one survives as
            // MIInstance.
            MissionPoolGiver giver = Make<MissionPoolGiver>();
            MissionPoolGiver copy = Make<MissionPoolGiver>();
            GetScores panel = Wired(Make<GetScores>());
            GameHandler.SHLevelFile = "Level_Hill_Top_Zone";
            // The keys are "Time" or "Score" followed by the level file and the mission number,
            // which is why mission 2 reads these two values.
            PlayerPrefs.SetFloat("TimeLevel_Hill_Top_Zone2", 125.5f);
            PlayerPrefs.SetInt("ScoreLevel_Hill_Top_Zone2", 1234);
            giver.SelectMission(2);
            panel.GetScoresInfo();
            // Time is shown with two decimals here, against three in the level select, and the
            // score is padded to seven digits. Mission 3 has no keys, so placeholders show.
            Assert.Equal(new[] { "02:05.50", "0001234" }, Texts(panel.TimeRecord, panel.ScoreRecord));
            giver.SelectMission(3);
            panel.GetScoresInfo();
            Assert.Equal(new[] { "-:--.--", "------" }, Texts(panel.TimeRecord, panel.ScoreRecord));

            Frames(1);
            Assert.True(copy == null);
            Assert.Same(giver, MissionPoolGiver.MIInstance);
            // The surviving giver outlasts a frame, but it is gone two frames after the Title
            // scene loads.
            SceneManager.LoadScene("Title");
            Frames(2);
            Assert.True(giver == null);
        }

        [Fact]
        public void CarouselOffersUnlockedCharactersAndTurnsWithTheAxis()
        {
            GameHandler handler = Make<GameHandler>();
            // Mighty and Shadow are unlocked and Ray is not, and that decides which carousel
            // entries stay active.
            handler.MightyUnlocked = handler.ShadowUnlocked = true;
            Make<Camera>("Camera").gameObject.tag = "MainCamera";
            Transform roulette = new GameObject("Roulette").transform;
            SelectedChar[] all = new[] { Who.Sonic, Who.Mighty, Who.Shadow, Who.Ray }.Select(who => Built<SelectedChar>(who.ToString(), c =>
            {
                c.transform.SetParent(roulette);
                c.gameObject.AddComponent<Animator>();
                c.character = who;
                c.CharName = who.ToString();
                // Mesh and Head share one transform. eyesMaterial is set by name through Set.
                c.Mesh = c.Head = new GameObject("Mesh").transform;
                c.SelectedBanter = new AudioClip("Banter", 1f);
                Set(c, "eyesMaterial", new Material());
            })).ToArray();
            // Reads each Animator's State in the Sonic, Mighty, Shadow, Ray order of the all
            // array.
            Func<int[]> states = () => all.Select(c => c.GetComponent<Animator>().GetInteger("State")).ToArray();
            var page = new GameObject("CharacterSelectPage");
            // The page is switched on only after the carousel has run a frame, so the asserts show
            // how it reacts to the page opening.
            page.SetActive(false);
            CharacterRoulette carousel = Wired(Make<AudioSource>("Carousel").gameObject.AddComponent<CharacterRoulette>());
            carousel.Roulette = roulette;
            carousel.CharacterSelectPage = page;
            carousel.RotatingSpeed = 10f;
            Frames(1);
            page.SetActive(true);
            Frames(1);
            // Outside Story mode, the locked Ray is hidden and Sonic is chosen, with State 1.
            Assert.Equal(new[] { true, true, true, false }, all.Select(c => c.gameObject.activeSelf));
            Assert.Equal(Who.Sonic, GameHandler.PlayerCharacter);
            Assert.Equal(new[] { 1, 0, 0, 0 }, states());

            // One frame of left input moves back from Sonic, wrapping to Shadow, the last active
            // entry. Two seconds later Shadow alone has State 1 and its name is shown.
            EngineHost.SetAxis("Horizontal", -1f);
            Frames(1);
            EngineHost.SetAxis("Horizontal", 0f);
            Assert.Equal(Who.Shadow, GameHandler.PlayerCharacter);
            EngineHost.RunFor(2f);
            Assert.Equal(new[] { 0, 0, 1, 0 }, states());
            Assert.Equal("Shadow", carousel.GetComponentInChildren<TextMeshProUGUI>().text);

            // Selecting sets Shadow's State to 2, raises ChangeState and plays the carousel's
            // AudioSource. Five frames of right input afterwards leave the choice on Shadow.
            carousel.SelectCharacter();
            Assert.Equal(2, states()[2]);
            Assert.True(all[2].GetComponent<Animator>().GetBool("ChangeState"));
            Assert.True(carousel.GetComponent<AudioSource>().isPlaying);
            EngineHost.SetAxis("Horizontal", 1f);
            Frames(5);
            EngineHost.SetAxis("Horizontal", 0f);
            Assert.Equal(Who.Shadow, GameHandler.PlayerCharacter);

            // Closing the page and reopening it in Story mode also hides Shadow and resets the
            // choice to Sonic.
            page.SetActive(false);
            Frames(1);
            GameHandler.CurrentGamemode = Mode.Story;
            page.SetActive(true);
            Frames(1);
            Assert.Equal(new[] { true, true, false, false }, all.Select(c => c.gameObject.activeSelf));
            Assert.Equal(Who.Sonic, GameHandler.PlayerCharacter);
        }

        [Fact]
        public void BackgroundCharacterFollowsTheSavedChoiceAndTauntsPlay()
        {
            // Time is frozen first so that its reset to 1 by the background script can be
            // observed.
            Time.timeScale = 0f;
            Animator animator = Make<Animator>("Background");
            AnimatorControllerBackground background = animator.gameObject.AddComponent<AnimatorControllerBackground>();
            Frames(1);
            Assert.Equal(1f, Time.timeScale);
            // ChangeChar(3) raises CharMoveOut and saves 3. Moveout then sets CurrentChar to 0,
            // and Movein sets it to the saved 3.
            Assert.Equal(1, animator.GetInteger("CurrentChar"));
            background.ChangeChar(3);
            Assert.True(animator.GetBool("CharMoveOut"));
            Assert.Equal(3, PlayerPrefs.GetInt("CharacterHistory"));
            background.Moveout();
            Assert.Equal(0, animator.GetInteger("CurrentChar"));
            background.Movein();
            Assert.Equal(3, animator.GetInteger("CurrentChar"));

            // LevelSelect exists before the selector because the selector is expected to hand over
            // its StartLinesClips array itself, not a copy.
            LevelSelect select = Make<LevelSelect>();
            CharacterSelector selector = Make<CharacterSelector>();
            selector.VoicesSource = Make<AudioSource>("Voices");
            selector.TauntsClips = new[] { new AudioClip("Taunt", 1f) };
            selector.StartLinesClips = new[] { new AudioClip("Start", 1f) };
            // With a single taunt clip, that clip is the only one tauntVoicePlay can choose.
            selector.tauntVoicePlay();
            Assert.Same(selector.TauntsClips[0], selector.VoicesSource.clip);
            Assert.True(selector.VoicesSource.isPlaying);
            Assert.Same(selector.StartLinesClips, select.StartLinesClips);
        }

        [Fact]
        public void HighlightFollowsTheSelectionInUnscaledTimeAndClicksCaptureFocus()
        {
            Make<EventSystem>();
            // The highlight has a RectTransform because its sizeDelta is read below. Speed is a
            // private field set by name.
            SelectionHover hover = new GameObject("Hover", typeof(RectTransform)).AddComponent<SelectionHover>();
            Set(hover, "Speed", 10f);
            var target = new GameObject("Target", typeof(RectTransform));
            target.transform.position = new Vector3(100f, 50f, 0f);
            ((RectTransform)target.transform).sizeDelta = new Vector2(200f, 40f);
            target.AddComponent<Button>();
            target.AddComponent<ClickCapture>();
            // With timeScale at 0 scaled time stands still, so movement over these 0.05 s frames
            // shows that the highlight runs on unscaled time.
            Time.timeScale = 0f;
            Frames(1, 0.05f);
            Assert.Null(EventSystem.current.currentSelectedGameObject);
            // Holding the left mouse button lets ClickCapture select its own object.
            EngineHost.SetKey(KeyCode.Mouse0, true);
            Frames(2, 0.05f);
            Assert.Same(target, EventSystem.current.currentSelectedGameObject);
            // The highlight is expected at half the target's position and size: (50, 25) and 100
            // by 20.
            Assert.Equal(new Vector3(50f, 25f, 0f), hover.transform.position);
            Assert.Equal(new Vector2(100f, 20f), ((RectTransform)hover.transform).sizeDelta);
        }
    }
}
