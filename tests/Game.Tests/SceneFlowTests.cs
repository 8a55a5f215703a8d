/*
 * Checks scene changes made through GameHandler and LevelSelect, the delayed opening of the main
 * menu through DelayMenu, and a set of small standalone components, one per fact. EngineHost
 * records loaded scenes, opened addresses and quit requests, and drives time, keys, axes and gizmo
 * drawing, so the asserts read those records. Static values such as CurrentGamemode and
 * DelayMenu.CustomPageOnComeback carry state from a stage into the menu that opens afterwards.
 * BuildHandlerAndMenu and BuildMenuScene build the objects each flow needs.
 */
using System.Collections.Generic;
using System.Globalization;
using Luminosity.IO.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J04 scene flow, J09 the menu's start and return page, and the small jobs on the engine core alone: J16, J18, J41, J57, J58, J60, J66 to J70.</summary>
    public class SceneFlowTests : GameTest
    {
        GameHandler handler;
        LevelSelect select;

        /// <summary>
        /// Gives the handler both scene names and puts a LevelSelect into the same scene, so tests
        /// can trigger the loads from either one.
        /// </summary>
        void BuildHandlerAndMenu()
        {
            handler = Make<GameHandler>();
            handler.StoryModeScene = "StoryScene";
            handler.MainMenuScene = "MainMenu";
            select = Make<LevelSelect>();
        }

        static string ActiveScene => SceneManager.GetActiveScene().name;

        [Fact]
        public void NewStoryLoadsTheTutorialBehindTheLoadingScreen()
        {
            BuildHandlerAndMenu();
            select.StartStoryMode();
            Frames(1);
            // The loading screen is loaded before the tutorial, and the tutorial becomes the
            // active scene.
            Assert.Equal(new[] { "HUD_LoadingScreen", "Level_Tutorial" }, EngineHost.LoadedScenes);
            Assert.Equal("Level_Tutorial", ActiveScene);
            Assert.Equal(10, GameHandler.StoryCurrenProgression);
            Assert.Equal(GameHandler.GameMode.Story, GameHandler.CurrentGamemode);
            Assert.Equal(LevelSelect.LevelName.Level_Tutorial, GameHandler.CurrentLevel);
            Assert.Equal("Let's learn The basics!", GameHandler.SHLevelInfo);
            // Unity's == reports a destroyed object as null, while Assert.Null checks the plain
            // reference. The LevelSelect went away with the scene change, and the handler is still
            // the live instance.
            Assert.True(select == null);
            Assert.Same(handler, GameHandler.GHInstance);
        }

        [Fact]
        public void StartedStoryLoadsTheStorySceneAndMightyStartsAtTwelve()
        {
            BuildHandlerAndMenu();
            GameHandler.PlayerCharacter = GameHandler.Character.Mighty;
            GameHandler.StoryCurrenProgression = 11;
            // Mighty's progression 11 is raised to 12, while Sonic's 11 stays the same; both calls
            // load the story scene after a frame.
            handler.StartStory();
            Assert.Equal(12, GameHandler.StoryCurrenProgression);
            GameHandler.PlayerCharacter = GameHandler.Character.Sonic;
            GameHandler.StoryCurrenProgression = 11;
            handler.StartStory();
            Assert.Equal(11, GameHandler.StoryCurrenProgression);
            Frames(1);
            Assert.Equal(new[] { "StoryScene", "StoryScene" }, EngineHost.LoadedScenes);
        }

        [Fact]
        public void NextSceneContinuesTheStoryAndOtherModesReturnToTheirMenuPage()
        {
            BuildHandlerAndMenu();
            GameHandler.CurrentGamemode = GameHandler.GameMode.TimeAttack;
            // Time attack sets the comeback page, and a mode of None leaves that page as it was.
            // Both load the main menu, while story mode loads the story scene.
            handler.NextScene();
            Assert.Equal("Time Attack", DelayMenu.CustomPageOnComeback);
            GameHandler.CurrentGamemode = GameHandler.GameMode.None;
            handler.NextScene();
            Assert.Equal("Time Attack", DelayMenu.CustomPageOnComeback);
            GameHandler.CurrentGamemode = GameHandler.GameMode.Story;
            handler.NextScene();
            Frames(1);
            Assert.Equal(new[] { "MainMenu", "MainMenu", "StoryScene" }, EngineHost.LoadedScenes);
        }

        [Fact]
        public void StageButtonsLoadTheLevelRestartTheActiveSceneAndQuit()
        {
            BuildHandlerAndMenu();
            GameHandler.CurrentLevel = LevelSelect.LevelName.Level_Hill_Top_Zone;
            // LoadStage goes through the loading screen. RestartStage reloads the active level
            // directly, and the LevelSelect that called it goes with the old scene.
            select.LoadStage();
            Frames(1);
            LevelSelect pauseMenu = Make<LevelSelect>();
            pauseMenu.RestartStage();
            Frames(1);
            Assert.Equal(new[] { "HUD_LoadingScreen", "Level_Hill_Top_Zone", "Level_Hill_Top_Zone" }, EngineHost.LoadedScenes);
            Assert.True(pauseMenu == null);
            Make<LevelSelect>().Quitgame();
            Assert.True(EngineHost.QuitRequested);
        }

        MainMenu menu;
        MenuPage title, start, main, challenges;

        /// <summary>
        /// Each page is created inactive with an ID equal to its name; BuildMenuScene then shows
        /// only Title.
        /// </summary>
        static MenuPage Page(string id)
        {
            MenuPage page = Make<MenuPage>(id);
            page.ID = id;
            page.gameObject.SetActive(false);
            return page;
        }

        /// <summary>
        /// DelayMenu opens either the start page or the comeback page once DelayS seconds have
        /// passed, with the main menu page as the history for a comeback.
        /// </summary>
        DelayMenu BuildMenuScene(float delay)
        {
            menu = Make<MainMenu>();
            menu.m_pages = new[] { title = Page("Title"), start = Page("Start"), main = Page("MainMenu"), challenges = Page("Challenges") };
            title.gameObject.SetActive(true);
            DelayMenu delayMenu = Make<DelayMenu>();
            delayMenu.Menu = menu;
            delayMenu.DelayS = delay;
            Set(delayMenu, "m_startPage", start);
            Set(delayMenu, "m_MainMenu", main);
            return delayMenu;
        }

        [Fact]
        public void AfterTheDelayTheMenuOpensTheStartPageWithNoHistory()
        {
            // The time scale is 0 when the menu starts. The delay counts 0 + 0.25 + 0.25 = 0.5 s
            // after three frames, so Title still shows. After three more frames it reaches 1.25 s,
            // past the 1 s delay.
            Time.timeScale = 0;
            DelayMenu delayMenu = BuildMenuScene(1f);
            // The first frame runs at the old time scale, so its time does not count.
            Frames(3, 0.25f);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(title.gameObject.activeSelf);
            Frames(3, 0.25f);
            Assert.True(start.gameObject.activeSelf);
            Assert.False(title.gameObject.activeSelf);
            // The start page opens with no history, so nothing leads back to Title, and DelayMenu
            // turns itself off.
            Assert.Empty(menu.m_previousPages);
            Assert.False(delayMenu.enabled);
        }

        [Fact]
        public void ReturningFromAChallengeOpensItsPageWithTheMainMenuAsHistory()
        {
            BuildHandlerAndMenu();
            GameHandler.CurrentGamemode = GameHandler.GameMode.Challenge;
            // The challenge mode picks the Challenges page for the trip back to the menu scene.
            select.GoToMainMenu();
            Assert.Equal("Challenges", DelayMenu.CustomPageOnComeback);
            Frames(1);
            Assert.Equal("MainMenu", ActiveScene);
            DelayMenu delayMenu = BuildMenuScene(0.5f);
            Frames(2, 0.5f);
            Assert.True(challenges.gameObject.activeSelf);
            Assert.False(title.gameObject.activeSelf || start.gameObject.activeSelf || main.gameObject.activeSelf);
            // Main menu is the only history entry, so going back from Challenges leads there. The
            // comeback value is cleared, so a later opening of the menu uses the start page again.
            Assert.Equal(new[] { main }, menu.m_previousPages);
            Assert.Null(DelayMenu.CustomPageOnComeback);
            Assert.False(delayMenu.enabled);
        }

        [Fact]
        public void CameraPositionReportsWhetherItChanged()
        {
            Animator animator = Make<Animator>("MenuCamera");
            var controller = animator.gameObject.AddComponent<CameraAnimatorController>();
            Frames(1);
            // ChancePosition returns true only when it changes CamPos; asking for the same
            // position again returns false.
            Assert.True(controller.ChancePosition(2));
            Assert.Equal(2, animator.GetInteger("CamPos"));
            Assert.False(controller.ChancePosition(2));
        }

        [Fact]
        public void SocialButtonsOpenTheirAddresses()
        {
            SocialMedia social = Make<SocialMedia>();
            // Each button adds one address, in the order the buttons were called.
            social.Discord();
            social.Youtube();
            social.Twitter();
            Assert.Equal(new[] { "https://discord.gg/ExampleInvite", "http://www.youtube.com/c/ExampleChannel", "https://twitter.com/ExampleUser" }, EngineHost.OpenedUrls);
        }

        [Fact]
        public void MusicChangesOnlyForAnotherClip()
        {
            AudioSource source = Make<AudioSource>("Music");
            var music = source.gameObject.AddComponent<MusicController>();
            var stage = new AudioClip("Stage", 60f);
            music.ChangeMusic(stage);
            Frames(2, 0.5f);
            // The same clip does not restart, so playback is still at 1 s after two frames of 0.5
            // s. A different clip replaces it and starts playing from 0.
            music.ChangeMusic(stage);
            Assert.Equal(1f, source.time);
            music.ChangeMusic(new AudioClip("Boss", 60f));
            Assert.Equal("Boss", source.clip.name);
            Assert.True(source.isPlaying);
            Assert.Equal(0f, source.time);
        }

        [Fact]
        public void GatedObjectSwitchesOnceEveryEnemyIsKnockedOut()
        {
            var gate = new GameObject("Gate");
            EnemyHealth[] health = { Make<EnemyHealth>("A"), Make<EnemyHealth>("B") };
            GameObject[] enemies = { health[0].gameObject, health[1].gameObject };
            EnemyTrigger trigger = Make<EnemyTrigger>();
            // With OnTriggerEnable set, the gate stays off at the start and turns on only after
            // both enemies take damage; one is not enough.
            trigger.OnTriggerEnable = true;
            Set(trigger, "ObjectToTrigger", gate);
            Set(trigger, "TriggerEnemies", enemies);
            Frames(1);
            Assert.False(gate.activeSelf);
            health[0].DealDamage(1);
            Frames(1);
            Assert.False(gate.activeSelf);
            health[1].DealDamage(1);
            Frames(1);
            Assert.True(gate.activeSelf);
        }

        [Fact]
        public void IdleEventsKeepTheirLoopAndOthersRestartOnce()
        {
            AudioSource source = Make<AudioSource>("Enemy");
            var sounds = source.gameObject.AddComponent<SimpleSoundController>();
            var die = new AudioClip("Die", 2f);
            Set(sounds, "isIdleLoop", true);
            Set(sounds, "Idle", new AudioClip("Idle", 2f));
            Set(sounds, "Die", die);
            Frames(1);
            sounds.EventIdle();
            Frames(1, 0.5f);
            // Idle with looping on keeps playing from 0.5 when it is called again. Die switches
            // the clip and turns looping off, and a second call starts it again from 0.
            sounds.EventIdle();
            Assert.True(source.loop);
            Assert.Equal(0.5f, source.time);
            sounds.EventDie();
            Frames(1, 0.5f);
            sounds.EventDie();
            Assert.Same(die, source.clip);
            Assert.False(source.loop);
            Assert.Equal(0f, source.time);
            Assert.True(source.isPlaying);
        }

        [Fact]
        public void BarrierChargesThenRisesThenRestsAgain()
        {
            On_and_Off_switcher barrier = Make<On_and_Off_switcher>();
            barrier.Barrier = new GameObject("Barrier");
            barrier.chargeEffect = new GameObject("Charge");
            // Times add up: both are off at 1.9 s, the charge effect shows by 2.2 s, the barrier
            // rises by 3.2 s, and both are off again by 4.2 s.
            EngineHost.RunFor(1.9f);
            Assert.False(barrier.chargeEffect.activeSelf || barrier.Barrier.activeSelf);
            EngineHost.RunFor(0.3f);
            Assert.True(barrier.chargeEffect.activeSelf);
            Assert.False(barrier.Barrier.activeSelf);
            EngineHost.RunFor(1f);
            Assert.True(barrier.Barrier.activeSelf);
            EngineHost.RunFor(1f);
            Assert.False(barrier.chargeEffect.activeSelf || barrier.Barrier.activeSelf);
        }

        [Fact]
        public void CosmeticUiSpinsScrollsSwapsMirrorsFlashesAndPulses()
        {
            var ui = new GameObject("UI");
            ui.SetActive(false);
            var spinner = ui.AddComponent<RotateUIThing>();
            spinner.SolidRotator = ui.AddComponent<RectTransform>();
            spinner.RotatingSpeed = 90f;
            var scroll = ui.AddComponent<imageFakeScroll>();
            RectTransform strip = Make<RectTransform>();
            Set(scroll, "UIElement", strip);
            scroll.LoopPosition = new Vector3(100f, 0f, 0f);
            scroll.movementSpeed = 0.5f;
            var swap = ui.AddComponent<SwapUI>();
            swap.OnGround = new GameObject("OnGround");
            swap.InAir = new GameObject("InAir");
            swap.SwapTime = 1f;
            var star = ui.AddComponent<StarCopyFill>();
            Image target = Make<Image>(), mirror = Make<Image>();
            mirror.fillAmount = 0.5f;
            Set(star, "target", target);
            Set(star, "mirror", mirror);
            Stopflash flash = Make<Stopflash>();
            flash.frames = 2;
            Light light = Make<Light>();
            var pulse = light.gameObject.AddComponent<LightColorLerp>();
            pulse.ColorA = Color.black;
            pulse.ColorB = Color.white;
            pulse.ChangeSpeed = 1f;
            ui.SetActive(true);

            // Two frames of 0.5 s make one second, so a spinner at 90 degrees per second stands at
            // 90.
            Frames(2, 0.5f);
            Assert.Equal(90f, spinner.SolidRotator.localEulerAngles.z, 3);
            Assert.Equal(new Vector2(50f, 0f), strip.anchoredPosition);
            Assert.True(swap.OnGround.activeSelf && !swap.InAir.activeSelf);
            Assert.Equal(0.525f, target.fillAmount, 5);
            Assert.True(flash.gameObject.activeSelf);
            // Unscaled time 1 s puts the sine at its top.
            Assert.Equal(1f, light.color.r, 2);

            // With the time scale at 0, the flash stays on over two frames. The first frame with
            // time running again turns it off, and by then the swap has changed to InAir.
            Time.timeScale = 0f;
            Frames(2, 0.5f);
            Assert.True(flash.gameObject.activeSelf);
            Time.timeScale = 1f;
            Frames(1, 0.5f);
            Assert.False(flash.gameObject.activeSelf);
            Assert.True(swap.InAir.activeSelf && !swap.OnGround.activeSelf);
        }

        [Fact]
        public void FollowersCopyTheirTargetAndTheMainCamera()
        {
            var target = new GameObject("Target").transform;
            target.position = new Vector3(1f, 2f, 3f);
            target.rotation = Quaternion.Euler(0f, 90f, 0f);
            var parent = new GameObject("Parent").transform;
            parent.rotation = Quaternion.Euler(0f, 45f, 0f);
            CopyTransform copy = Make<CopyTransform>();
            copy.transform.SetParent(parent);
            copy.ToCopy = target;
            copy.CopyRotationlocal = true;

            Camera cam = Make<Camera>();
            cam.tag = "MainCamera";
            cam.transform.rotation = Quaternion.Euler(10f, 20f, 30f);
            RotateCamera rotator = Make<RotateCamera>();
            EngineHost.SetAxis("Mouse X", 1f);
            Frames(1);
            // The copy sits one unit above the target even under a parent turned 45 degrees, and
            // it matches the target's world rotation.
            Assert.Equal(new Vector3(1f, 3f, 3f), copy.transform.position);
            Assert.True(Quaternion.Angle(target.rotation, copy.transform.rotation) < 0.01f);
            // The rotator takes the main camera's x and y angles and keeps z at 0. The Mouse X
            // input set above does not change those angles.
            Vector3 angles = rotator.transform.eulerAngles;
            Assert.Equal(10f, angles.x, 2);
            Assert.Equal(20f, angles.y, 2);
            Assert.Equal(0f, angles.z, 2);
        }

        [Fact]
        public void TimerShowsMinutesAndUnpaddedSecondsSinceItsStart()
        {
            // The invariant culture makes the decimal separator a point.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Frames(4, 0.5f);
            UI_Timer timer = Make<UI_Timer>();
            timer.timerText = Make<Text>();
            UI_Handle handle = Make<UI_Handle>();
            Frames(132, 0.5f);
            Assert.Equal("01:05.5", timer.timerText.text);
            // The four frames before the timer is made bring the time to 2 s, and the handle reads
            // 2.5 as its start. After 132 frames of 0.5 s the time is 68 s, and 68 − 2.5 = 65.5 s
            // shows as 01:05.5.
            Assert.Equal(2.5f, handle.startTime);
        }

        [Fact]
        public void PathGizmosListEveryDescendantInOrder()
        {
            foreach (System.Type type in new[] { typeof(EditorPathScript), typeof(EditorPathScriptADV), typeof(RaceLine) })
            {
                var root = new GameObject("Path");
                Transform a = new GameObject("A").transform, b = new GameObject("B").transform, c = new GameObject("C").transform;
                a.SetParent(root.transform);
                b.SetParent(root.transform);
                c.SetParent(b);
                Component path = root.AddComponent(type);
                // Drawing gizmos fills path_objs with every descendant of the root. C is a child
                // of B, so the order is A, B, C, and the root itself is left out.
                EngineHost.DrawGizmos();
                var list = (List<Transform>)type.GetField("path_objs").GetValue(path);
                Assert.Equal(new[] { a, b, c }, list);
            }
        }

        [Fact]
        public void FingerCapturesItsPoseAndBlendsBackToIt()
        {
            FingerPosition finger = Make<FingerPosition>();
            finger.transform.rotation = Quaternion.Euler(0f, 40f, 0f);
            finger.fetchOnEdit = true;
            // With fetchOnEdit on, one frame stores the 40 degree pose. From identity, a Lerp of
            // 0.5 then blends halfway, to 20.
            Frames(1);
            finger.fetchOnEdit = false;
            finger.transform.rotation = Quaternion.identity;
            finger.Lerp = 0.5f;
            finger.changeRotation();
            Frames(1);
            Assert.Equal(20f, finger.transform.eulerAngles.y, 2);
            // Under a turned hand it blends its own local turn, and against a reference it gets
            // back the turn it had relative to it.
            Transform hand = new GameObject("Hand").transform;
            hand.rotation = Quaternion.Euler(0f, 90f, 0f);
            finger.transform.SetParent(hand);
            finger.transform.localRotation = Quaternion.identity;
            finger.changeRotationImediate();
            // 110 is the hand's 90 plus a local 20, half of the stored 40. The next blend goes
            // halfway again, from 20 to 40 locally, giving 90 + 30 = 120.
            Assert.Equal(110f, finger.transform.eulerAngles.y, 2);
            finger.changeRotation();
            Frames(1);
            Assert.Equal(120f, finger.transform.eulerAngles.y, 2);
            finger.reference = hand;
            finger.fetchOnEdit = true;
            Frames(1);
            finger.fetchOnEdit = false;
            hand.rotation = Quaternion.Euler(0f, 180f, 0f);
            finger.transform.localRotation = Quaternion.identity;
            finger.changeRotation();
            Frames(1);
            // The pose stored against the hand is 120 − 90 = 30. With the hand at 180, the full
            // target is 210, and half a blend from 180 gives 195.
            Assert.Equal(195f, finger.transform.eulerAngles.y, 2);
        }

        [Fact]
        public void DebugToolsFindAnimatorsAndHideTheMenu()
        {
            Make<Animator>();
            Make<Animator>().gameObject.SetActive(false);
            Make<Animator>();
            FinderScript finder = Make<FinderScript>();
            Canvas canvas = Make<Canvas>();
            canvas.gameObject.AddComponent<HideMenuUI>();
            EngineHost.SetKey(KeyCode.G, true);
            Frames(1);
            // The finder counts 2 animators, leaving out the one on an inactive object. G alone
            // leaves the canvas showing; LeftAlt held with G hides it.
            Assert.Equal(2, finder.Animators.Length);
            Assert.True(canvas.enabled);
            EngineHost.SetKey(KeyCode.G, false);
            EngineHost.SetKey(KeyCode.LeftAlt, true);
            EngineHost.SetKey(KeyCode.G, true);
            Frames(2);
            Assert.False(canvas.enabled);
        }

        [Fact]
        public void EmptyComponentsAttachAndChangeNothing()
        {
            var thing = new GameObject("Thing");
            thing.transform.position = new Vector3(1f, 2f, 3f);
            // None of these components moves the object or loads a scene over three frames.
            foreach (System.Type type in new[] { typeof(MotobugEffects), typeof(PostProcessChanger), typeof(TriggerCutsceneTemp), typeof(BillboardGenerator), typeof(InputChanger), typeof(ProtoWallRun), typeof(MainMenuControl), typeof(PulleyBasePlacement) })
                thing.AddComponent(type);
            Frames(3);
            Assert.Equal(new Vector3(1f, 2f, 3f), thing.transform.position);
            Assert.Empty(EngineHost.LoadedScenes);
        }
    }
}
