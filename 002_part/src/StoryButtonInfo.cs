/*
 * Drives one story-mode button: hovering over it or selecting it previews the level's records and
 * image through the LevelSelect menu, and clicking it commits the level and story ID.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class StoryButtonInfo : MonoBehaviour
{
    public LevelSelect levelSelector;
    public LevelSelect.LevelName LevelToGo;
    public int StoryIDToGo;

    public string StoryInfo;

    public Sprite LevelImage;

    private void Awake()
    {
        this.gameObject.AddComponent<UpdateInfo>();
    }

    private void OnEnable()
    {
        // The button is enabled only once saved progression passes this ID; with a progression of
        // 2, IDs 0 and 1 are enabled.
        GetComponent<Button>().interactable = (GameHandler.SavedStoryProgression > StoryIDToGo);
    }

    public void SelectLevelandMission()
    {
        // Must be set before SelectInfo, which builds the title from SHLevelFile.
        GameHandler.SHLevelFile = LevelToGo.ToString();
        levelSelector.SelectInfo(StoryInfo);
        levelSelector.SelectStory(StoryIDToGo);
        levelSelector.MenuImage.updateImage(LevelImage);
    }

    public void ShowInfo()
    {
        if (levelSelector == null) { return; }
        // A story ID is no record index; -1 shows the records of ChallengeNo, as a click does.
        levelSelector.DisplayInfo(LevelToGo, -1, StoryInfo);
        levelSelector.MenuImage.updateImage(LevelImage);
    }
}
