/*
 * Menu button for one level and challenge. It is interactable only when the matching unlock flag
 * on the GameHandler singleton is set. On selection it writes the level, challenge number and mode
 * into GameHandler's static fields, then has the LevelSelect show the info and image and load the
 * stage.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelButtonInfo : MonoBehaviour
{
    public LevelSelect levelSelector;
    public LevelSelect.LevelName LevelToGo;
    public int ChallengeID;
    public string ChallengeInfo;
    public Sprite LevelImage;

    /// <summary>
    /// Adds an UpdateInfo component every time this object wakes.
    /// </summary>
    private void Awake()
    {
        gameObject.AddComponent<UpdateInfo>();
    }

    private void OnEnable()
    {
        // Rechecked on every enable, so unlocks gained since the menu was last shown take effect.
        GetComponent<Button>().interactable = CheckAvaliability();
    }

    bool CheckAvaliability()
    {
        // IDs above 0 shift to a zero-based index, and ID 0 shares index 0 with ID 1; for example,
        // ID 3 reads entry 2 of the 5-entry unlock array. The tutorial is always available and
        // No_Level never is.
        int iden = ChallengeID > 0 ? ChallengeID - 1 : ChallengeID;
        switch (LevelToGo)
        {
            case LevelSelect.LevelName.No_Level:
                return false;
            case LevelSelect.LevelName.Level_Ocean_Paradise:
                return GameHandler.GHInstance.Level_Ocean_Paradise_Unlock[iden];
            case LevelSelect.LevelName.Level_Hill_Top_Zone:
                return GameHandler.GHInstance.Level_Hill_Top_Zone_Unlock[iden];
            case LevelSelect.LevelName.Level_Sunset_Boulevard:
                return GameHandler.GHInstance.Level_Sunset_Boulevard_Unlock[iden];
            case LevelSelect.LevelName.Level_Hidden_Base:
                return GameHandler.GHInstance.Level_Hidden_Base_Unlock[iden];
            case LevelSelect.LevelName.Level_Tutorial:
                return true;
            default:
                break;
        }
        return false;
    }

    public void SelectLevelandMission()
    {
        //CALL SELECTION
        GameHandler.SHLevelFile = LevelToGo.ToString();
        GameHandler.CurrentLevel = LevelToGo;
        GameHandler.ChallengeNo = ChallengeID;
        // ID n >= 1 starts challenge n, unlocked by challenge n - 1; ID 0 is taken as the time
        // attack, unlocked by the story.
        GameHandler.CurrentGamemode = ChallengeID > 0 ? GameHandler.GameMode.Challenge : GameHandler.GameMode.TimeAttack;
        levelSelector.Mission = ChallengeID;
        levelSelector.SelectInfo(ChallengeInfo);
        levelSelector.MenuImage.
            updateImage(LevelImage);

        //CALL LOADING
        levelSelector.LoadStage();
    }

    /// <summary>
    /// Returns quietly when no LevelSelect is assigned. It only displays info and changes no
    /// GameHandler state.
    /// </summary>
    public void ShowInfo()
    {
        if (levelSelector == null)
        {
            return;
        }
        levelSelector.DisplayInfo(LevelToGo, ChallengeID, ChallengeInfo);
        levelSelector.MenuImage.updateImage(LevelImage);
    }
}
