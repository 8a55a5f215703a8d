/*
 * Persistent game controller. It keeps the chosen mode, level, character and story progress in
 * static fields, and holds save-backed unlock, record and collectible data on one surviving
 * instance. Awake makes the first instance the singleton, keeps it across scene loads and loads
 * the save, while later copies destroy themselves. Menus call ChangeChar and StartStory or set the
 * static level fields, and the scene methods then send play to the story, result, game over or
 * main menu scenes based on CurrentGamemode. Collecting items fills the collectible arrays, and a
 * full set calls UnlockCharacter, which notifies once and saves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameHandler : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Scene name that LoadScene loads additively, so the loading screen is present while the level
    /// itself loads.
    /// </summary>
    [SerializeField] public string LoadingScreen = "HUD_LoadingScreen";

    //CURRENT GAMEMODE 0 = None, 1 = Story, 2 = Challenge, 3 = Time Attack 
    public enum GameMode
    {None, Story, Challenge, TimeAttack}
    /// <summary>
    /// Static so it survives scene changes without a reference to the instance. NextScene and
    /// MainMenu both branch on it, and None, Challenge and TimeAttack all end at the main menu.
    /// </summary>
    public static GameMode CurrentGamemode = GameMode.None;

    /// <summary>
    /// Each value maps to one prefab field in ChangeChar. UnlockCharacter has no case for Sonic, so
    /// no flag here ever locks Sonic.
    /// </summary>
    public enum Character
    {
        Sonic,
        Mighty,
        Shadow,
        Metal,
        Ray,
        SuperSonic,
        ClassicSonic
    }

    /// <summary>
    /// Set together with SHLevelFile when a level is chosen. SHLevelFile holds the enum name as a
    /// string and is the value passed on as the scene name.
    /// </summary>
    public static LevelSelect.LevelName CurrentLevel = LevelSelect.LevelName.No_Level;

    //Challenge to load
    public static int ChallengeNo = 1;

    /// <summary>
    /// Starts as Sonic. StartStory reads it to give Mighty a later story starting point.
    /// </summary>
    public static Character PlayerCharacter = Character.Sonic;

    /// <summary>
    /// SHLevelInfo holds the description text set along with the chosen level, and StartStory fills
    /// it for the tutorial.
    /// </summary>
    public static string SHLevelName,
        SHLevelInfo;

    /// <summary>
    /// Scene names used by the scene-handling methods below. Because they are instance fields they
    /// are read from the singleton, so they must be filled on the object that survives Awake.
    /// </summary>
    public string
        StoryModeScene,
        ResultScreenScene,
        MainMenuScene,
        GameOverScene;

    /// <summary>
    /// Set only by ChangeChar, from the caller's colour, alongside the selected prefab.
    /// </summary>
    public static Color CharacterColor;

    /// <summary>
    /// Chooses which collectible array CollectItem updates. Empty does nothing.
    /// </summary>
    public enum Collecteable
    {
        Empty,
        MetalParts,
        Emerald,
        Emblem
    }

    public static string SHLevelFile;

    //Progression Variables
    #region Progression
    public bool[]
        Level_Ocean_Paradise_Unlock = new bool[5],
        Level_Hill_Top_Zone_Unlock = new bool[5],
        Level_Sunset_Boulevard_Unlock = new bool[5],
        Level_Hidden_Base_Unlock = new bool[5];

    //[(Level(Ocean Paradise, Hill Top Zone, etc.)_(Sonic, Mighty, Shadow...(Character))
    public float[]
        Sonic_Ocean_Paradise = new float[6],
        Sonic_Hill_Top_Zone = new float[6],        
        Sonic_Sunset_Boulevard = new float[6],
        Sonic_Hidden_Base = new float[6],

        Shadow_Ocean_Paradise = new float[6],
        Shadow_Hill_Top_Zone = new float[6],
        Shadow_Sunset_Boulevard = new float[6],
        Shadow_Hidden_Base = new float[6],

        Mighty_Ocean_Paradise = new float[6],
        Mighty_Hill_Top_Zone = new float[6],
        Mighty_Sunset_Boulevard = new float[6],
        Mighty_Hidden_Base = new float[6],

        Ray_Ocean_Paradise = new float[6],
        Ray_Hill_Top_Zone = new float[6],
        Ray_Sunset_Boulevard = new float[6],
        Ray_Hidden_Base = new float[6],

        Metal_Ocean_Paradise = new float[6],
        Metal_Hill_Top_Zone = new float[6],
        Metal_Sunset_Boulevard = new float[6],
        Metal_Hidden_Base = new float[6],

        Super_Ocean_Paradise = new float[6],
        Super_Hill_Top_Zone = new float[6],
        Super_Sunset_Boulevard = new float[6],
        Super_Hidden_Base = new float[6],

        Classic_Ocean_Paradise = new float[6],
        Classic_Hill_Top_Zone = new float[6],
        Classic_Sunset_Boulevard = new float[6],
        Classic_Hidden_Base = new float[6];

    /// <summary>
    /// Rank arrays follow the same character-and-level layout as the float arrays above, with 6
    /// entries each. The unlock arrays above have 5 entries, and LevelButtonInfo reads them at
    /// index ChallengeID - 1, or index 0 for ID 0.
    /// </summary>
    public int[]

        Sonic_Rank_Level_Ocean_Paradise = new int[6],
        Sonic_Rank_Level_Hill_Top_Zone = new int[6],
        Sonic_Rank_Level_Sunset_Boulevard = new int[6],
        Sonic_Rank_Level_Hidden_Base = new int[6],

        Mighty_Rank_Level_Ocean_Paradise = new int[6],
        Mighty_Rank_Level_Hill_Top_Zone = new int[6],
        Mighty_Rank_Level_Sunset_Boulevard = new int[6],
        Mighty_Rank_Level_Hidden_Base = new int[6],

        Shadow_Rank_Level_Ocean_Paradise = new int[6],
        Shadow_Rank_Level_Hill_Top_Zone = new int[6],
        Shadow_Rank_Level_Sunset_Boulevard = new int[6],
        Shadow_Rank_Level_Hidden_Base = new int[6],

        Ray_Rank_Level_Ocean_Paradise = new int[6],
        Ray_Rank_Level_Hill_Top_Zone = new int[6],
        Ray_Rank_Level_Sunset_Boulevard = new int[6],
        Ray_Rank_Level_Hidden_Base = new int[6],

        Metal_Rank_Level_Ocean_Paradise = new int[6],
        Metal_Rank_Level_Hill_Top_Zone = new int[6],
        Metal_Rank_Level_Sunset_Boulevard = new int[6],
        Metal_Rank_Level_Hidden_Base = new int[6],

        Super_Rank_Level_Ocean_Paradise = new int[6],
        Super_Rank_Level_Hill_Top_Zone = new int[6],
        Super_Rank_Level_Sunset_Boulevard = new int[6],
        Super_Rank_Level_Hidden_Base = new int[6],

        Classic_Rank_Level_Ocean_Paradise = new int[6],
        Classic_Rank_Level_Hill_Top_Zone = new int[6],
        Classic_Rank_Level_Sunset_Boulevard = new int[6],
        Classic_Rank_Level_Hidden_Base = new int[6];

    //Story Mode
    public static int StoryCurrenProgression = 0; //Current Story Progression regardless of Savefile, to know if we're in Story Mode or not
    /// <summary>
    /// InitiateStory copies this value into StoryCurrenProgression when the story is entered from
    /// the menu. StartStory treats a current value of 0 as a new story.
    /// </summary>
    public static int SavedStoryProgression = 0; //Story Progression that's read from Savefile

    //Emblems

    public bool
        MightyUnlocked,
        RayUnlocked,
        ShadowUnlocked,
        MetalUnlocked,
        SuperUnlocked,
        ClassicUnlocked,
        RadarAvailiable;

    /// <summary>
    /// These lengths are the full-set sizes, because CollectItem compares the collected count
    /// against Length: 4 parts unlock Metal, 7 emeralds unlock Super Sonic and 4 emblems unlock
    /// Classic Sonic. Any ID passed in must be below the array's length, or the indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    public bool[]
        MetalPartsCollected = new bool[4],
        EmeraldsCollected = new bool[7],
        EmblemsCollected = new bool[4];
    #endregion

    /// <summary>
    /// Objects chosen by ChangeChar. CharacterSelected is static, so the choice outlives scene
    /// loads, but these sources must be assigned on the singleton.
    /// </summary>
    public GameObject Sonic, Shadow, Mighty, Metal;
    public GameObject Ray, Super, Classic;

    public static GameObject CharacterSelected;
    #endregion

    //Debug
    public GameObject CharacterSelectedDebug;
    /// <summary>
    /// Update copies the static values into these instance fields every frame so they can be
    /// watched in the Inspector. Nothing else in this class reads them.
    /// </summary>
    public int StoryCurrenProgressiondebug, SavedStoryProgressiondebug;

    #region Singlenton
    /// <summary>
    /// Only Awake assigns this. The static unlock and collect methods dereference it without a null
    /// check, so the singleton must exist before they are called.
    /// </summary>
    public static GameHandler GHInstance { get; private set; }
    private void Awake()
    {
        if (GHInstance == null)
        {
            GHInstance = this;
            // Detaches from any parent, because DontDestroyOnLoad only applies to root objects.
            transform.parent = null;
            DontDestroyOnLoad(gameObject);
            // Only the instance that becomes the singleton loads the save, so the save is read
            // once rather than by each duplicate.
            SaveSystem.LoadGame();
        }
        else
        {
            // A second GameHandler, for example from reloading the scene it was placed in, removes
            // itself so the first instance's state stays in use.
            Destroy(gameObject);
        }
    }
    #endregion
    private void Update()
    {
        CharacterSelectedDebug = CharacterSelected;
        StoryCurrenProgressiondebug = StoryCurrenProgression;
        SavedStoryProgressiondebug = SavedStoryProgression;
    }

    #region SceneHandling

    /// <summary>
    /// Maps the enum to its prefab and records both the enum and the colour. An unmatched value
    /// keeps the previous selection but still replaces the colour.
    /// </summary>
    public void ChangeChar(Character SelChar, Color characterColor)
    {
        switch (SelChar)
        {
            case Character.Sonic:
                CharacterSelected = Sonic;
                PlayerCharacter = Character.Sonic;
                break;

            case Character.Shadow:
                CharacterSelected = Shadow;
                PlayerCharacter = Character.Shadow;
                break;

            case Character.Mighty:
                CharacterSelected = Mighty;
                PlayerCharacter = Character.Mighty;
                break;

            case Character.Metal:
                CharacterSelected = Metal;
                PlayerCharacter = Character.Metal;
                break;

            case Character.Ray:
                CharacterSelected = Ray;
                PlayerCharacter = Character.Ray;
                break;

            case Character.SuperSonic:
                CharacterSelected = Super;
                PlayerCharacter = Character.SuperSonic;
                break;

            case Character.ClassicSonic:
                CharacterSelected = Classic;
                PlayerCharacter = Character.ClassicSonic;
                break;

            default:
                break;
        }
        CharacterColor = characterColor;
    }

    /// <summary>
    /// Only Story mode continues to another scene. The other modes go through MainMenu, which for
    /// Challenge and TimeAttack also picks the menu page to return to.
    /// </summary>
    public void NextScene()
    {
        switch (CurrentGamemode)
        {
            case GameMode.None:
                MainMenu();
                break;
            case GameMode.Story:
                SceneManager.LoadScene(StoryModeScene);
                break;
            case GameMode.Challenge:
                MainMenu();
                break;
            case GameMode.TimeAttack:
                MainMenu();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Loads GameHandlerScene additively, keeping the current scene loaded.
    /// </summary>
    public static void LoadSelf()
    {
        SceneManager.LoadScene("GameHandlerScene", LoadSceneMode.Additive);
    }

    /// <summary>
    /// Resets ChallengeNo and sets story mode before branching on the current progression.
    /// </summary>
    public void StartStory()
    {
        ChallengeNo = 1;
        CurrentGamemode = GameMode.Story;
        // Progression 0 means no story has started, so it is moved to 10 and the tutorial level is
        // loaded through the loading screen. Otherwise the story scene loads directly, and with
        // Mighty selected the progression is raised to at least 12: 10 becomes 12, while 15 stays
        // 15.
        if (StoryCurrenProgression == 0)
        {
            StoryCurrenProgression = 10;
            CurrentLevel = LevelSelect.LevelName.Level_Tutorial;
            ChallengeNo = 1;
            SHLevelFile = CurrentLevel.ToString();
            SHLevelInfo = "Let's learn The basics!";
            LoadScene(SHLevelFile);
        }
        else
        {
            if (PlayerCharacter == Character.Mighty)
                StoryCurrenProgression = Mathf.Max(12, StoryCurrenProgression);
            SceneManager.LoadSceneAsync(StoryModeScene);
        }
    }

    /// <summary>
    /// The loading screen is requested first and additively, so it sits alongside the current
    /// scene. The level then loads in Single mode, which closes the other loaded scenes when it
    /// activates.
    /// </summary>
    public void LoadScene(string level)
    {
        SceneManager.LoadSceneAsync(LoadingScreen, LoadSceneMode.Additive);
        SceneManager.LoadSceneAsync(level, LoadSceneMode.Single);
    }

    public void LoadResultScreeen()
    {
        SceneManager.LoadSceneAsync(ResultScreenScene);
    }

    /// <summary>
    /// CustomPageOnComeback is set before the load so the menu can open on the matching page. Story
    /// and None leave it unchanged.
    /// </summary>
    public void MainMenu()
    {
        switch (CurrentGamemode)
        {
            case GameMode.None:
                break;
            case GameMode.Story:
                break;
            case GameMode.Challenge:
                DelayMenu.CustomPageOnComeback = "Challenges";
                break;
            case GameMode.TimeAttack:
                DelayMenu.CustomPageOnComeback = "Time Attack";
                break;
            default:
                break;
        }

        SceneManager.LoadSceneAsync(MainMenuScene);
    }

    public void GameOver()
    {
        SceneManager.LoadSceneAsync(GameOverScene);
    }

    #endregion

    #region Collectibles
    /// <summary>
    /// Each case returns early if that character is already unlocked, so the notification and save
    /// happen only once. The default case, which includes the Sonic default argument, goes straight
    /// to the save.
    /// </summary>
    public static void UnlockCharacter(Character character = Character.Sonic)
    {
        GameHandler g = GHInstance;
        switch (character)
        {
            case Character.Mighty:
                if (g.MightyUnlocked == true)
                    return;
                g.MightyUnlocked = true;
                NotificationSystem.SendNotification("Mighty Has been Rescued", "You can now play as Mighty the Armadillo!", 4f);
                break;


            case Character.Shadow:
                if (g.ShadowUnlocked == true)
                    return;
                g.ShadowUnlocked = true;
                NotificationSystem.SendNotification("Shadow joins the roster!", "Shadow is now avaliable to destroy everything on Time Attack and Challenges!", 4f);
                break;


            case Character.Ray:
                if (g.RayUnlocked == true)
                    return;
                g.RayUnlocked = true;
                NotificationSystem.SendNotification("Ray has been rescued!", "Take flight on Time Attack and Challenges with Ray!", 4f);
                break;


            case Character.Metal:
                if (g.MetalUnlocked == true)
                    return;
                g.MetalUnlocked = true;
                NotificationSystem.SendNotification("Metal has been Assembled!", "The ultimate Eggman machine is now ready to tear through Time Attack and Challenges!", 4f);
                break;


            case Character.SuperSonic:
                if (g.SuperUnlocked == true)
                    return;
                g.SuperUnlocked = true;
                NotificationSystem.SendNotification("All Chaos Emeralds Collected!", "You can now play as Super Sonic in Time Attack and Challenges!", 4f);
                break;


            case Character.ClassicSonic:
                if (g.ClassicUnlocked == true)
                    return;
                g.ClassicUnlocked = true;
                NotificationSystem.SendNotification("All Emblems Collected!", "Classic Sonic is now availiable in Time Attack and Challenges!", 4f);
                break;


            default:
                break;
        }

        SaveSystem.SaveGame();
    }

    /// <summary>
    /// Follows the same once-only pattern as UnlockCharacter: a second call returns before
    /// notifying or saving.
    /// </summary>
    public static void UnlockRadar()
    {
        GameHandler g = GHInstance;

        if (GHInstance.RadarAvailiable == true)
            return;

        g.RadarAvailiable = true;
        NotificationSystem.SendNotification("Secrets Radar Unlocked", "You can now look for secrets on Challenge Mode!", 4f);
        SaveSystem.SaveGame();
    }

    /// <summary>
    /// Each branch marks the ID, recounts the whole array, shows a hint with the count, unlocks the
    /// matching character on a full set and saves. An already-collected ID changes nothing and does
    /// not save. For example, with 3 of 4 metal parts set, collecting the last one shows 4/4 and
    /// calls UnlockCharacter(Metal), which saves before the save in this branch runs.
    /// </summary>
    public static void CollectItem(Collecteable collecteable, int ID)
    {
        GameHandler g = GHInstance;

        switch (collecteable)
        {
            case Collecteable.Empty:
                break;

            case Collecteable.MetalParts:

                if (g.MetalPartsCollected[ID] == false)
                {
                    g.MetalPartsCollected[ID] = true;
                    int collectedCount = 0;
                    // The count is recomputed from the array rather than kept as a counter, so it
                    // stays correct whatever order the IDs arrive in.
                    for (int i = 0; i < g.MetalPartsCollected.Length; i++)
                    {
                        if (g.MetalPartsCollected[i])
                            collectedCount += 1;
                    }
                    NotificationSystem.Showhint("Metal Part collected!", "You collected a new part of Metal(" + collectedCount + "/" + g.MetalPartsCollected.Length + ")", 5f, true, true);
                    if (collectedCount == g.MetalPartsCollected.Length)
                        UnlockCharacter(Character.Metal);
                    SaveSystem.SaveGame();
                }

                break;

            case Collecteable.Emerald:

                if (g.EmeraldsCollected[ID] == false)
                {
                    g.EmeraldsCollected[ID] = true;
                    int collectedCount = 0;
                    for (int i = 0; i < g.EmeraldsCollected.Length; i++)
                    {
                        if (g.EmeraldsCollected[i])
                            collectedCount += 1;
                    }
                    NotificationSystem.Showhint("Emerald collected!", "You collected a new emerald!(" + collectedCount + "/" + g.EmeraldsCollected.Length + ")", 5f, true, true);
                    if (collectedCount == g.EmeraldsCollected.Length)
                        UnlockCharacter(Character.SuperSonic);
                    SaveSystem.SaveGame();
                }

                break;
            case Collecteable.Emblem:

                if (g.EmblemsCollected[ID] == false)
                {
                    g.EmblemsCollected[ID] = true;
                    int collectedCount = 0;
                    for (int i = 0; i < g.EmblemsCollected.Length; i++)
                    {
                        if (g.EmblemsCollected[i])
                            collectedCount += 1;
                    }
                    NotificationSystem.Showhint("Emblem collected!", "You collected a new emblem!(" + collectedCount + "/" + g.EmblemsCollected.Length + ")", 5f, true, true);
                    if (collectedCount == g.EmblemsCollected.Length)
                        UnlockCharacter(Character.ClassicSonic);
                    SaveSystem.SaveGame();
                }

                break;
            default:
                break;
        }
    } 
    #endregion
}
