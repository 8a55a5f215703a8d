/*
 * Runs cutscene dialogue through a DialogueManager built in code and checks typing speed, inline
 * tags, name colouring, portraits, sound, automatic progression and what the story does after a
 * scene's last line. Build puts one child cutscene per scene ID under an inactive root and fills
 * every public component field by reflection. It then activates the root, so the manager starts on
 * the scene chosen by story progression. Press simulates one A-Jump press: on a line still typing
 * it completes the line, and on a finished line it advances. Afterwards the static GameHandler
 * values and the save file show what was unlocked, loaded and saved.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J42 cutscene dialogue and story progression, J43 portrait poses.</summary>
    public class DialogueTests : GameTest
    {
        GameHandler handler;
        DialogueManager manager;
        /// <summary>
        /// An optional hook that Build runs on the manager before activating it, for fields that
        /// must be set when the manager starts.
        /// </summary>
        Action<DialogueManager> inspector;

        string SaveFile
        {
            // The save file in the test data folder; one test checks that it was never written.
            get { return Path.Combine(DataFolder, "GameData.GT"); }
        }

        static Dialog Line(string text, Dialog.Characters actor = Dialog.Characters.Tails)
        {
            return new Dialog { Sentence = text, Actor = actor };
        }

        static Dialogue Scene(Dialogue.Progression action, int next, params Dialog[] lines)
        {
            return new Dialogue { AfterDialogAction = action, NextScene = next, sentences = lines };
        }

        // The manager with every inspector reference filled and one child cutscene per scene, as
        // the story scene holds them.
        DialogueManager Build(params (int id, Dialogue dialogue)[] scenes)
        {
            handler = Make<GameHandler>();
            handler.MainMenuScene = "MainMenu";
            var root = new GameObject("Dialogue");
            root.SetActive(false);
            root.AddComponent<AudioSource>();
            foreach (var scene in scenes)
            {
                // Each scene becomes a child cutscene carrying its ID, which lets progression 12
                // pick scene 12 rather than scene 5.
                var cutscene = new GameObject("Cutscene" + scene.id).AddComponent<Cutscene_Dialogue>();
                cutscene.transform.SetParent(root.transform);
                cutscene.SceneID = scene.id;
                cutscene.dialogue = scene.dialogue;
            }
            manager = root.AddComponent<DialogueManager>();
            // Every public field whose type is a Component gets a fresh object with that
            // component, so the texts, images, animators and audio sources all exist.
            foreach (FieldInfo f in typeof(DialogueManager).GetFields())
            {
                if (typeof(Component).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(manager, new GameObject(f.Name).AddComponent(f.FieldType));
                }
            }
            // ButtonPromps is a GameObject rather than a component, so the loop above skips it.
            manager.ButtonPromps = new GameObject("Prompt");
            // These colour strings appear in the expected rich text, for example
            // "<color=#00F>Sonic</color>".
            manager.SonicColor = "#00F";
            manager.SecretColor = "#888";
            inspector?.Invoke(manager);
            // The root is activated last, so the manager starts only after every reference and the
            // hook are set.
            root.SetActive(true);
            return manager;
        }

        static void Press()
        {
            // The button is held for exactly one frame and then released, so each call counts as a
            // single press.
            EngineHost.SetButton("A-Jump", true);
            Frames(1);
            EngineHost.SetButton("A-Jump", false);
        }

        [Fact]
        public void StoryCutsceneTypesItsLinesThenLoadsTheStage()
        {
            // Current progression 12 selects scene 12. Saved progression 10 is below it.
            GameHandler.StoryCurrenProgression = 12;
            GameHandler.SavedStoryProgression = 10;
            Dialogue stage = Scene(Dialogue.Progression.LoadStage, 13, Line("Hello there"), Line("Bye"));
            stage.LevelToGo = LevelSelect.LevelName.Level_Ocean_Paradise;
            stage.MissionToGo = 3;
            stage.MissionInfo = "Reach the goal";
            Build((5, Scene(Dialogue.Progression.End, 0, Line("Wrong scene"))), (12, stage));

            // The first line is up and the box is open before any frame has run.
            Assert.Equal("Hello there", manager.SentenceText.text);
            Assert.True(manager.boxAnim.GetBool("IsOpen"));
            // The default ChatSpeed, 0.05 s, shows 20 characters a second.
            Frames(10, 0.05f);
            // Ten frames of 0.05 s make 0.5 s, which shows 10 characters at 20 a second.
            Assert.Equal(10, manager.SentenceText.maxVisibleCharacters);
            Assert.False(manager.ButtonPromps.activeSelf);

            // The first press shows the rest of the line along with the prompt; the second moves
            // on.
            Press();
            Assert.True(manager.SentenceText.maxVisibleCharacters >= "Hello there".Length);
            Assert.True(manager.ButtonPromps.activeSelf);
            Press();
            Assert.Equal("Bye", manager.SentenceText.text);

            // The last line finishes and advances by itself after AutoProgressionTimer.
            EngineHost.RunFor(1.3f);
            // The LoadStage scene copies its mission, level and info into GameHandler, then loads
            // the loading HUD followed by the level.
            Assert.Equal(3, GameHandler.ChallengeNo);
            Assert.Equal("Level_Ocean_Paradise", GameHandler.SHLevelFile);
            Assert.Equal(LevelSelect.LevelName.Level_Ocean_Paradise, GameHandler.CurrentLevel);
            Assert.Equal("Reach the goal", GameHandler.SHLevelInfo);
            Assert.Equal(new[] { "HUD_LoadingScreen", "Level_Ocean_Paradise" }, EngineHost.LoadedScenes);
            // Saved progression rises to the finished scene 12, current progression moves to
            // NextScene 13, and the save records 12.
            Assert.Equal(12, GameHandler.SavedStoryProgression);
            Assert.Equal(13, GameHandler.StoryCurrenProgression);
            Assert.Equal(12, SaveSystem.GetGameSave().StoryCurrentID);
        }

        [Fact]
        public void SpeedAndPauseTagsAreTakenOutAndPaceTheText()
        {
            Build((0, Scene(Dialogue.Progression.End, 0, Line("Hi<Pause=1> Sonic<Speed=4>abc", Dialog.Characters.Sonic))));

            // The Pause and Speed tags are removed, and the name Sonic is wrapped in SonicColor in
            // the sentence as well as in the name.
            Assert.Equal("Hi <color=#00F>Sonic</color>abc", manager.SentenceText.text);
            Assert.Equal("<color=#00F>Sonic</color>", manager.NameText.text);
            Frames(20, 0.05f);
            // Twenty frames make 1 s. "Hi" took 0.1 s and the 1 s pause is still holding at 2
            // characters.
            Assert.Equal(2, manager.SentenceText.maxVisibleCharacters);
            // After the pause " Sonic" goes at 20 a second, then "abc" at 4.
            Frames(10, 0.05f);
            // "Hi Sonic" is 8 visible characters; the colour tags are not counted.
            Assert.Equal(8, manager.SentenceText.maxVisibleCharacters);
            Frames(5, 0.05f);
            // At 4 characters a second, another 0.25 s adds one character of "abc".
            Assert.Equal(9, manager.SentenceText.maxVisibleCharacters);
        }

        [Fact]
        public void SecretNamesAndNocolorLinesAreNotColouredByName()
        {
            Build((0, Scene(Dialogue.Progression.End, 0, Line("<Nocolor>Sonic? Shadow.", Dialog.Characters.Char_Secret), Line("Me", Dialog.Characters.Char_Hidden))));

            // <Nocolor> removes itself and keeps "Sonic" plain. Char_Secret's name shows as "? ?
            // ?" in SecretColor.
            Assert.Equal("Sonic? Shadow.", manager.SentenceText.text);
            Assert.Equal("<color=#888>? ? ?</color>", manager.NameText.text);
            Press();
            Press();
            // A Char_Hidden speaker gets an empty name.
            Assert.Equal("", manager.NameText.text);
        }

        [Fact]
        public void EachLinePlacesTheBoxCrossFadesPortraitsAndSetsTheSound()
        {
            Sprite first = new Sprite(), second = new Sprite(), bg1 = new Sprite(), bg2 = new Sprite();
            AudioClip voice = new AudioClip("Voice", 5), song = new AudioClip("Song", 60), wind = new AudioClip("Wind", 60);
            Dialog a = Line("One"), b = Line("Two");
            a.BoxPlacement = Dialog.BoxPosition.Left;
            a.ActorPose_L = first;
            a.ActorOnFrame_L = true;
            a.Background = bg1;
            a.VoiceLine = voice;
            a.Music = song;
            a.MusicVolume = 0.5f;
            a.MusicStartAt = 3;
            a.Envioriment = wind;
            b.BoxPlacement = Dialog.BoxPosition.Hidden;
            b.ActorPose_L = second;
            b.Background = bg2;
            b.Envioriment = wind;
            Build((0, Scene(Dialogue.Progression.End, 0, a, b)));

            // Left placement sets Place to 1.
            Assert.Equal(1, manager.boxAnim.GetInteger("Place"));
            Assert.True(manager.Char_L_Anim.GetBool("Display"));
            // The first pose goes to the B portrait and the first background to BackgroungB with
            // DisplayB on, so the next line can fade to the A layers.
            Assert.Same(first, manager.Character_LB.sprite);
            Assert.Same(bg1, manager.BackgroungB.sprite);
            Assert.True(manager.bgAnim.GetBool("DisplayB"));
            Assert.Same(voice, manager.Voices.clip);
            Assert.True(manager.Voices.isPlaying);
            Assert.Equal(0.5f, manager.Music.volume);
            // The music starts at MusicStartAt, 3 s, at volume 0.5.
            Assert.Equal(3f, manager.Music.time);
            Assert.True(manager.Envioriment.isPlaying);
            EngineHost.RunFor(1.1f);
            // After 1.1 s the cross-fade has finished: the B portrait is fully shown and the A
            // portrait is clear.
            Assert.Equal(1f, manager.Character_LB.color.a);
            Assert.Equal(0f, manager.Character_L.color.a);

            // One press advances, because "One" finished typing during the run above.
            Press();
            // Hidden placement closes the box and the left portrait leaves the frame. The new pose
            // and background go to the A layers.
            Assert.False(manager.boxAnim.GetBool("IsOpen"));
            Assert.False(manager.Char_L_Anim.GetBool("Display"));
            Assert.Same(second, manager.Character_L.sprite);
            Assert.Same(bg2, manager.BackgroungA.sprite);
            Assert.False(manager.bgAnim.GetBool("DisplayB"));
            // The second line has no voice clip, so the voice stops.
            Assert.False(manager.Voices.isPlaying);
            // No music clip keeps the song; the same ambience clip goes on without a restart.
            Assert.True(manager.Music.isPlaying && manager.Music.time > 3f);
            Assert.True(manager.Envioriment.time > 1f);
            EngineHost.RunFor(1.1f);
            // The fade has now gone the other way.
            Assert.Equal(1f, manager.Character_L.color.a);
            Assert.Equal(0f, manager.Character_LB.color.a);
        }

        [Fact]
        public void FinishedLinesWaitWithThePromptAndForcedLinesGoSooner()
        {
            Dialog forced = Line("Go");
            forced.ForcedProgress = true;
            Build((0, Scene(Dialogue.Progression.End, 0, Line("Ok"), forced, Line("Next"), Line("Last"))));

            // "Ok" types in about 0.1 s, and by 0.2 s the prompt shows.
            EngineHost.RunFor(0.2f);
            Assert.True(manager.ButtonPromps.activeSelf);
            EngineHost.RunFor(0.9f);
            // At 1.1 s the finished line is still waiting.
            Assert.Equal("Ok", manager.SentenceText.text);
            EngineHost.RunFor(0.1f);
            // By 1.2 s it has advanced by itself.
            Assert.Equal("Go", manager.SentenceText.text);
            // A forced line shows no prompt.
            Assert.False(manager.ButtonPromps.activeSelf);
            // Typed in about 0.15 s, then 1/20 of AutoProgressionTimer.
            EngineHost.RunFor(0.25f);
            Assert.Equal("Next", manager.SentenceText.text);

            // A cutscene triggered mid-dialogue drops the lines left, so "Last" never shows.
            var other = new GameObject("Other").AddComponent<Cutscene_Dialogue>();
            other.dialogue = Scene(Dialogue.Progression.End, 0, Line("Other"));
            // This cutscene has no SceneID and sits outside the manager's root, yet
            // TriggerDialogue still starts it.
            other.TriggerDialogue();
            Assert.Equal("Other", manager.SentenceText.text);
            // Two presses finish "Other", and its End loads the MainMenu scene set on the handler.
            Press();
            Press();
            Assert.Equal(new[] { "MainMenu" }, EngineHost.LoadedScenes);
        }

        [Fact]
        public void NextSceneUnlocksAndChainsAndTheStoryEndGoesToTheMenu()
        {
            // Saved progression 30 is ahead of the current scene 10.
            GameHandler.StoryCurrenProgression = 10;
            GameHandler.SavedStoryProgression = 30;
            GameHandler.CurrentGamemode = GameHandler.GameMode.Story;
            Dialogue first = Scene(Dialogue.Progression.NextScene, 11, Line("A"));
            first.UnlockCharacter = true;
            first.CharToUnlock = GameHandler.Character.Mighty;
            Build((10, first), (11, Scene(Dialogue.Progression.End, 0, Line("B"))));

            // Two presses finish "A" and chain to scene 11 without loading anything.
            Press();
            Press();
            // Scene 10 unlocks Mighty. Saved progression keeps 30 because it is already ahead.
            Assert.True(handler.MightyUnlocked);
            Assert.Equal(30, GameHandler.SavedStoryProgression);
            Assert.Equal(11, GameHandler.StoryCurrenProgression);
            Assert.Equal("B", manager.SentenceText.text);

            Press();
            Press();
            // Ending the story sets both progression values to 50, turns on the radar, clears the
            // game mode, loads the main menu and saves 50.
            Assert.Equal(50, GameHandler.SavedStoryProgression);
            Assert.Equal(50, GameHandler.StoryCurrenProgression);
            Assert.True(handler.RadarAvailiable);
            Assert.Equal(GameHandler.GameMode.None, GameHandler.CurrentGamemode);
            Assert.Equal(new[] { "MainMenu" }, EngineHost.LoadedScenes);
            Assert.Equal(50, SaveSystem.GetGameSave().StoryCurrentID);
        }

        [Fact]
        public void DebugStoryChainsFromTheOverriddenSceneWithoutUnlockLoadOrSave()
        {
            Dialogue first = Scene(Dialogue.Progression.LoadStage, 12, Line("A"));
            first.UnlockCharacter = true;
            first.CharToUnlock = GameHandler.Character.Mighty;
            // The hook sets the override and the debug flag before the manager starts.
            inspector = m =>
            {
                m.OverideStoryID = 11;
                m.debugingStory = true;
            };
            Build((0, Scene(Dialogue.Progression.End, 0, Line("Zero"))), (11, first), (12, Scene(Dialogue.Progression.End, 0, Line("B"))));

            // OverideStoryID 11 picks scene 11 over scene 0.
            Assert.Equal("A", manager.SentenceText.text);
            Press();
            Press();
            // In debug mode the LoadStage scene chains straight to NextScene 12 instead of loading
            // a level.
            Assert.Equal("B", manager.SentenceText.text);
            Assert.Equal(12, GameHandler.StoryCurrenProgression);
            Assert.False(handler.MightyUnlocked);
            Assert.Empty(EngineHost.LoadedScenes);
            Assert.False(File.Exists(SaveFile));
        }

        [Fact]
        public void PortraitShowsItsPoseMirroredOnTheLeft()
        {
            Sprite idle = new Sprite(), happy = new Sprite();
            var portrait = new GameObject("Portrait");
            // The portrait stays inactive while the Image and poses are set, so Char_Poses starts
            // with both in place.
            portrait.SetActive(false);
            portrait.AddComponent<Image>();
            var poses = portrait.AddComponent<Char_Poses>();
            Set(poses, "poses", new[] { idle, happy });
            poses.Left = true;
            portrait.SetActive(true);
            Frames(1);
            Image image = portrait.GetComponent<Image>();
            Assert.Same(idle, image.sprite);
            // Left mirrors the portrait with an x scale of -1.
            Assert.Equal(-1f, portrait.GetComponent<RectTransform>().localScale.x);

            // Pose 1 shows the second sprite.
            poses.pose = 1;
            Frames(1);
            Assert.Same(happy, image.sprite);
            // A pose past the set is ignored.
            poses.pose = 2;
            Frames(1);
            Assert.Same(happy, image.sprite);
        }
    }
}
