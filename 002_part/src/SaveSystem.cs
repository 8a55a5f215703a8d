/*
 * Saves game progress as JSON text in one file under Application.persistentDataPath, with GameData
 * as the serialized snapshot. SaveGame builds a GameData from GameHandler.GHInstance and the
 * static SavedStoryProgression, then overwrites the file. LoadGame reads the file through
 * GetGameSave and writes each value back onto the handler and both static story progression
 * values. ClearGameData writes a default GameData to the same file and then calls LoadGame, so
 * disk and memory both end up at the defaults. All three methods build the same persistentDataPath
 * plus "/GameData.GT" path, and it must stay identical in each.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// JsonUtility writes and reads the public fields of this class and uses each field name as its
/// JSON key, so renaming or removing a field means older save files no longer fill that value.
/// Every field here is assigned in the GameHandler constructor below and in SaveSystem.LoadGame. A
/// field added in one place but not the others is either never saved or never restored.
/// </summary>
[Serializable]
public class GameData
{
    /// <summary>
    /// Filled from the static GameHandler.SavedStoryProgression when saving. On load it is copied
    /// into both StoryCurrenProgression and SavedStoryProgression.
    /// </summary>
    public int StoryCurrentID;
    public bool MightyUnlocked;
    public bool RayUnlocked;
    public bool ShadowUnlocked;


    public bool MetalUnlocked;
    public bool SuperUnlocked;
    public bool ClassicUnlocked;


    /// <summary>
    /// These four arrays have no initializer, so their length depends on which constructor ran:
    /// five entries from the default constructor, or the handler's own arrays when taking a
    /// snapshot. SecretsHolder loops over their Length rather than a fixed count.
    /// </summary>
    public bool[] Level_Ocean_Paradise_Unlock;
    public bool[] Level_Hill_Top_Zone_Unlock;
    public bool[] Level_Sunset_Boulevard_Unlock;
    public bool[] Level_Hidden_Base_Unlock;

    /// <summary>
    /// Copied to and from GameHandler.GHInstance.RadarAvailiable, and SecretsHolder can also set it
    /// true directly.
    /// </summary>
    public bool RadarAvailiable;


    /// <summary>
    /// Each character and stage pair gets its own six-entry float array, named Character_Stage. The
    /// initializers allocate them zeroed, so these arrays are not null unless the handler supplied
    /// a null array.
    /// </summary>
    public float[] Sonic_Ocean_Paradise = new float[6];
    public float[] Sonic_Hill_Top_Zone = new float[6];
    public float[] Sonic_Sunset_Boulevard = new float[6];
    public float[] Sonic_Hidden_Base = new float[6];


    public float[] Shadow_Ocean_Paradise = new float[6];
    public float[] Shadow_Hill_Top_Zone = new float[6];
    public float[] Shadow_Sunset_Boulevard = new float[6];
    public float[] Shadow_Hidden_Base = new float[6];


    public float[] Mighty_Ocean_Paradise = new float[6];
    public float[] Mighty_Hill_Top_Zone = new float[6];
    public float[] Mighty_Sunset_Boulevard = new float[6];
    public float[] Mighty_Hidden_Base = new float[6];


    public float[] Ray_Ocean_Paradise = new float[6];
    public float[] Ray_Hill_Top_Zone = new float[6];
    public float[] Ray_Sunset_Boulevard = new float[6];
    public float[] Ray_Hidden_Base = new float[6];


    public float[] Metal_Ocean_Paradise = new float[6];
    public float[] Metal_Hill_Top_Zone = new float[6];
    public float[] Metal_Sunset_Boulevard = new float[6];
    public float[] Metal_Hidden_Base = new float[6];


    public float[] Super_Ocean_Paradise = new float[6];
    public float[] Super_Hill_Top_Zone = new float[6];
    public float[] Super_Sunset_Boulevard = new float[6];
    public float[] Super_Hidden_Base = new float[6];


    public float[] Classic_Ocean_Paradise = new float[6];
    public float[] Classic_Hill_Top_Zone = new float[6];
    public float[] Classic_Sunset_Boulevard = new float[6];
    public float[] Classic_Hidden_Base = new float[6];
    #region Ranks
    public int[] Sonic_Rank_Level_Ocean_Paradise = new int[6];
    public int[] Sonic_Rank_Level_Hill_Top_Zone = new int[6];
    public int[] Sonic_Rank_Level_Sunset_Boulevard = new int[6];
    public int[] Sonic_Rank_Level_Hidden_Base = new int[6];

    public int[] Mighty_Rank_Level_Ocean_Paradise = new int[6];
    public int[] Mighty_Rank_Level_Hill_Top_Zone = new int[6];
    public int[] Mighty_Rank_Level_Sunset_Boulevard = new int[6];
    public int[] Mighty_Rank_Level_Hidden_Base = new int[6];

    public int[] Shadow_Rank_Level_Ocean_Paradise = new int[6];
    public int[] Shadow_Rank_Level_Hill_Top_Zone = new int[6];
    public int[] Shadow_Rank_Level_Sunset_Boulevard = new int[6];
    public int[] Shadow_Rank_Level_Hidden_Base = new int[6];

    public int[] Ray_Rank_Level_Ocean_Paradise = new int[6];
    public int[] Ray_Rank_Level_Hill_Top_Zone = new int[6];
    public int[] Ray_Rank_Level_Sunset_Boulevard = new int[6];
    public int[] Ray_Rank_Level_Hidden_Base = new int[6];

    public int[] Metal_Rank_Level_Ocean_Paradise = new int[6];
    public int[] Metal_Rank_Level_Hill_Top_Zone = new int[6];
    public int[] Metal_Rank_Level_Sunset_Boulevard = new int[6];
    public int[] Metal_Rank_Level_Hidden_Base = new int[6];

    public int[] Super_Rank_Level_Ocean_Paradise = new int[6];
    public int[] Super_Rank_Level_Hill_Top_Zone = new int[6];
    public int[] Super_Rank_Level_Sunset_Boulevard = new int[6];
    public int[] Super_Rank_Level_Hidden_Base = new int[6];

    public int[] Classic_Rank_Level_Ocean_Paradise = new int[6];
    public int[] Classic_Rank_Level_Hill_Top_Zone = new int[6];
    public int[] Classic_Rank_Level_Sunset_Boulevard = new int[6];
    public int[] Classic_Rank_Level_Hidden_Base = new int[6];
    #endregion

    #region Level Collectables
    /// <summary>
    /// Fixed sizes of four, seven and four entries.
    /// </summary>
    public bool[] MetalPartsCollected = new bool[4];
    public bool[] EmeraldsCollected = new bool[7];
    public bool[] EmblemsCollected = new bool[4];
    #endregion

    /// <summary>
    /// Snapshot constructor used by SaveSystem.SaveGame. Field initializers run before this body,
    /// so their six-element arrays are allocated and then replaced by these assignments. Each array
    /// is taken from the handler by plain assignment; nothing new is built here. Serialization to
    /// JSON happens right afterwards, in SaveGame.
    /// </summary>
    public GameData (GameHandler Game)
    {
        // This reads the static saved value, not StoryCurrenProgression, so progress held only in
        // the current value is not written until SavedStoryProgression is updated.
        StoryCurrentID = GameHandler.SavedStoryProgression;
        MightyUnlocked = Game.MightyUnlocked;
        RayUnlocked = Game.RayUnlocked;
        ShadowUnlocked = Game.ShadowUnlocked;
        MetalUnlocked = Game.MetalUnlocked;
        SuperUnlocked = Game.SuperUnlocked;
        ClassicUnlocked = Game.ClassicUnlocked;

        Level_Ocean_Paradise_Unlock = Game.Level_Ocean_Paradise_Unlock;
        Level_Hill_Top_Zone_Unlock = Game.Level_Hill_Top_Zone_Unlock;
        Level_Sunset_Boulevard_Unlock = Game.Level_Sunset_Boulevard_Unlock;
        Level_Hidden_Base_Unlock = Game.Level_Hidden_Base_Unlock;

        Sonic_Ocean_Paradise = Game.Sonic_Ocean_Paradise;
        Sonic_Hill_Top_Zone = Game.Sonic_Hill_Top_Zone;
        Sonic_Sunset_Boulevard = Game.Sonic_Sunset_Boulevard;
        Sonic_Hidden_Base = Game.Sonic_Hidden_Base;

        Shadow_Ocean_Paradise = Game.Shadow_Ocean_Paradise;
        Shadow_Hill_Top_Zone = Game.Shadow_Hill_Top_Zone;
        Shadow_Sunset_Boulevard = Game.Shadow_Sunset_Boulevard;
        Shadow_Hidden_Base = Game.Shadow_Hidden_Base;

        Mighty_Ocean_Paradise = Game.Mighty_Ocean_Paradise;
        Mighty_Hill_Top_Zone = Game.Mighty_Hill_Top_Zone;
        Mighty_Sunset_Boulevard = Game.Mighty_Sunset_Boulevard;
        Mighty_Hidden_Base = Game.Mighty_Hidden_Base;

        Ray_Ocean_Paradise = Game.Ray_Ocean_Paradise;
        Ray_Hill_Top_Zone = Game.Ray_Hill_Top_Zone;
        Ray_Sunset_Boulevard = Game.Ray_Sunset_Boulevard;
        Ray_Hidden_Base = Game.Ray_Hidden_Base;

        Metal_Ocean_Paradise = Game.Metal_Ocean_Paradise;
        Metal_Hill_Top_Zone = Game.Metal_Hill_Top_Zone;
        Metal_Sunset_Boulevard = Game.Metal_Sunset_Boulevard;
        Metal_Hidden_Base = Game.Metal_Hidden_Base;

        Super_Ocean_Paradise = Game.Super_Ocean_Paradise;
        Super_Hill_Top_Zone = Game.Super_Hill_Top_Zone;
        Super_Sunset_Boulevard = Game.Super_Sunset_Boulevard;
        Super_Hidden_Base = Game.Super_Hidden_Base;

        Classic_Ocean_Paradise = Game.Classic_Ocean_Paradise;
        Classic_Hill_Top_Zone = Game.Classic_Hill_Top_Zone;
        Classic_Sunset_Boulevard = Game.Classic_Sunset_Boulevard;
        Classic_Hidden_Base = Game.Classic_Hidden_Base;

        Sonic_Rank_Level_Ocean_Paradise = Game.Sonic_Rank_Level_Ocean_Paradise;
        Sonic_Rank_Level_Hill_Top_Zone = Game.Sonic_Rank_Level_Hill_Top_Zone;
        Sonic_Rank_Level_Sunset_Boulevard = Game.Sonic_Rank_Level_Sunset_Boulevard;
        Sonic_Rank_Level_Hidden_Base = Game.Sonic_Rank_Level_Hidden_Base;

        Shadow_Rank_Level_Ocean_Paradise = Game.Shadow_Rank_Level_Ocean_Paradise;
        Shadow_Rank_Level_Hill_Top_Zone = Game.Shadow_Rank_Level_Hill_Top_Zone;
        Shadow_Rank_Level_Sunset_Boulevard = Game.Shadow_Rank_Level_Sunset_Boulevard;
        Shadow_Rank_Level_Hidden_Base = Game.Shadow_Rank_Level_Hidden_Base;

        Mighty_Rank_Level_Ocean_Paradise = Game.Mighty_Rank_Level_Ocean_Paradise;
        Mighty_Rank_Level_Hill_Top_Zone = Game.Mighty_Rank_Level_Hill_Top_Zone;
        Mighty_Rank_Level_Sunset_Boulevard = Game.Mighty_Rank_Level_Sunset_Boulevard;
        Mighty_Rank_Level_Hidden_Base = Game.Mighty_Rank_Level_Hidden_Base;

        Ray_Rank_Level_Ocean_Paradise = Game.Ray_Rank_Level_Ocean_Paradise;
        Ray_Rank_Level_Hill_Top_Zone = Game.Ray_Rank_Level_Hill_Top_Zone;
        Ray_Rank_Level_Sunset_Boulevard = Game.Ray_Rank_Level_Sunset_Boulevard;
        Ray_Rank_Level_Hidden_Base = Game.Ray_Rank_Level_Hidden_Base;

        Metal_Rank_Level_Ocean_Paradise = Game.Metal_Rank_Level_Ocean_Paradise;
        Metal_Rank_Level_Hill_Top_Zone = Game.Metal_Rank_Level_Hill_Top_Zone;
        Metal_Rank_Level_Sunset_Boulevard = Game.Metal_Rank_Level_Sunset_Boulevard;
        Metal_Rank_Level_Hidden_Base = Game.Metal_Rank_Level_Hidden_Base;

        Super_Rank_Level_Ocean_Paradise = Game.Super_Rank_Level_Ocean_Paradise;
        Super_Rank_Level_Hill_Top_Zone = Game.Super_Rank_Level_Hill_Top_Zone;
        Super_Rank_Level_Sunset_Boulevard = Game.Super_Rank_Level_Sunset_Boulevard;
        Super_Rank_Level_Hidden_Base = Game.Super_Rank_Level_Hidden_Base;

        Classic_Rank_Level_Ocean_Paradise = Game.Classic_Rank_Level_Ocean_Paradise;
        Classic_Rank_Level_Hill_Top_Zone = Game.Classic_Rank_Level_Hill_Top_Zone;
        Classic_Rank_Level_Sunset_Boulevard = Game.Classic_Rank_Level_Sunset_Boulevard;
        Classic_Rank_Level_Hidden_Base = Game.Classic_Rank_Level_Hidden_Base;

        RadarAvailiable = Game.RadarAvailiable;

        MetalPartsCollected = Game.MetalPartsCollected;
        EmeraldsCollected = Game.EmeraldsCollected;
        EmblemsCollected = Game.EmblemsCollected;
    }

    /// <summary>
    /// Parameterless constructor for a fresh game, used by ClearGameData. It sets the story ID to
    /// zero and every flag to false, gives each level unlock array five false entries, and creates
    /// new zeroed score and rank arrays.
    /// </summary>
    public GameData()
    {
        StoryCurrentID = 0;
        MightyUnlocked = false;
        RayUnlocked = false;
        ShadowUnlocked = false;
        MetalUnlocked = false;
        SuperUnlocked = false;
        ClassicUnlocked = false;

        // Unlock arrays get five entries, one fewer than the six-entry score and rank arrays. The
        // copying constructor instead keeps whatever length the handler holds.
        Level_Ocean_Paradise_Unlock = new bool[5];
        Level_Hill_Top_Zone_Unlock = new bool[5];
        Level_Sunset_Boulevard_Unlock = new bool[5];
        Level_Hidden_Base_Unlock = new bool[5];

        Sonic_Ocean_Paradise = new float[6];
        Sonic_Hill_Top_Zone = new float[6];
        Sonic_Sunset_Boulevard = new float[6];
        Sonic_Hidden_Base = new float[6];

        Shadow_Ocean_Paradise = new float[6];
        Shadow_Hill_Top_Zone = new float[6];
        Shadow_Sunset_Boulevard = new float[6];
        Shadow_Hidden_Base = new float[6];

        Mighty_Ocean_Paradise = new float[6];
        Mighty_Hill_Top_Zone = new float[6];
        Mighty_Sunset_Boulevard = new float[6];
        Mighty_Hidden_Base = new float[6];

        Ray_Ocean_Paradise = new float[6];
        Ray_Hill_Top_Zone = new float[6];
        Ray_Sunset_Boulevard = new float[6];
        Ray_Hidden_Base = new float[6];

        Metal_Ocean_Paradise = new float[6];
        Metal_Hill_Top_Zone = new float[6];
        Metal_Sunset_Boulevard = new float[6];
        Metal_Hidden_Base = new float[6];

        Super_Ocean_Paradise = new float[6];
        Super_Hill_Top_Zone = new float[6];
        Super_Sunset_Boulevard = new float[6];
        Super_Hidden_Base = new float[6];

        Classic_Ocean_Paradise = new float[6];
        Classic_Hill_Top_Zone = new float[6];
        Classic_Sunset_Boulevard = new float[6];
        Classic_Hidden_Base = new float[6];

        Sonic_Rank_Level_Ocean_Paradise = new int[6];
        Sonic_Rank_Level_Hill_Top_Zone = new int[6];
        Sonic_Rank_Level_Sunset_Boulevard = new int[6];
        Sonic_Rank_Level_Hidden_Base = new int[6];

        Shadow_Rank_Level_Ocean_Paradise = new int[6];
        Shadow_Rank_Level_Hill_Top_Zone = new int[6];
        Shadow_Rank_Level_Sunset_Boulevard = new int[6];
        Shadow_Rank_Level_Hidden_Base = new int[6];

        Mighty_Rank_Level_Ocean_Paradise = new int[6];
        Mighty_Rank_Level_Hill_Top_Zone = new int[6];
        Mighty_Rank_Level_Sunset_Boulevard = new int[6];
        Mighty_Rank_Level_Hidden_Base = new int[6];

        Ray_Rank_Level_Ocean_Paradise = new int[6];
        Ray_Rank_Level_Hill_Top_Zone = new int[6];
        Ray_Rank_Level_Sunset_Boulevard = new int[6];
        Ray_Rank_Level_Hidden_Base = new int[6];

        Metal_Rank_Level_Ocean_Paradise = new int[6];
        Metal_Rank_Level_Hill_Top_Zone = new int[6];
        Metal_Rank_Level_Sunset_Boulevard = new int[6];
        Metal_Rank_Level_Hidden_Base = new int[6];

        RadarAvailiable = false;

        // Reallocated at the same sizes the field initializers use, so a cleared save still
        // serializes four, seven and four false entries.
        MetalPartsCollected = new bool[4];
        EmeraldsCollected = new bool[7];
        EmblemsCollected = new bool[4];
    }

}
/// <summary>
/// Stateless helper: every method works through GameHandler.GHInstance and a single file in
/// Application.persistentDataPath, and nothing is held between calls.
/// </summary>
public static class SaveSystem
{
    /// <summary>
    /// Writes the handler's current progress to disk and replaces any previous save in full.
    /// </summary>
    public static void SaveGame()
    {
        // Without a handler there is nothing to snapshot, so it logs and returns before touching
        // the file, and any existing save stays as it was.
        if (GameHandler.GHInstance == null)
        {
            Debug.Log("No GameHandler, Game Will Not SAVE!");
            return;
        }
        Debug.Log("savegame");

        // The snapshot is built first, because the GameData constructor reads every saved member
        // from the instance.
        GameData data = new GameData(GameHandler.GHInstance);

        // JsonUtility.ToJson produces compact JSON of the public fields, and WriteAllText creates
        // or overwrites the file with it. The .GT extension is only a name, and the content is
        // plain JSON text. IO errors here are not caught and reach the caller.
        File.WriteAllText(Application.persistentDataPath + "/GameData.GT", JsonUtility.ToJson(data));
    }

    /// <summary>
    /// Reads and parses the save without applying it. It returns null in two cases, and both are
    /// logged: the file is missing, or JsonUtility rejects the text with an ArgumentException.
    /// Other exceptions, such as an IOException from ReadAllText, are not caught here.
    /// </summary>
    public static GameData GetGameSave()
    {
        string Path = Application.persistentDataPath + "/GameData.GT"; // references path to the location of save

        if (File.Exists(Path)) //if save exists
        {
            // Starts as null, so a parse failure falls through to return null rather than a
            // partial object.
            GameData Data = null;
            try
            {
                // ReadAllText loads the whole file into memory before FromJson parses it into a
                // new GameData.
                Data = JsonUtility.FromJson<GameData>(File.ReadAllText(Path));
            }
            catch (ArgumentException)
            {
                Debug.Log("Save File could not be read in " + Path);
            }

            return Data;
        }
        Debug.Log("Save File not Found in " + Path);
        return null;
    }

    /// <summary>
    /// Applies the save file to GameHandler.GHInstance and to the two static story progression
    /// values. When GetGameSave returns null, nothing is changed and the handler keeps its current
    /// values.
    /// </summary>
    public static void LoadGame()
    {
        GameData Data = GetGameSave();

        // Fetched before the check on Data, but only used once a save has been read.
        GameHandler Instance = GameHandler.GHInstance;

        if(Data == null)
        {
            return;
        }

        // The current and saved progression are both set to the stored ID, so they agree after a
        // load. SaveGame later writes back only SavedStoryProgression.
        GameHandler.StoryCurrenProgression = Data.StoryCurrentID;
        GameHandler.SavedStoryProgression = Data.StoryCurrentID;
        Instance.MightyUnlocked = Data.MightyUnlocked;
        Instance.RayUnlocked = Data.RayUnlocked;
        Instance.ShadowUnlocked = Data.ShadowUnlocked;

        Instance.MetalUnlocked = Data.MetalUnlocked;
        Instance.SuperUnlocked = Data.SuperUnlocked;
        Instance.ClassicUnlocked = Data.ClassicUnlocked;

        // Arrays are assigned as whole objects from the parsed GameData, so their lengths come
        // from the JSON in the file. A file holding a different count replaces the handler's array
        // with one of that length.
        Instance.Level_Ocean_Paradise_Unlock = Data.Level_Ocean_Paradise_Unlock;
        Instance.Level_Hill_Top_Zone_Unlock = Data.Level_Hill_Top_Zone_Unlock;
        Instance.Level_Sunset_Boulevard_Unlock = Data.Level_Sunset_Boulevard_Unlock;
        Instance.Level_Hidden_Base_Unlock = Data.Level_Hidden_Base_Unlock;

        Instance.Sonic_Ocean_Paradise = Data.Sonic_Ocean_Paradise;
        Instance.Sonic_Hill_Top_Zone = Data.Sonic_Hill_Top_Zone;
        Instance.Sonic_Sunset_Boulevard = Data.Sonic_Sunset_Boulevard;
        Instance.Sonic_Hidden_Base = Data.Sonic_Hidden_Base;

        Instance.Shadow_Ocean_Paradise = Data.Shadow_Ocean_Paradise;
        Instance.Shadow_Hill_Top_Zone = Data.Shadow_Hill_Top_Zone;
        Instance.Shadow_Sunset_Boulevard = Data.Shadow_Sunset_Boulevard;
        Instance.Shadow_Hidden_Base = Data.Shadow_Hidden_Base;

        Instance.Mighty_Ocean_Paradise = Data.Mighty_Ocean_Paradise;
        Instance.Mighty_Hill_Top_Zone = Data.Mighty_Hill_Top_Zone;
        Instance.Mighty_Sunset_Boulevard = Data.Mighty_Sunset_Boulevard;
        Instance.Mighty_Hidden_Base = Data.Mighty_Hidden_Base;

        Instance.Ray_Ocean_Paradise = Data.Ray_Ocean_Paradise;
        Instance.Ray_Hill_Top_Zone = Data.Ray_Hill_Top_Zone;
        Instance.Ray_Sunset_Boulevard = Data.Ray_Sunset_Boulevard;
        Instance.Ray_Hidden_Base = Data.Ray_Hidden_Base;

        Instance.Metal_Ocean_Paradise = Data.Metal_Ocean_Paradise;
        Instance.Metal_Hill_Top_Zone = Data.Metal_Hill_Top_Zone;
        Instance.Metal_Sunset_Boulevard = Data.Metal_Sunset_Boulevard;
        Instance.Metal_Hidden_Base = Data.Metal_Hidden_Base;

        Instance.Super_Ocean_Paradise = Data.Super_Ocean_Paradise;
        Instance.Super_Hill_Top_Zone = Data.Super_Hill_Top_Zone;
        Instance.Super_Sunset_Boulevard = Data.Super_Sunset_Boulevard;
        Instance.Super_Hidden_Base = Data.Super_Hidden_Base;

        Instance.Classic_Ocean_Paradise = Data.Classic_Ocean_Paradise;
        Instance.Classic_Hill_Top_Zone = Data.Classic_Hill_Top_Zone;
        Instance.Classic_Sunset_Boulevard = Data.Classic_Sunset_Boulevard;
        Instance.Classic_Hidden_Base = Data.Classic_Hidden_Base;

        Instance.Sonic_Rank_Level_Ocean_Paradise = Data.Sonic_Rank_Level_Ocean_Paradise;
        Instance.Sonic_Rank_Level_Hill_Top_Zone = Data.Sonic_Rank_Level_Hill_Top_Zone;
        Instance.Sonic_Rank_Level_Sunset_Boulevard = Data.Sonic_Rank_Level_Sunset_Boulevard;
        Instance.Sonic_Rank_Level_Hidden_Base = Data.Sonic_Rank_Level_Hidden_Base;

        Instance.Mighty_Rank_Level_Ocean_Paradise = Data.Mighty_Rank_Level_Ocean_Paradise;
        Instance.Mighty_Rank_Level_Hill_Top_Zone = Data.Mighty_Rank_Level_Hill_Top_Zone;
        Instance.Mighty_Rank_Level_Sunset_Boulevard = Data.Mighty_Rank_Level_Sunset_Boulevard;
        Instance.Mighty_Rank_Level_Hidden_Base = Data.Mighty_Rank_Level_Hidden_Base;

        Instance.Shadow_Rank_Level_Ocean_Paradise = Data.Shadow_Rank_Level_Ocean_Paradise;
        Instance.Shadow_Rank_Level_Hill_Top_Zone = Data.Shadow_Rank_Level_Hill_Top_Zone;
        Instance.Shadow_Rank_Level_Sunset_Boulevard = Data.Shadow_Rank_Level_Sunset_Boulevard;
        Instance.Shadow_Rank_Level_Hidden_Base = Data.Shadow_Rank_Level_Hidden_Base;

        Instance.Ray_Rank_Level_Ocean_Paradise = Data.Ray_Rank_Level_Ocean_Paradise;
        Instance.Ray_Rank_Level_Hill_Top_Zone = Data.Ray_Rank_Level_Hill_Top_Zone;
        Instance.Ray_Rank_Level_Sunset_Boulevard = Data.Ray_Rank_Level_Sunset_Boulevard;
        Instance.Ray_Rank_Level_Hidden_Base = Data.Ray_Rank_Level_Hidden_Base;

        Instance.Metal_Rank_Level_Ocean_Paradise = Data.Metal_Rank_Level_Ocean_Paradise;
        Instance.Metal_Rank_Level_Hill_Top_Zone = Data.Metal_Rank_Level_Hill_Top_Zone;
        Instance.Metal_Rank_Level_Sunset_Boulevard = Data.Metal_Rank_Level_Sunset_Boulevard;
        Instance.Metal_Rank_Level_Hidden_Base = Data.Metal_Rank_Level_Hidden_Base;

        Instance.Super_Rank_Level_Ocean_Paradise = Data.Super_Rank_Level_Ocean_Paradise;
        Instance.Super_Rank_Level_Hill_Top_Zone = Data.Super_Rank_Level_Hill_Top_Zone;
        Instance.Super_Rank_Level_Sunset_Boulevard = Data.Super_Rank_Level_Sunset_Boulevard;
        Instance.Super_Rank_Level_Hidden_Base = Data.Super_Rank_Level_Hidden_Base;

        Instance.Classic_Rank_Level_Ocean_Paradise = Data.Classic_Rank_Level_Ocean_Paradise;
        Instance.Classic_Rank_Level_Hill_Top_Zone = Data.Classic_Rank_Level_Hill_Top_Zone;
        Instance.Classic_Rank_Level_Sunset_Boulevard = Data.Classic_Rank_Level_Sunset_Boulevard;
        Instance.Classic_Rank_Level_Hidden_Base = Data.Classic_Rank_Level_Hidden_Base;

        Instance.RadarAvailiable = Data.RadarAvailiable;

        // The collectable arrays also take whatever lengths the file stored.
        Instance.MetalPartsCollected = Data.MetalPartsCollected;
        Instance.EmeraldsCollected = Data.EmeraldsCollected;
        Instance.EmblemsCollected = Data.EmblemsCollected;
    }

    /// <summary>
    /// Resets progress to a fresh game, both on disk and in memory.
    /// </summary>
    public static void ClearGameData()
    {
        // Checked before writing, so the file is never reset while there is no handler to receive
        // the defaults through LoadGame.
        if (GameHandler.GHInstance == null)
        {
            Debug.Log("No GameHandler, Game Will Not CLEAR!");
            return;
        }
        Debug.Log("Clear Game");

        // Uses the parameterless constructor, so the values come from GameData alone and not from
        // the handler.
        GameData data = new GameData();

        // Overwrites the save with the default snapshot, at the same path SaveGame and GetGameSave
        // use.
        File.WriteAllText(Application.persistentDataPath + "/GameData.GT", JsonUtility.ToJson(data));

        // This must run after the write. LoadGame reads from the file, so calling it first would
        // reapply the old save. Reloading sets both static progression values to zero and gives
        // the handler the default arrays.
        LoadGame();
    }
}
