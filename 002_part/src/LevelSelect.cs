using UnityEngine;
using System.Collections;
using TMPro;
using System;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu controller that writes the player's choice into GameHandler's static fields and shows the
/// matching title, character, best time and rank. Best time and rank are always read for
/// GameHandler.PlayerCharacter.
/// </summary>
public class LevelSelect : MonoBehaviour
{
    public TextMeshProUGUI Title;        // Title Level_Name
    public TextMeshProUGUI Character;    // Character Selected
    public TextMeshProUGUI Info;         // Info of the Selected Level
    public TextMeshProUGUI TimeRecord;   // Time Record
    public TextMeshProUGUI Ranking;      // Player Rank

    public ImageMenuController MenuImage;

    [Space]

    public Button GoBtn;

    /// <summary>
    /// Member names double as text: ToString() gives the scene name LoadStage loads, and the title
    /// once "Level_" and underscores are stripped. No_Level must stay first, since GetBestTime and
    /// GetRank test "level == 0" to mean no level given.
    /// </summary>
    public enum LevelName
    {
        No_Level,                   // Level does not set
        Level_Ocean_Paradise,       // Level_0 Ocean Paradise
        Level_Hill_Top_Zone,        // Level_1 Hill_Top_Zone
        Level_Sunset_Boulevard,     // Level_2 Sunset_Boulevard
        Level_Hidden_Base,           // Level_3 Hidden Base
        Level_Tutorial,              // Level_4 Tutorial Level
        Level_Hell_Top_Zone,        // Level_5 Hell_Top_Zone
        Level_Test_Zone,            // Level_6 Test_Zone
        Level_Hard_Boiled_EGG_Tank, // Level_7 Level_Hard_Boiled_EGG_Tank
        Level_Final_BossB,          // Level_8 Level_Final_BossB

    }

    [Space]
    public LevelName LevelFile;
    public int Mission;
    public string MissionInfo;

    /// <summary>
    /// Fixed culture so the record always uses '.' for decimals, e.g. "01:05.250", whatever the
    /// device locale.
    /// </summary>
    IFormatProvider format = new CultureInfo("en-US");

    public AudioSource VoicesSource;
    public AudioClip[] StartLinesClips;

    PauseController pauseControl;

    /// <summary>
    /// Runs every time the menu is shown, so it opens blank with Go disabled until a story or level
    /// is picked.
    /// </summary>
    void OnEnable()
    {
        if (pauseControl == null)
        {
            pauseControl = FindObjectOfType<PauseController>();
        }

        ResetInfo();
    }

    /// <summary>
    /// Select the Story Mode to play
    /// </summary>
    /// <param name="StoryID">The story ID</param>
    // Select a Story Mode
    public void SelectStory(int StoryID)
    {
        // Picking a story is enough to allow Go; the level and mission are set by other calls.
        GameHandler.StoryCurrenProgression = StoryID;
        GoBtn.interactable = true;
    }

    /// <summary>
    /// Select the Level to play
    /// </summary>
    /// <param name="SelLevelFile">The name of the Scene</param>
    // Select a Level
    public void SelectLevel(string SelLevelFile)
    {
        // Only stores the scene name; the shown text and the Go button change when SelectInfo
        // runs.
        GameHandler.SHLevelFile = SelLevelFile;
    }

    /// <summary>
    /// Select the Mission of the Level
    /// </summary>
    /// <param name="MissionNo">The number of Mission (mainly is Zero for the first mission)</param>
    // Select a Mission
    public void SelectMission(int MissionNo)
    {
        // The static ChallengeNo is what GetBestTime and GetRank fall back to when no mission is
        // passed.
        GameHandler.ChallengeNo = MissionNo;
        Mission = MissionNo;
    }

    /// <summary>
    /// Show the information of the Level Selected
    /// </summary>
    // Select a Level with the Actual Information for Awake on Scene (Update Info)
    public void SelectInfo()
    {
        //Load Information
        Title.text = GameHandler.SHLevelFile.Replace("Level_", "").Replace("_", " ");
        Character.text = GameHandler.PlayerCharacter.ToString();
        GoBtn.interactable = true;

        // Called with no level, so scores and rank come from GameHandler.CurrentLevel and
        // ChallengeNo, not from the SHLevelFile shown in the title.
        GetScoresInfo();
        DisplayRank();
    }

    /// <summary>
    /// Show the information of the Level Selected
    /// </summary>
    /// <param name="level">The Level Number</param>
    /// <param name="challengeID">The Mission Number to Show</param>
    /// <param name="Message">The Level Message</param>
    public void DisplayInfo(LevelName level, int challengeID = -1, string Message = "Message")
    {
        //Load Information
        Title.text = level.ToString().Replace("Level_", "").Replace("_", " ");
        // The title above turns Level_Hill_Top_Zone into "Hill Top Zone". The character is read
        // from GameHandler, not passed in.
        Character.text = GameHandler.PlayerCharacter.ToString();

        // Info is optional in the scene; when it is absent the message is dropped.
        if (Info != null)
        {
            Info.text = Message;
        }

        // Preview only: unlike SelectInfo, this writes no GameHandler state and leaves the Go
        // button as it is. A challengeID of -1 falls back to ChallengeNo.
        GetScoresInfo(level, challengeID);
        DisplayRank(level, challengeID);
    }



    /// <summary>
    /// Select the Level and his Current Retation
    /// </summary>
    /// <param name="Message">The Level Info Comments</param>
    //Select Info
    public void SelectInfo(string Message = "Message")
    {
        //Load Information
        Title.text = GameHandler.SHLevelFile.Replace("Level_", "").Replace("_", " ");
        // A call with no argument binds to the parameterless SelectInfo, so this overload runs
        // only when a message is passed. The message is also kept in GameHandler.SHLevelInfo.
        GameHandler.SHLevelInfo = Message;
        Character.text = GameHandler.PlayerCharacter.ToString();
        GoBtn.interactable = true;

        // Focus moves to Go at the end of this frame, after the current click or submit has been
        // handled.
        StartCoroutine(SelectNextFrame());

        if (Info != null)
        {
            Info.text = Message;
        }

        GetScoresInfo();
        DisplayRank();
    }

    /// <summary>
    /// Get the Scores info of the Level
    /// </summary>
    /// <param name="level">The Current Level</param>
    /// <param name="challengeID">The Current Mission Number</param>
    // Get Score Info
    public void GetScoresInfo(LevelName level = LevelName.No_Level, int challengeID = -1)
    {
        // If there is not TimeRecord Data avoid the next Actions
        if (TimeRecord == null) { return; }

        // A best time of 0 means no record; unknown levels and unlisted characters also return 0
        // and show the placeholder.
        float BestTime = GetBestTime(level, challengeID);
        Debug.Log(BestTime);

        if (BestTime == 0)
        {
            TimeRecord.text = "-:--.---";
            return;
        }

        float time = BestTime;
        // Whole minutes by integer division; the remainder keeps the fraction. Example: 125.25 s
        // gives minutes 2 and seconds 5.25, shown as "02:05.250". At 100 minutes or more "00"
        // widens to three digits.
        float minutes = (int)time / 60;
        float seconds = time % 60;

        string minutetxt = minutes.ToString("00", format);
        string secondstxt = seconds.ToString("00.000", format);

        TimeRecord.text = minutetxt + ":" + secondstxt;
    }

    /// <summary>
    /// Get the Best Time of the Current Level
    /// </summary>
    /// <param name="level">The Level Scene</param>
    /// <param name="challengeID">The Mission Number</param>
    /// <returns>Float of Best Time Scored</returns>
    float GetBestTime(LevelName level = LevelName.No_Level, int challengeID = -1)
    {
        // Select CurrrentLevel Scene if Level was not set
        LevelName levelname = level == 0 ? GameHandler.CurrentLevel : level;

        // If there is not a mission set set Mission Number on zero
        int id = challengeID >= 0 ? challengeID : GameHandler.ChallengeNo;
        // No_Level (value 0) falls back to GameHandler.CurrentLevel, and a negative challengeID
        // falls back to GameHandler.ChallengeNo, not to zero.
        Debug.Log(id);
        Debug.Log(GameHandler.ChallengeNo);
        // The id indexes each character's per-level record array and must be below its length, or
        // the lookup throws. Only the first four levels have records; any other level gives 0.
        switch (GameHandler.PlayerCharacter)
        {
            case GameHandler.Character.Sonic:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved TimeRecord on this Level
                        return GameHandler.GHInstance.Sonic_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Sonic_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Sonic_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Sonic_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.Mighty:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved TimeRecord on this Level
                        return GameHandler.GHInstance.Mighty_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Mighty_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Mighty_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Mighty_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.Shadow:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved TimeRecord on this Level
                        return GameHandler.GHInstance.Shadow_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Shadow_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Shadow_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Shadow_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.Ray:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved TimeRecord on this Level
                        return GameHandler.GHInstance.Ray_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Ray_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Ray_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Ray_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.Metal:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved TimeRecord on this Level
                        return GameHandler.GHInstance.Metal_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Metal_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Metal_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Metal_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.SuperSonic:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved TimeRecord on this Level
                        return GameHandler.GHInstance.Super_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Super_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Super_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Super_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.ClassicSonic:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved TimeRecord on this Level
                        return GameHandler.GHInstance.Classic_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Classic_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Classic_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Classic_Hidden_Base[id];
                    default:
                        return 0;
                }
            default:
                return 0;
        }
    }

    // Show the Rank Sprite
    void DisplayRank(LevelName level = LevelName.No_Level, int challengeID = -1)
    {
        // Return if "Puntuation" was not seted into the scene
        if (Ranking == null) { return; }

        // GetRank values 1 to 6 map to E up to S; 0 and any other value show "-". Listing default
        // first does not change which case matches.
        switch (GetRank(level, challengeID))
        {
            default:
                Ranking.text = "-";
                break;
            case 1:
                Ranking.text = "E";
                break;
            case 2:
                Ranking.text = "D";
                break;
            case 3:
                Ranking.text = "C";
                break;
            case 4:
                Ranking.text = "B";
                break;
            case 5:
                Ranking.text = "A";
                break;
            case 6:
                Ranking.text = "S";
                break;
        }
    }

    // Get the Rank of the Level
    int GetRank(LevelName level = LevelName.No_Level, int challengeID = -1)
    {
        // Select CurrrentLevel Scene if Level was not set
        LevelName levelname = level == 0 ? GameHandler.CurrentLevel : level;

        // If there is not a mission set set Mission Number on zero
        int id = challengeID >= 0 ? challengeID : GameHandler.ChallengeNo;

        // Same fallbacks and indexing as GetBestTime; a new character or level must be added to
        // both switches.
        switch (GameHandler.PlayerCharacter)
        {
            case GameHandler.Character.Sonic:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved Rank on this Level
                        return GameHandler.GHInstance.Sonic_Rank_Level_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Sonic_Rank_Level_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Sonic_Rank_Level_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Sonic_Rank_Level_Hidden_Base[id];
                    default:
                        return 0;

                }
            case GameHandler.Character.Mighty:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved Rank on this Level
                        return GameHandler.GHInstance.Mighty_Rank_Level_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Mighty_Rank_Level_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Mighty_Rank_Level_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Mighty_Rank_Level_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.Shadow:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved Rank on this Level
                        return GameHandler.GHInstance.Shadow_Rank_Level_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Shadow_Rank_Level_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Shadow_Rank_Level_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Shadow_Rank_Level_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.Ray:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved Rank on this Level
                        return GameHandler.GHInstance.Ray_Rank_Level_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Ray_Rank_Level_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Ray_Rank_Level_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Ray_Rank_Level_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.Metal:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved Rank on this Level
                        return GameHandler.GHInstance.Metal_Rank_Level_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Metal_Rank_Level_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Metal_Rank_Level_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Metal_Rank_Level_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.SuperSonic:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved Rank on this Level
                        return GameHandler.GHInstance.Super_Rank_Level_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Super_Rank_Level_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Super_Rank_Level_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Super_Rank_Level_Hidden_Base[id];
                    default:
                        return 0;
                }
            case GameHandler.Character.ClassicSonic:
                switch (levelname)
                {
                    case LevelName.Level_Ocean_Paradise:
                        // Return the Saved Rank on this Level
                        return GameHandler.GHInstance.Classic_Rank_Level_Ocean_Paradise[id];
                    case LevelName.Level_Hill_Top_Zone:
                        return GameHandler.GHInstance.Classic_Rank_Level_Hill_Top_Zone[id];
                    case LevelName.Level_Sunset_Boulevard:
                        return GameHandler.GHInstance.Classic_Rank_Level_Sunset_Boulevard[id];
                    case LevelName.Level_Hidden_Base:
                        return GameHandler.GHInstance.Classic_Rank_Level_Hidden_Base[id];
                    default:
                        return 0;
                }
            default:
                return 0;

        }
    }

    // Start the Story
    /// <summary>
    /// Start the Story Mode
    /// </summary>
    public void StartStoryMode()
    {
        GameHandler.GHInstance.StartStory();
    }

    /// <summary>
    /// Reload the Current Scene
    /// </summary>
    // Restart Level
    public void RestartStage()
    {
        // Reloads by the active scene's name through SceneManager directly, not through
        // GameHandler.LoadScene as LoadStage does.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Load the Current Level
    /// </summary>
    // Loads the Level With Live Stage
    public void LoadStage()
    {
        // The scene name is the enum member name, e.g. "Level_Hill_Top_Zone", so the scene must
        // carry exactly that name.
        GameHandler.GHInstance.LoadScene(GameHandler.CurrentLevel.ToString());
    }

    // Go To Main Menu
    public void GoToMainMenu()
    {
        GameHandler.GHInstance.MainMenu();
    }

    /// <summary>
    /// Clears the Level Selector Menu.
    /// </summary>
    // Reset Level Select Info
    void ResetInfo()
    {
        // Each field may be unassigned in the scene, hence the null checks. TimeRecord and Ranking
        // are not cleared and keep the last shown values.
        if (Title != null) { Title.text = ""; }
        if (Character != null) { Character.text = ""; }
        if (Info != null) { Info.text = ""; }
        if (GoBtn != null) { GoBtn.interactable = false; }
    }

    /// <summary>
    ///  Quit the game
    /// </summary>
    // Leave the Game
    public void Quitgame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    IEnumerator SelectNextFrame()
    {
        // Needs an EventSystem in the scene and GoBtn assigned.
        yield return new WaitForEndOfFrame();
        EventSystem.current.SetSelectedGameObject(GoBtn.gameObject);
    }
}
