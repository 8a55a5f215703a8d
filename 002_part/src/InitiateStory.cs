/*
 * When enabled, copies saved story progress into current progress, starts story mode, and shows
 * the loading page.
 */
using UnityEngine;
using Luminosity.IO.Examples;
public class InitiateStory : MonoBehaviour
{
    private void OnEnable()
    {
        GameHandler.StoryCurrenProgression = GameHandler.SavedStoryProgression;
        GetComponent<LevelSelect>().StartStoryMode();
        FindObjectOfType<MainMenu>().ChangePage("LoadingPage");
    }
}
