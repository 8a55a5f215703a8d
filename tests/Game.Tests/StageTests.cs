/*
 * Tests stage behaviour by building game objects in code, running the engine host for a number of
 * frames or seconds, and then checking component and static state. The helpers build the pieces a
 * stage needs: inactive objects, missions, a level with music, and a progress controller whose
 * result scene is named. Touch fires trigger handlers directly. Many results are read from static
 * fields such as GameHandler.ChallengeNo, LevelProperties.TimePoints,
 * LevelProgressControl.GameTimer and ComboSystem.BestCombo. For that reason each test sets the
 * statics it depends on before the first frame runs.
 */
using System.Linq;
using System.Reflection;
using SplineMesh;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J25 missions, time score and music, J26 scoring overrides, J27 trick combo, J28 red rings, J29 the race; the stage's timer and end.</summary>
    public class StageTests : GameTest
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so this reset runs before every
        /// test.
        /// </summary>
        public StageTests()
        {
            // The levels below play their mission 0 unless a test picks another.
            GameHandler.ChallengeNo = 0;
        }

        // What the physics engine does when `other` enters the trigger of `c`'s object.
        static void Touch(Component c, Collider other)
        {
            // Reflection with the Any binding flags reaches the handler even when it is private.
            // The call is synchronous, so the assertion on the next line already sees its effect
            // without any physics step.
            c.GetType().GetMethod("OnTriggerEnter", Any).Invoke(c, new object[] { other });
        }

        /// <summary>
        /// Unity defers Awake and OnEnable of components added to an inactive object until that
        /// object is activated. This lets a test finish wiring the fields before the component's
        /// start-up runs.
        /// </summary>
        static GameObject Hidden(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        static LevelProperties.LevelMission Mission(params GameObject[] objects)
        {
            return new LevelProperties.LevelMission { MissionObjects = objects };
        }

        /// <summary>
        /// The level object stays inactive while the missions, the music source and the stage clip
        /// are assigned. LevelProperties therefore only starts up once every field it reads is in
        /// place.
        /// </summary>
        static LevelProperties Level(params LevelProperties.LevelMission[] missions)
        {
            GameObject go = Hidden("Level");
            LevelProperties level = go.AddComponent<LevelProperties>();
            level.Missions = missions;
            level.MusicSource = go.AddComponent<AudioSource>();
            level.StageMusic = new AudioClip("Stage", 100);
            go.SetActive(true);
            return level;
        }

        /// <summary>
        /// The GameHandler is created first with "Results" as its result scene, because the tests
        /// later look for that name in the loaded scenes.
        /// </summary>
        static LevelProgressControl Progress()
        {
            Make<GameHandler>().ResultScreenScene = "Results";
            return Make<LevelProgressControl>();
        }

        [Fact]
        public void MissionSwitchesItsObjectsCheckpointsGoalAndMusic()
        {
            GameObject first = new GameObject("First"), second = new GameObject("Second");
            GameObject outro = Hidden("Outro");
            LevelOutroItems items = outro.AddComponent<LevelOutroItems>();
            items.PlayerPos = new GameObject("PlayerPos").transform;
            items.CameraPos = new GameObject("CameraPos").transform;
            outro.SetActive(true);
            LevelProperties.LevelMission one = Mission(second);
            one.hasGoalRing = true;
            one.TimerWait = true;
            LevelProperties level = Level(Mission(first), one);
            level.Checkpoints = new GameObject("Checkpoints");
            level.GoalRing = Hidden("Goal");
            // Every object here was created active but is now off. Activating the level and the
            // outro has already hidden mission objects and the outro's player and camera markers.
            Assert.False(first.activeSelf || second.activeSelf || items.PlayerPos.gameObject.activeSelf || items.CameraPos.gameObject.activeSelf);

            // The challenge number is set after activation yet still takes effect. This shows the
            // mission is picked on the first frame, not when the level is enabled.
            GameHandler.ChallengeNo = 1;
            Frames(1);
            Assert.Equal(1, level.MNumber);
            // Mission one sets both hasGoalRing and TimerWait, so the goal ring is shown and the
            // timer is held. The checkpoints are hidden instead.
            Assert.True(second.activeSelf && level.GoalRing.activeSelf && LevelProperties.TimerNotStarted);
            Assert.False(first.activeSelf || level.Checkpoints.activeSelf);
            Assert.Same(level.StageMusic, level.MusicSource.clip);

            // A temporary clip keeps the first clip it replaced and returns to it when it ends.
            level.ChangeMusic(new AudioClip("Jingle", 2), false, true);
            // Two temporary clips are queued back to back. Jingle replaced the stage music, and
            // Boss then replaced Jingle.
            level.ChangeMusic(new AudioClip("Boss", 1), false, true);
            Frames(1);
            Assert.Equal("Boss", level.MusicSource.clip.name);
            // After 1.5 s the source is back on the stage music rather than on Jingle, and it
            // loops again. Only the first replaced clip is remembered.
            EngineHost.RunFor(1.5f);
            Assert.Same(level.StageMusic, level.MusicSource.clip);
            Assert.True(level.MusicSource.isPlaying && level.MusicSource.loop);

            GameObject other = new GameObject("Other");
            LevelProperties overridden = Level(Mission(), Mission(other));
            // MissionOverride wins over the challenge number. With ChallengeNo 1 the level still
            // plays mission 0, and mission 1's object stays hidden.
            overridden.MissionOverride = 0;
            GameHandler.ChallengeNo = 1;
            Frames(1);
            Assert.Equal(0, overridden.MNumber);
            Assert.False(other.activeSelf);
        }

        [Fact]
        public void TimePointsFallFromMaxpointsAtMintimeThroughZeroAtMaxtime()
        {
            LevelProperties level = Level(Mission());
            level.Maxpoints = 10000;
            level.Mintime = 60;
            level.Maxtime = 160;
            // Points run linearly from Maxpoints at Mintime down to zero at Maxtime. At 60 s the
            // score is the full 10000. At 110 s it is 10000 × (160 − 110) / (160 − 60) = 5000.
            EngineHost.RunFor(60, 1);
            Assert.Equal(10000, LevelProperties.TimePoints);
            EngineHost.RunFor(50, 1);
            Assert.Equal(5000, LevelProperties.TimePoints);
        }

        [Fact]
        public void AMissionsScoringCountsWhereTheLevelHasNone()
        {
            GameObject timeAttack = Hidden("TimeAttack");
            timeAttack.AddComponent<TimeAttackMission>();
            // The level sets none of Maxpoints, Mintime or Maxtime, so the 210 points after 180 s
            // come from the time-attack mission's own scoring.
            Level(Mission(timeAttack));
            EngineHost.RunFor(180, 1);
            Assert.Equal(210, LevelProperties.TimePoints);
        }

        [Fact]
        public void HardModeSwitchesOffRingsRingSowersAndMonitors()
        {
            GameObject ring = Make<RingSpawner>().gameObject, monitor = Make<MonitorData>().gameObject;
            ExampleSower rings = Make<ExampleSower>(), flowers = Make<ExampleSower>();
            // This sower's prefab carries a RingSpawner while the flower sower's prefab does not.
            // Only the sower with the ring prefab is switched off.
            rings.prefab = Hidden("RingPrefab");
            rings.prefab.AddComponent<RingSpawner>();
            flowers.prefab = Hidden("FlowerPrefab");
            GameObject hard = Hidden("Hard");
            hard.AddComponent<HardModeMission>();
            LevelProperties level = Level(Mission(hard));
            Frames(2);
            Assert.False(ring.activeSelf || monitor.activeSelf || rings.gameObject.activeSelf);
            Assert.True(flowers.gameObject.activeSelf);
            // Hard mode also raises the level's Maxtime to 300.
            Assert.Equal(300, level.Maxtime);
        }

        [Fact]
        public void ReverseMissionMovesThePlayerAndOnlyTheGoalsPosition()
        {
            PlayerBhysics player = Make<PlayerBhysics>();
            Transform start = new GameObject("Start").transform, goalAt = new GameObject("GoalAt").transform;
            start.position = new Vector3(5, 0, 9);
            start.rotation = Quaternion.Euler(0, 180, 0);
            goalAt.position = new Vector3(-3, 2, 1);
            goalAt.rotation = Quaternion.Euler(0, 90, 0);
            GameObject reverse = Hidden("Reverse");
            var mission = reverse.AddComponent<MissionReverse>();
            // The mission's start and goal markers are private fields, so they are assigned by
            // name.
            Set(mission, "playerStartPos", start);
            Set(mission, "goalChangePosition", goalAt);
            LevelProperties level = Level(Mission(reverse));
            level.GoalRing = new GameObject("Goal");
            Frames(2);
            Assert.Equal(start.position, player.transform.position);
            Assert.Equal(start.rotation, player.transform.rotation);
            Assert.Equal(goalAt.position, level.GoalRing.transform.position);
            // The goal takes the marker's position but not its 90° rotation, and keeps the
            // identity rotation.
            Assert.Equal(Quaternion.identity, level.GoalRing.transform.rotation);
        }

        [Fact]
        public void AStageStartsWithNoComboAndTheFirstComboOfTricksToReachTheTargetEndsTheChallenge()
        {
            // What the last stage's trick challenge left.
            ComboSystem.BestCombo = 500;
            ComboSystem.CountOnlyCombos = true;
            Progress();
            PlayerBhysics player = Make<PlayerBhysics>();
            ActionManager actions = player.Resources.Actions = player.gameObject.AddComponent<ActionManager>();
            player.gameObject.AddComponent<ComboSystem>();
            Assert.Equal(0, ComboSystem.BestCombo);
            Assert.False(ComboSystem.CountOnlyCombos);
            GameObject trick = Hidden("Trick");
            trick.AddComponent<TrickComboMission>().challengeTarget = 3;
            Level(Mission(trick));
            Frames(1);
            // The trick mission turns on combo-only counting in its first frame.
            Assert.True(ComboSystem.CountOnlyCombos);

            foreach (int tricks in new[] { 2, 3 })
            {
                for (int i = 0; i < tricks; i++)
                {
                    // Holding action 11 for two frames and then returning to 0 for one frame
                    // counts as one trick. The loop does this two times, then three times.
                    actions.Action = 11;
                    Frames(2);
                    actions.Action = 0;
                    Frames(1);
                }
                Assert.False(LevelProgressControl.LevelComplete);
                // The combo is only recorded after a 3 s pause. Two tricks give a best combo of 2
                // and leave the stage running. Three tricks reach the target of 3 and complete the
                // stage.
                EngineHost.RunFor(3);
                Assert.Equal(tricks, ComboSystem.BestCombo);
                Assert.Equal(tricks == 3, LevelProgressControl.LevelComplete);
            }
            Assert.Equal(StageConpleteControl.levelEndCard.StageComplete, StageConpleteControl.EndCard);
            EngineHost.RunFor(3);
            // Three seconds after completion the result scene has been loaded exactly once.
            Assert.Equal(1, EngineHost.LoadedScenes.Count(s => s == "Results"));
        }

        [Fact]
        public void GameTimerWaitsForTheStartStopsAtTheEndAndOnlyTheFirstEndCounts()
        {
            LevelProgressControl progress = Progress();
            LevelProperties.TimerNotStarted = true;
            EngineHost.RunFor(5, 1);
            // While TimerNotStarted is set, five seconds pass and the clock stays at zero.
            Assert.Equal(0, LevelProgressControl.GameTimer);
            LevelProperties.TimerNotStarted = false;
            EngineHost.RunFor(10, 1);
            Assert.Equal(10, LevelProgressControl.GameTimer);

            progress.StartCoroutine(progress.GoalHit(progress.gameObject));
            // The goal is hit twice. The test name says only the first end counts, and the
            // StageComplete card checked later is consistent with that.
            progress.RacerHitTheGoal(progress.gameObject);
            EngineHost.RunFor(1, 1);
            // The clock is frozen at 10 after the goal, even though another second has passed.
            Assert.Equal(10, LevelProgressControl.GameTimer);
            Assert.Equal(10, Time.time - LevelProgressControl.TimeOffset);
            // One second after the goal the results are not loaded yet. They are loaded once by
            // the second second.
            Assert.DoesNotContain("Results", EngineHost.LoadedScenes);
            EngineHost.RunFor(1, 1);
            Assert.Equal(StageConpleteControl.levelEndCard.StageComplete, StageConpleteControl.EndCard);
            Assert.Equal(1, EngineHost.LoadedScenes.Count(s => s == "Results"));
        }

        [Fact]
        public void AStageStartsWithNoRingsAWaitingClockStartsWhenThePlayerMovesAndThePlayersGoalEndsIt()
        {
            // Rings left from an earlier stage. The player's start-up clears them to 0.
            Objects_Interaction.RingAmount = 5;
            Progress();
            LevelProperties.LevelMission waiting = Mission();
            waiting.TimerWait = true;
            Level(waiting);
            GameObject player = new GameObject("Player") { tag = "Player" };
            Rigidbody body = player.AddComponent<Rigidbody>();
            body.isKinematic = true;
            player.AddComponent<PlayerBhysics>();
            Objects_Interaction touch = player.AddComponent<Objects_Interaction>();
            // The body is kinematic and still, so the waiting timer has not started after 3 s.
            EngineHost.RunFor(3, 1);
            Assert.Equal(0, Objects_Interaction.RingAmount);
            Assert.Equal(0, LevelProgressControl.GameTimer);

            body.velocity = Vector3.forward;
            EngineHost.RunFor(4, 1);
            // The body moves for 4 s. The range allows for the step in which the movement is first
            // noticed.
            Assert.InRange(LevelProgressControl.GameTimer, 3, 4);

            GameObject goal = new GameObject("Goal") { tag = "GoalRing" };
            // Only the GoalRing tag marks this collider as the goal. Completion is set during the
            // touch itself.
            Touch(touch, goal.AddComponent<BoxCollider>());
            Assert.True(LevelProgressControl.LevelComplete);
            EngineHost.RunFor(2.1f);
            Assert.Equal(StageConpleteControl.levelEndCard.StageComplete, StageConpleteControl.EndCard);
            Assert.Contains("Results", EngineHost.LoadedScenes);
        }

        [Fact]
        public void RedRingRadarFollowsTheNearestActiveRingAndTheGoalComesOnceAllAreTaken()
        {
            // MissionOverride 2 selects the third of three empty missions.
            Level(Mission(), Mission(), Mission()).MissionOverride = 2;
            GameObject player = new GameObject("Player") { tag = "Player" };
            Collider body = player.AddComponent<SphereCollider>();
            RedRingController radar = Make<RedRingController>();
            radar.gameObject.AddComponent<AudioSource>().clip = new AudioClip("Ping", 5);
            radar.TailsTut = new GameObject("Tails").AddComponent<AudioSource>();
            radar.TailsTut.clip = new AudioClip("Tutorial", 10);
            // The goal starts out as an inactive prefab. It is replaced by the spawned copy once
            // every ring is taken.
            GameObject prefab = radar.Goal = Hidden("GoalPrefab");
            RedRingUniqueSpawner[] rings = { Make<RedRingUniqueSpawner>(), Make<RedRingUniqueSpawner>() };
            rings[0].transform.position = new Vector3(150, 0, 0);
            rings[1].transform.position = new Vector3(500, 0, 0);
            // The rings are parented under the radar, which is presumably how the radar finds
            // them.
            foreach (RedRingUniqueSpawner ring in rings) ring.transform.SetParent(radar.transform);
            RedRingUiCheck ui = Make<RedRingUiCheck>();
            Image image = Make<Image>();
            Set(ui, "radarImage", image);

            Frames(1);
            // In the first frame both the tutorial voice and the radar's ping start.
            Assert.True(radar.TailsTut.isPlaying && radar.GetComponent<AudioSource>().isPlaying);
            Frames(1);
            // The player is at the origin and the nearest active ring is 150 away, so the radar
            // shows red.
            Assert.Equal(Color.red, image.color);

            Touch(rings[0], body);
            Frames(1);
            // With the ring at 150 taken, only the ring at 500 remains, and the radar turns green.
            Assert.Equal(Color.green, ui.RadarColor);

            player.transform.position = new Vector3(0, 0, 700);
            Touch(rings[1], body);
            Frames(1);
            GameObject goal = radar.Goal;
            Assert.NotSame(prefab, goal);
            // Taking the last ring spawns a copy of the goal prefab at the player's position. That
            // position is (0, 0, 700), not the ring's.
            Assert.Equal(player.transform.position, goal.transform.position);
            Frames(2);
            Assert.Same(goal, radar.Goal);
            // Two frames later the goal has not been spawned again, and the radar shows white with
            // no rings left.
            Assert.Equal(Color.white, ui.RadarColor);
        }

        [Fact]
        public void RivalRunsTheSplineBySpeedOfTheGapTauntsOnALeadChangeAndEndsTheRaceAtTheGoal()
        {
            Progress();
            Level(Mission());
            RaceControl race = Make<RaceControl>();
            MoveOnPathRigid rival = Make<MoveOnPathRigid>();
            GameObject hud = Hidden("RaceHud");
            var raceUi = hud.AddComponent<RaceUiControl>();
            foreach (string field in new[] { "playerIcon", "racerIcon", "playerProgress", "racerProgress" })
                Set(raceUi, field, Make<Image>());
            Set(raceUi, "leadText", Make<TextMeshProUGUI>());
            // The HUD's pause controller as RaceControl reaches it, without its own start-up.
            PauseController.instance = Hidden("Pause").AddComponent<PauseController>();
            PauseController.instance.RaceUI = raceUi;

            var playerObject = new GameObject("Player");
            playerObject.transform.position = new Vector3(100, 0, 0);
            PlayerBhysics player = playerObject.AddComponent<PlayerBhysics>();
            player.Resources.CharacterStats = ScriptableObject.CreateInstance<CharacterStats>();
            player.Resources.CharacterStats.RaceUIIcon = new Sprite();

            race.RacePath = Make<Spline>();
            race.RacePath.nodes.Add(new SplineNode(Vector3.zero));
            race.RacePath.nodes.Add(new SplineNode(new Vector3(10000, 0, 0)));
            race.Racer = rival;
            race.RacerUi = new Sprite();
            race.RacerStats.ruberbandingcurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1.6f));
            rival.StartAt = 450;
            rival.RacerVoices = ScriptableObject.CreateInstance<RacerMissionVoices>();
            rival.RacerVoices.RacingSonicW = new[] { new AudioClip("CatchMe", 3) };
            AudioSource radio = rival.gameObject.AddComponent<AudioSource>();

            Frames(1);
            // Rubber-banding through the 0-to-1.6 curve gives the rival a speed of 113.6. The
            // player sits at 100 / 10000 = 0.01 and the rival at 450 / 10000 = 0.045.
            Assert.Equal(113.6f, rival.speed, 3);
            Assert.Equal(0.01f, RaceUiControl.ProgressionPlayer);
            Assert.Equal(0.045f, RaceUiControl.ProgressionRacer);
            // The rival advanced 113.6 / 60 in the frame, so a frame here lasts 1/60 s. It faces
            // +x, along the path.
            Assert.Equal(450 + 113.6f / 60, rival.transform.position.x, 2);
            Assert.True(Vector3.Distance(Vector3.right, rival.transform.forward) < 1e-4f);
            Assert.True(hud.activeSelf);
            Assert.Same(race.RacerUi, Get<Image>(raceUi, "racerIcon").sprite);
            TextMeshProUGUI lead = Get<TextMeshProUGUI>(raceUi, "leadText");
            // The player is behind, so the HUD shows "2nd" and the rival stays silent.
            Assert.Equal("2nd", lead.text);
            Assert.False(radio.isPlaying);

            EngineHost.RunFrame(16);
            // Sixteen frames later the rival's progress bar fill equals its progression value.
            Assert.Equal(RaceUiControl.ProgressionRacer, Get<Image>(raceUi, "racerProgress").fillAmount);
            player.transform.position = new Vector3(5000, 0, 0);
            // Moving the player to 5000 passes the rival. The lead text changes, and the rival
            // taunts with its only clip.
            Frames(1, 0.05f);
            Assert.Equal("1st", lead.text);
            Assert.True(radio.isPlaying);
            Assert.Equal("CatchMe", radio.clip.name);

            GameObject goal = new GameObject("Goal") { tag = "GoalRing" };
            Touch(rival, goal.AddComponent<BoxCollider>());
            // The rival reaching the goal first fails the mission, and the result scene follows
            // about 2 s later.
            Assert.Equal(StageConpleteControl.levelEndCard.MissionFailed, StageConpleteControl.EndCard);
            EngineHost.RunFor(2.1f);
            Assert.Contains("Results", EngineHost.LoadedScenes);
        }

        [Fact]
        public void RivalLoopsOnlyOnALoopingSpline()
        {
            foreach (bool loop in new[] { true, false })
            {
                Spline path = Make<Spline>();
                // Four nodes form a 100-unit square. Its length is 400 when it loops through the
                // closing edge and 300 when it does not.
                foreach (Vector3 node in new[] { Vector3.zero, Vector3.right, new Vector3(1, 0, 1), Vector3.forward }) path.nodes.Add(new SplineNode(node * 100));
                path.IsLoop = loop;
                MoveOnPathRigid rival = Make<MoveOnPathRigid>();
                rival.FlightPath = path;
                rival.currentStats = new MoveOnPathRigid.RacerStats();
                // Each start point is 10 short of the path's end. Default RacerStats then move the
                // rival 14.2 within the 0.1 s frame.
                rival.StartAt = loop ? 390 : 290;
                rival.transform.position = new Vector3(7, 7, 7);
                Frames(1, 0.1f);
                // On the loop, progress wraps and the rival is placed at the first node. On the
                // open path, progress runs past 300 to 304.2 and the transform is left where it
                // was.
                Assert.Equal(loop ? 0 : 304.2f, rival.flightProgress, 3);
                Assert.Equal(loop ? Vector3.zero : new Vector3(7, 7, 7), rival.transform.position);
            }
        }
    }
}
