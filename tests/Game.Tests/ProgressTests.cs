/*
 * Tests the GameHandler singleton, saving and loading progress to GameData.GT under DataFolder,
 * character and radar unlocks, collectible counts and the Alt and Ctrl debug key chords. MakeHud
 * builds a notification system whose panel and text fields the tests read to check which message
 * was shown. Most tests create a GameHandler first, because saving needs one: without it, no save
 * file is written.
 */
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J01 the GameHandler singleton, J02 save and load, J03 unlocks and collectibles, J06 debug keys.</summary>
    public class ProgressTests : GameTest
    {
        NotificationSystem notifications;

        /// <summary>
        /// The save file that SaveSystem writes and that a newly made GameHandler loads.
        /// </summary>
        string SaveFile
        {
            get { return Path.Combine(DataFolder, "GameData.GT"); }
        }

        void MakeHud()
        {
            var hud = new GameObject("HUD");
            // The HUD stays inactive until all six panel and text fields are assigned, so the
            // notification system starts with them set.
            hud.SetActive(false);
            notifications = hud.AddComponent<NotificationSystem>();
            notifications.NotificationPanel = new GameObject("Notification");
            notifications.NotificationTitle = Make<TextMeshProUGUI>("Title");
            notifications.NotificationText = Make<TextMeshProUGUI>("Text");
            notifications.HintPanel = new GameObject("Hint");
            notifications.HintTitle = Make<TextMeshProUGUI>("HintTitle");
            notifications.HintText = Make<TextMeshProUGUI>("HintText");
            hud.SetActive(true);
        }

        [Fact]
        public void SecondHandlerDestroysItselfAndChangeCharSetsCharacterPrefabAndColour()
        {
            GameHandler first = Make<GameHandler>();
            GameHandler second = Make<GameHandler>();
            Frames(1);
            // After one frame the second handler has been destroyed, and Unity's overloaded ==
            // reports the destroyed object as null; the static instance stays the first one.
            Assert.True(second == null);
            Assert.Same(first, GameHandler.GHInstance);

            first.Mighty = new GameObject("MightyPrefab");
            first.ChangeChar(GameHandler.Character.Mighty, Color.red);
            Assert.Equal(GameHandler.Character.Mighty, GameHandler.PlayerCharacter);
            Assert.Same(first.Mighty, GameHandler.CharacterSelected);
            Assert.Equal(Color.red, GameHandler.CharacterColor);

            // An undefined character value (42) leaves the selected character unchanged but still
            // applies the new colour.
            first.ChangeChar((GameHandler.Character)42, Color.blue);
            Assert.Equal(GameHandler.Character.Mighty, GameHandler.PlayerCharacter);
            Assert.Equal(Color.blue, GameHandler.CharacterColor);
        }

        [Fact]
        public void SavedProgressIsReadBackByTheNextHandler()
        {
            GameHandler handler = Make<GameHandler>();
            handler.MightyUnlocked = true;
            handler.Sonic_Hill_Top_Zone[2] = 125.25f;
            GameHandler.SavedStoryProgression = 20;
            GameHandler.StoryCurrenProgression = 30;
            SaveSystem.SaveGame();

            // After the reset, a newly made handler loads the file again: StoryCurrenProgression
            // takes the saved 20, not the 30 set before saving.
            EngineHost.Reset();
            GameHandler.SavedStoryProgression = 0;
            GameHandler.StoryCurrenProgression = 0;
            GameHandler loaded = Make<GameHandler>();
            Assert.True(loaded.MightyUnlocked);
            Assert.Equal(125.25f, loaded.Sonic_Hill_Top_Zone[2]);
            Assert.Equal(20, GameHandler.SavedStoryProgression);
            Assert.Equal(20, GameHandler.StoryCurrenProgression);
        }

        [Fact]
        public void CorruptOrMissingSaveLeavesTheHandlerAsItWas()
        {
            Directory.CreateDirectory(DataFolder);
            // The file contents are not valid JSON, so loading must fail quietly and leave the
            // progression (7) and the default five-slot unlock array unchanged.
            File.WriteAllText(SaveFile, "{ not json");
            GameHandler.SavedStoryProgression = 7;
            GameHandler handler = Make<GameHandler>();
            Assert.Equal(7, GameHandler.SavedStoryProgression);
            Assert.Equal(5, handler.Level_Hill_Top_Zone_Unlock.Length);
        }

        [Fact]
        public void ClearGameDataWritesAndReloadsTheDefaults()
        {
            GameHandler handler = Make<GameHandler>();
            handler.RadarAvailiable = true;
            handler.ShadowUnlocked = true;
            GameHandler.SavedStoryProgression = 50;
            // Clearing resets the live handler's fields and the static progression to defaults and
            // writes them to the file as JSON.
            SaveSystem.ClearGameData();
            Assert.False(handler.RadarAvailiable);
            Assert.False(handler.ShadowUnlocked);
            Assert.Equal(0, GameHandler.SavedStoryProgression);
            Assert.Contains("\"RadarAvailiable\":false", File.ReadAllText(SaveFile));
        }

        [Fact]
        public void WithoutAHandlerNothingIsWritten()
        {
            // No handler exists in this test, so SaveGame has nothing to write and the file never
            // appears.
            SaveSystem.SaveGame();
            Assert.False(File.Exists(SaveFile));
        }

        [Fact]
        public void UnlockNotifiesOnceAndSaves()
        {
            MakeHud();
            GameHandler handler = Make<GameHandler>();
            GameHandler.UnlockCharacter(GameHandler.Character.Mighty);
            Assert.True(handler.MightyUnlocked);
            Assert.Equal("Mighty Has been Rescued", notifications.NotificationTitle.text);
            Assert.True(notifications.NotificationPanel.activeSelf);
            Assert.Contains("\"MightyUnlocked\":true", File.ReadAllText(SaveFile));

            // The title is emptied so a second unlock can be checked: unlocking a character that
            // is already unlocked shows no new notification.
            notifications.NotificationTitle.text = "";
            GameHandler.UnlockCharacter(GameHandler.Character.Mighty);
            Assert.Equal("", notifications.NotificationTitle.text);
            GameHandler.UnlockRadar();
            Assert.Equal("Secrets Radar Unlocked", notifications.NotificationTitle.text);
            Assert.True(handler.RadarAvailiable);
        }

        [Fact]
        public void SeventhEmeraldUnlocksSuperAndFourthEmblemClassic()
        {
            MakeHud();
            GameHandler handler = Make<GameHandler>();
            // Emeralds 0 to 5 leave Super locked; only the seventh, index 6, unlocks it and shows
            // the count as 7/7.
            for (int i = 0; i < 6; i++) GameHandler.CollectItem(GameHandler.Collecteable.Emerald, i);
            Assert.False(handler.SuperUnlocked);
            GameHandler.CollectItem(GameHandler.Collecteable.Emerald, 6);
            Assert.True(handler.SuperUnlocked);
            Assert.Equal("You collected a new emerald!(7/7)", notifications.HintText.text);

            // Four emblems unlock Classic and four metal parts unlock Metal, and the unlock is
            // saved. The emblem array has four slots, so index 4 throws.
            for (int i = 0; i < 4; i++) GameHandler.CollectItem(GameHandler.Collecteable.Emblem, i);
            Assert.True(handler.ClassicUnlocked);
            for (int i = 0; i < 4; i++) GameHandler.CollectItem(GameHandler.Collecteable.MetalParts, i);
            Assert.True(handler.MetalUnlocked);
            Assert.Contains("\"ClassicUnlocked\":true", File.ReadAllText(SaveFile));
            Assert.Throws<System.IndexOutOfRangeException>(() => GameHandler.CollectItem(GameHandler.Collecteable.Emblem, 4));
        }

        [Fact]
        public void DebugKeysUnlockEverythingAndWipeOnTheSecondPress()
        {
            MakeHud();
            GameHandler handler = Make<GameHandler>();
            handler.gameObject.AddComponent<SecretsHolder>();
            EngineHost.SetKey(KeyCode.LeftAlt, true);
            EngineHost.SetKey(KeyCode.I, true);
            Frames(1);
            EngineHost.SetKey(KeyCode.I, false);
            Assert.Equal(50, GameHandler.SavedStoryProgression);
            Assert.True(handler.MightyUnlocked && handler.ShadowUnlocked && handler.RayUnlocked && handler.ClassicUnlocked && handler.SuperUnlocked);
            Assert.True(handler.RadarAvailiable && handler.Level_Hidden_Base_Unlock[0]);
            Assert.False(handler.Level_Hidden_Base_Unlock[1]);

            EngineHost.SetKey(KeyCode.O, true);
            Frames(1);
            EngineHost.SetKey(KeyCode.O, false);
            EngineHost.SetKey(KeyCode.LeftAlt, false);
            // Alt+O (with SecretsHolder on the handler) unlocks the fifth Ocean Paradise level and
            // shows the notification.
            Assert.True(handler.Level_Ocean_Paradise_Unlock[4]);
            Assert.Equal("Snooping As Usual I see!", notifications.NotificationTitle.text);

            EngineHost.SetKey(KeyCode.LeftControl, true);
            EngineHost.SetKey(KeyCode.Backspace, true);
            Frames(1);
            // The first Ctrl+Backspace only asks for confirmation and leaves progress as it is.
            Assert.Equal("Are you Sure about that?!", notifications.HintTitle.text);
            Assert.True(handler.MightyUnlocked);
            EngineHost.SetKey(KeyCode.Backspace, false);
            Frames(1);
            // Backspace is released for a frame and pressed again while Ctrl is held, which
            // confirms the wipe: unlocks are cleared and the hint panel closes.
            EngineHost.SetKey(KeyCode.Backspace, true);
            Frames(1);
            Assert.False(handler.MightyUnlocked);
            Assert.False(handler.Level_Ocean_Paradise_Unlock[4]);
            Assert.False(notifications.HintPanel.activeSelf);
        }
    }
}
