/*
 * Exercises the combo HUD (ComboUI with two ComboHolder slots) and the stage-complete card
 * (StageConpleteControl with RankHolder) by setting static game values and stepping frames.
 * MakePlayer gives the player its phase names and release thresholds. MakeHud and MakeCard build
 * their objects inactive, wire them, then activate them, so start-up code sees every field already
 * set. The handler field survives between MakeCard calls inside one test, so a second card reads
 * the records and unlocks the first one wrote. Stage must run before MakeCard, because the card's
 * results are asserted right after its first frame.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J32 the combo HUD, J33 the stage results and rank.</summary>
    public class ResultsTests : GameTest
    {
        /// <summary>
        /// Scale curve that starts at 1, peaks at 1.5 halfway and ends at 1. A finished pop
        /// therefore settles back near 1, which is why the phase test expects a settled scale under
        /// 1.1.
        /// </summary>
        static readonly AnimationCurve Pop = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1.5f), new Keyframe(1, 1));
        /// <summary>
        /// Three distinct instances, so Assert.Same can tell from the text's fontMaterial which
        /// phase a holder is in: index 1 for phase 2 and index 2 for phase 3.
        /// </summary>
        readonly Material[] phaseMats = { new Material(), new Material(), new Material() };
        Animator hudAnim, characterAnim;
        /// <summary>
        /// Captured by the builders so tests can read what the HUD and the notification system
        /// wrote.
        /// </summary>
        TextMeshProUGUI counter, release, multiplier, noticeTitle, noticeText;
        /// <summary>
        /// Stays null until the first MakeCard call; later calls in the same test skip the player,
        /// handler and notification setup.
        /// </summary>
        GameHandler handler;

        static TextMeshProUGUI Text() => Make<TextMeshProUGUI>();

        static ComboSystemProfileGeneral.ComboRelease Release(int threshold, string name, Color color)
        {
            return new ComboSystemProfileGeneral.ComboRelease { Threshold = threshold, Name = name, EffectColor = color };
        }

        /// <summary>
        /// Gives speed three phase names and rail one. With secondStarDivider 2, a speed of 4.2
        /// stays in phase 2 because phase 3 only starts at 9. Rings get a name only in the test
        /// that sets RingPh1.
        /// </summary>
        void MakePlayer()
        {
            var player = Make<PlayerBhysics>("Player");
            characterAnim = player.gameObject.AddComponent<Animator>();
            player.Resources.CharacterAnimator = characterAnim;
            var names = ScriptableObject.CreateInstance<ComboSystemProfile>();
            names.SpeedPh1 = "Speed";
            names.SpeedPh2 = "Fast";
            names.SpeedPh3 = "Sonic Speed";
            names.RailPh1 = "Rail";
            var general = ScriptableObject.CreateInstance<ComboSystemProfileGeneral>();
            general.secondStarDivider = 2;
            // Thresholds go in ascending order. 12 points reach only Nice, which shows as red
            // FF0000FF. Any total of 25 or more reaches Great, which shows as green 00FF00FF in
            // the release text.
            general.ComboReleases = new[] { Release(10, "Nice", Color.red), Release(25, "Great", Color.green) };
            player.Resources.ComboSystemProfile = names;
            player.Resources.ComboSystemGlobalProfile = general;
        }

        /// <summary>
        /// Adding components to an inactive GameObject holds back their Awake until
        /// SetActive(true). The HUD's start-up code therefore runs only after every serialized
        /// field below is filled.
        /// </summary>
        ComboUI MakeHud()
        {
            MakePlayer();
            var go = new GameObject("ComboHUD");
            go.SetActive(false);
            var ui = go.AddComponent<ComboUI>();
            hudAnim = go.AddComponent<Animator>();
            Set(ui, "ComboHudAnim", hudAnim);
            Set(ui, "ComboCounter", counter = Text());
            Set(ui, "ComboText", release = Text());
            Set(ui, "ComboMultiplier", multiplier = Text());
            // Starts transparent; the tests check that alpha rises above 0 once the multiplier is
            // over 1 and returns to 0 when it drops back to 1.
            multiplier.color = Color.clear;
            Set(ui, "HorAxis", Pop);
            Set(ui, "VertAxis", Pop);
            // Two slots: a second combo type running at the same time takes slot 1 while slot 0 is
            // busy.
            ui.ComboHolders = new ComboUI.Combo[2];
            for (int i = 0; i < 2; i++)
            {
                var h = new GameObject("Holder" + i, typeof(RectTransform)).AddComponent<ComboHolder>();
                h.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 50);
                h.ComboText = Text();
                // Each star has a first and a second fill image; the speed value fills the first
                // stars before the second ones.
                h.Stars = new ComboHolder.TrickStar[3];
                for (int s = 0; s < 3; s++)
                {
                    h.Stars[s] = new ComboHolder.TrickStar { Pin = new GameObject("Pin"), FirstStar = Make<Image>(), SecondStar = Make<Image>() };
                }
                // Fills matPhase1, matPhase2 and matPhase3 with phaseMats[0..2] in that order.
                for (int m = 0; m < 3; m++)
                {
                    Set(h, "matPhase" + (m + 1), phaseMats[m]);
                }
                // Phase 1 colour is white, yet the stars and the phase 2 text turn yellow in the
                // first test; those colours come from ComboUI.SetColors.
                Set(h, "colorPhase1", Color.white);
                Set(h, "HorAxis", Pop);
                Set(h, "VertAxis", Pop);
                ui.ComboHolders[i] = new ComboUI.Combo { Holder = h };
            }
            go.SetActive(true);
            return ui;
        }

        [Fact]
        public void ComboTakesAHolderFollowsItsValueAndBanksItsPoints()
        {
            ComboUI ui = MakeHud();
            ComboHolder holder = ui.ComboHolders[0].Holder;
            // SetColors is static and is called before the first frame, so the holder picks up
            // yellow when it takes the combo.
            ComboUI.SetColors(Color.yellow, Color.cyan);
            ComboSystem.ComboSpeed = 0.5f;
            // One frame is enough for slot 0 to claim the new speed combo and show the phase 1
            // name.
            Frames(1);
            Assert.Equal(ComboUI.ComboType.Speed, ui.ComboHolders[0].ActiveComboType);
            Assert.Equal("Speed", holder.ComboText.text);
            Assert.Equal(Color.yellow, holder.Stars[0].FirstStar.color);
            // The holder text fades in; 30 frames bring its alpha to full.
            Frames(30);
            Assert.True(holder.ComboText.color.a >= 1f);

            // Phase 2 above 3, stars follow: 4.2 fills all three first stars and 0.6 of the second.
            ComboSystem.ComboSpeed = 4.2f;
            Frames(2);
            Assert.Equal("Fast", holder.ComboText.text);
            Assert.Same(phaseMats[1], holder.ComboText.fontMaterial);
            Assert.Equal(Color.yellow, holder.ComboText.color);
            Assert.All(holder.Stars, s => Assert.Equal(1f, s.FirstStar.fillAmount));
            Assert.Equal(0.6f, holder.Stars[0].SecondStar.fillAmount, 3);

            ComboSystem.Multiplier = 2;
            // Sixteen frames puts the multiplier's pop partway through, where its x scale is still
            // above 1.2.
            Frames(16);
            Assert.Equal("2x Multiplier!", multiplier.text);
            Assert.True(multiplier.rectTransform.localScale.x > 1.2f);
            Assert.True(multiplier.color.a > 0);

            // Speed goes back to 0 before the clear so the slot can switch to Off. The clear then
            // banks the 30 points.
            ComboSystem.ComboSpeed = 0;
            ComboSystem.ComboPoints = 30;
            ui.ClearCombo();
            Assert.Equal("<color=#00FF00FF>+30 Great", release.text);
            Assert.True(hudAnim.GetBool("DropResult"));
            // The counter counts up by one per frame: it shows 01 right after the clear and 1 + 29
            // = 30 after 29 more frames.
            Assert.Equal("01", counter.text);
            Frames(29);
            Assert.Equal("30", counter.text);
            Assert.Equal(ComboUI.ComboType.Off, ui.ComboHolders[0].ActiveComboType);
            // After 150 more frames the freed holder has faded out and its progression has been
            // reset to 0.
            Frames(150);
            Assert.True(holder.ComboText.color.a <= 0);
            Assert.Equal(0f, holder.ComboProgression);
        }

        /// <summary>
        /// Uses the real ComboSystem on the player instead of setting combo values by hand. The 25
        /// points banked at the end come from one speed step plus 12 rings × 2.
        /// </summary>
        [Fact]
        public void SpeedAndRingsRunAComboWithTheirMultiplierThatIsBankedWhenTheyFall()
        {
            ComboUI ui = MakeHud();
            PlayerBhysics player = Object.FindObjectOfType<PlayerBhysics>();
            player.Resources.ComboSystemProfile.RingPh1 = "Rings";
            // ActionManager is put in the player's resources before ComboSystem is added.
            player.Resources.Actions = player.gameObject.AddComponent<ActionManager>();
            var touch = player.gameObject.AddComponent<Objects_Interaction>();
            player.gameObject.AddComponent<ComboSystem>();

            // A second and a half of speed is one step, then twelve rings at a multiplier of 2.
            player.SpeedMagnitude = 100;
            EngineHost.RunFor(1.5f);
            player.SpeedMagnitude = 0;
            for (int i = 0; i < 12; i++)
                typeof(Objects_Interaction).GetMethod("OnTriggerEnter", Any).Invoke(touch, new object[] { new GameObject("Ring") { tag = "Ring" }.AddComponent<SphereCollider>() });
            Frames(1);
            // Slot 0 still holds the speed combo, so the ring combo goes to slot 1.
            Assert.Equal("Rings", ui.ComboHolders[1].Holder.ComboText.text);
            Assert.Equal("2x Multiplier!", multiplier.text);
            // No points are banked while the combos are still running.
            Assert.Equal(0, ComboSystem.ComboPoints);

            // Thirteen seconds with no speed and no rings lets the combos fall. The 25 points are
            // then banked, become the best combo and are shown in full by the counter.
            EngineHost.RunFor(13);
            Assert.Equal(25, ComboSystem.ComboPoints);
            Assert.Equal(25, ComboSystem.BestCombo);
            Assert.Equal("<color=#00FF00FF>+25 Great", release.text);
            Assert.Equal("25", counter.text);
            Assert.Equal(ComboUI.ComboType.Off, ui.ComboHolders[1].ActiveComboType);
        }

        /// <summary>
        /// Rail arrives a frame before speed, so rail gets slot 0 and speed gets slot 1.
        /// </summary>
        [Fact]
        public void HoldersGoInTurnAndQuickPhaseChangesEndOnTheLast()
        {
            ComboUI ui = MakeHud();
            ComboSystem.ComboRail = 1;
            Frames(1);
            ComboSystem.ComboSpeed = 1;
            Frames(1);
            Assert.Equal("Rail", ui.ComboHolders[0].Holder.ComboText.text);
            Assert.Equal("Speed", ui.ComboHolders[1].Holder.ComboText.text);

            // Phase 3 starts at 3 + 3 x divider; two changes inside one pop.
            ComboHolder holder = ui.ComboHolders[1].Holder;
            // 5 is above 3 and below 9, so it is phase 2; the jump to 9 one frame later reaches
            // phase 3 while the phase 2 pop is still playing.
            ComboSystem.ComboSpeed = 5;
            Frames(1);
            ComboSystem.ComboSpeed = 9;
            Frames(3);
            Assert.Equal("Sonic Speed", holder.ComboText.text);
            Assert.Same(phaseMats[2], holder.ComboText.fontMaterial);
            Frames(30);
            // Two consecutive frames with the same scale show the pop has finished, not just
            // paused mid-curve.
            Vector3 settled = holder.ComboText.rectTransform.localScale;
            Frames(1);
            Assert.Equal(settled, holder.ComboText.rectTransform.localScale);
            Assert.True(settled.x < 1.1f);

            // The multiplier sits under the two used slots, then fades when it drops to 1.
            ComboSystem.Multiplier = 3;
            // 600 frames lets the multiplier slide to its place below the two busy slots, at -115
            // on y.
            Frames(600);
            Assert.Equal(-115f, multiplier.rectTransform.anchoredPosition.y, 1);
            ComboSystem.Multiplier = 1;
            // When the multiplier falls to 1 it fades to alpha 0 and its y goes back to
            // MultiplierOffSet.y.
            Frames(120);
            Assert.Equal(0f, multiplier.color.a);
            Assert.Equal(ui.MultiplierOffSet.y, multiplier.rectTransform.anchoredPosition.y);
        }

        /// <summary>
        /// A first clear of 12 shows the full total with its release name. The next clear, at 20,
        /// shows only the plain gain of 20 − 12 = 8. With CountOnlyCombos on, a total of 26 is
        /// shown in full again, as +26 Great.
        /// </summary>
        [Fact]
        public void ReleaseShowsTheGainOrTheTotalAndResetJumps()
        {
            ComboUI ui = MakeHud();
            ComboSystem.ComboPoints = 12;
            ui.ClearCombo();
            Assert.Equal("<color=#FF0000FF>+12 Nice", release.text);
            Frames(20);
            ComboSystem.ComboPoints = 20;
            ui.ClearCombo();
            Assert.Equal("+8", release.text);
            Frames(20);
            ComboSystem.CountOnlyCombos = true;
            ComboSystem.ComboPoints = 26;
            ui.ClearCombo();
            Assert.Equal("<color=#00FF00FF>+26 Great", release.text);

            // Reset stops the count and shows the total; the next clear has nothing to bank.
            ComboSystem.ComboPoints = 40;
            // ResetCombo makes the counter jump to the total at once, and it does not move over
            // the next 10 frames.
            ui.ResetCombo();
            Assert.Equal("40", counter.text);
            Frames(10);
            Assert.Equal("40", counter.text);
            // The trigger is reset first, so the check below only sees what this ClearCombo does;
            // with nothing left to bank it does not drop a result.
            hudAnim.ResetTrigger("DropResult");
            ui.ClearCombo();
            Assert.False(hudAnim.GetBool("DropResult"));
        }

        /// <summary>
        /// On the first call it builds the player, a handler with both scene names, and a HUD whose
        /// NotificationSystem is wired before activation. On every call it builds a new results
        /// object: the card's text fields filled by name, a rank object, controls, five rank
        /// sliders, and an audio source with a clip. After activation it runs one frame, so the
        /// records, unlocks, notices and save are already written when it returns.
        /// </summary>
        StageConpleteControl MakeCard(out RankHolder rank)
        {
            if (handler == null)
            {
                MakePlayer();
                handler = Make<GameHandler>();
                handler.MainMenuScene = "MainMenu";
                handler.StoryModeScene = "Story";
                var hud = new GameObject("HUD");
                hud.SetActive(false);
                var n = hud.AddComponent<NotificationSystem>();
                n.NotificationTitle = noticeTitle = Text();
                n.NotificationText = noticeText = Text();
                n.NotificationPanel = new GameObject("Notice");
                n.HintPanel = new GameObject("Hint");
                hud.SetActive(true);
            }
            var go = new GameObject("Results");
            go.SetActive(false);
            var card = go.AddComponent<StageConpleteControl>();
            rank = go.AddComponent<RankHolder>();
            go.AddComponent<AudioSource>().clip = new AudioClip("Confirm", 1);
            foreach (string f in new[] { "LevelNameText", "ChallengeNameText", "TimeCounter", "RingCounter", "ComboCounter", "TimeNewRec", "Continue", "Restart" })
            {
                Set(card, f, Text());
            }
            card.RankObject = new GameObject("Rank");
            card.ControlHolder = new GameObject("Controls");
            foreach (string f in new[] { "RankSSlider", "RankASlider", "RankBSlider", "RankCSlider", "RankDSlider" })
            {
                Set(rank, f, Make<Image>());
            }
            rank.RankDColor = Color.green;
            rank.RankText = Text();
            // The curve holds 2 over its whole range. Over the 90 frames after StartRank this
            // fills the D slider and half of the C slider.
            rank.ProgressionSpeed = new AnimationCurve(new Keyframe(0, 2), new Keyframe(1, 2));
            go.SetActive(true);
            Frames(1);
            return card;
        }

        /// <summary>
        /// Shared results. 125.25 s is 2 × 60 + 5.25, so the card shows 02:05.250. 7 rings show as
        /// 007, and the combo shows 23.
        /// </summary>
        static void Stage(GameHandler.GameMode mode, GameHandler.Character character, LevelSelect.LevelName level, int challenge)
        {
            GameHandler.CurrentGamemode = mode;
            GameHandler.PlayerCharacter = character;
            GameHandler.CurrentLevel = level;
            GameHandler.ChallengeNo = challenge;
            LevelProgressControl.GameTimer = 125.25f;
            Objects_Interaction.RingAmount = 7;
            ComboSystem.ComboPoints = 23;
            LevelProperties.TimePoints = 120;
        }

        /// <summary>
        /// Holds the button for one frame and releases it the next, so each call is exactly one
        /// press.
        /// </summary>
        static void Press(string button)
        {
            EngineHost.SetButton(button, true);
            Frames(1);
            EngineHost.SetButton(button, false);
            Frames(1);
        }

        [Fact]
        public void ChallengeCardWritesRecordRankUnlockAndSaveThenContinues()
        {
            // Challenge 2 of Hill Top Zone for Sonic, with no earlier record, so the time counts
            // as a new record.
            Stage(GameHandler.GameMode.Challenge, GameHandler.Character.Sonic, LevelSelect.LevelName.Level_Hill_Top_Zone, 2);
            StageConpleteControl card = MakeCard(out RankHolder rank);
            Assert.Equal("Hill Top Zone", card.LevelNameText.text);
            Assert.Equal("Challenge 02 Complete!", card.ChallengeNameText.text);
            Assert.Equal("02:05.250", card.TimeCounter.text);
            Assert.True(card.TimeNewRec.gameObject.activeSelf);
            // Time and rank are stored at index 2, the challenge number. Unlock slot 2 is set too,
            // and the notice calls it Challenge 3.
            Assert.Equal(125.25f, handler.Sonic_Hill_Top_Zone[2]);
            Assert.Equal("007", card.RingCounter.text);
            Assert.Equal("23", card.ComboCounter.text);
            Assert.Equal(1.5f, rank.FinalScore);
            Assert.Equal(2, handler.Sonic_Rank_Level_Hill_Top_Zone[2]);
            Assert.True(handler.Level_Hill_Top_Zone_Unlock[2]);
            Assert.Equal("New Challenge Unlocked!", noticeTitle.text);
            Assert.Equal("Hill Top Zone Challenge 3 has been unlocked!", noticeText.text);
            // The save file in DataFolder holds the new time by the time the card has finished its
            // first frame.
            Assert.Contains("125.25", File.ReadAllText(Path.Combine(DataFolder, "GameData.GT")));

            // The rank animation runs only after StartRank. After 90 frames it shows D in
            // RankDColor and sets the character's Trick to 1 and GenericT.
            rank.StartRank();
            Frames(90);
            Assert.Equal("D", rank.RankText.text);
            Assert.Equal(Color.green, rank.RankText.color);
            Assert.Equal(1f, rank.RankDSlider.fillAmount);
            Assert.Equal(0.5f, rank.RankCSlider.fillAmount);
            Assert.Equal(1, characterAnim.GetInteger("Trick"));
            Assert.True(characterAnim.GetBool("GenericT"));

            // Before EnableControls a press loads nothing. After it, Continue reads Main Menu and
            // the same press loads the main menu scene.
            Press("A-Jump");
            Assert.Empty(EngineHost.LoadedScenes);
            card.EnableControls();
            Assert.Equal("Main Menu", card.Continue.text);
            Press("A-Jump");
            Assert.Equal(new[] { "MainMenu" }, EngineHost.LoadedScenes);
        }

        [Fact]
        public void StoryUnlocksOnceAndContinuesToTheStory()
        {
            // Story mode hides the challenge name and unlocks Hidden Base slot 0 with its own
            // notice.
            Stage(GameHandler.GameMode.Story, GameHandler.Character.Sonic, LevelSelect.LevelName.Level_Hidden_Base, 1);
            StageConpleteControl card = MakeCard(out _);
            Assert.False(card.ChallengeNameText.gameObject.activeSelf);
            Assert.True(handler.Level_Hidden_Base_Unlock[0]);
            Assert.Equal("Hidden Base Unlocked!", noticeTitle.text);

            // The title is cleared so the check on the second card proves that card wrote no
            // notice.
            noticeTitle.text = "";
            // The second card reuses the handler. The same time is not a new record and the unlock
            // is not announced again. In story mode Restart is hidden and Continue loads the story
            // scene.
            card = MakeCard(out _);
            Assert.False(card.TimeNewRec.gameObject.activeSelf);
            Assert.Equal("", noticeTitle.text);
            card.EnableControls();
            Assert.False(card.Restart.gameObject.activeSelf);
            Press("A-Jump");
            Assert.Contains("Story", EngineHost.LoadedScenes);
        }

        [Fact]
        public void TimeAttackLeavesComboOutKeepsBetterRecordsAndRestarts()
        {
            Stage(GameHandler.GameMode.TimeAttack, GameHandler.Character.Sonic, LevelSelect.LevelName.Level_Sunset_Boulevard, 0);
            // The handler is made here with better records, so MakeCard skips its own setup and
            // builds no notification HUD in this test.
            MakePlayer();
            handler = Make<GameHandler>();
            handler.Sonic_Sunset_Boulevard[0] = 100f;
            handler.Sonic_Rank_Level_Sunset_Boulevard[0] = 5;
            StageConpleteControl card = MakeCard(out RankHolder rank);
            Assert.Equal("Time Attack", card.ChallengeNameText.text);
            Assert.False(card.RingCounter.gameObject.activeSelf || card.ComboCounter.gameObject.activeSelf);
            // A time of 125.25 is worse than the stored 100, so neither the record nor the stored
            // rank of 5 changes, and nothing is unlocked.
            Assert.Equal(1.2f, rank.FinalScore, 4);
            Assert.False(card.TimeNewRec.gameObject.activeSelf);
            Assert.Equal(100f, handler.Sonic_Sunset_Boulevard[0]);
            Assert.Equal(5, handler.Sonic_Rank_Level_Sunset_Boulevard[0]);
            Assert.DoesNotContain(true, handler.Level_Sunset_Boulevard_Unlock);

            // The pause controller is built inactive and set as the instance. After Y-LightDash it
            // allows pausing again, and the stage scene loads.
            var pauseObject = new GameObject("Pause");
            pauseObject.SetActive(false);
            PauseController.instance = pauseObject.AddComponent<PauseController>();
            Make<LevelSelect>();
            card.EnableControls();
            Press("Y-LightDash");
            Assert.True(PauseController.instance.CanPause);
            Assert.Equal(new[] { "Main" }, EngineHost.LoadedScenes);
        }

        [Fact]
        public void OceanParadiseFoldsLateChallengesIntoSlotOneAndUnlocksNothingPastTheEnd()
        {
            // Challenge 6 in Ocean Paradise is stored at slot 1, and nothing is unlocked or
            // announced.
            Stage(GameHandler.GameMode.Challenge, GameHandler.Character.Mighty, LevelSelect.LevelName.Level_Ocean_Paradise, 6);
            MakeCard(out _);
            Assert.Equal(125.25f, handler.Mighty_Ocean_Paradise[1]);
            Assert.Equal(2, handler.Mighty_Rank_Level_Ocean_Paradise[1]);
            Assert.DoesNotContain(true, handler.Level_Ocean_Paradise_Unlock);
            Assert.Equal("", noticeTitle.text);
        }

        [Fact]
        public void FailedCardHidesResultsWritesNothingButSaves()
        {
            Stage(GameHandler.GameMode.Challenge, GameHandler.Character.Sonic, LevelSelect.LevelName.Level_Hill_Top_Zone, 2);
            // EndCard is static, so the failed state also holds for the second card built in this
            // test.
            StageConpleteControl.EndCard = StageConpleteControl.levelEndCard.MissionFailed;
            StageConpleteControl card = MakeCard(out _);
            Assert.Equal("Challenge 02 Failed!", card.ChallengeNameText.text);
            // A failed card hides the time, rings, combo and rank, labels Restart Try Again, and
            // stores no time or rank. It still writes the save file.
            Assert.All(new[] { card.TimeCounter.gameObject, card.RingCounter.gameObject, card.ComboCounter.gameObject, card.RankObject }, g => Assert.False(g.activeSelf));
            Assert.Equal("Try Again", card.Restart.text);
            Assert.Equal(0f, handler.Sonic_Hill_Top_Zone[2]);
            Assert.Equal(0, handler.Sonic_Rank_Level_Hill_Top_Zone[2]);
            Assert.True(File.Exists(Path.Combine(DataFolder, "GameData.GT")));

            // In time attack, a failed card shows the message for skipping the start post instead.
            GameHandler.CurrentGamemode = GameHandler.GameMode.TimeAttack;
            card = MakeCard(out _);
            Assert.Equal("You Skiped the Start post!Try Again!", card.ChallengeNameText.text);
        }
    }
}
