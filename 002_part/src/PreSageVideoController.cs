/*
 * Goes to the main menu when the video ends, or when Escape, Return or player one's Start button
 * is pressed.
 */
using Luminosity.IO;
using UnityEngine;
using UnityEngine.Video;

public class PreSageVideoController : MonoBehaviour
{
    public VideoPlayer player;
    bool skip;
    void Start()
    {
        skip = false;
        player.loopPointReached += CheckOver;
    }

    void CheckOver(VideoPlayer vp)
    {
        GameHandler.GHInstance.MainMenu();
    }

    void Update()
    {
        if (skip) return;
        int i = 0;
        if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Return))
        {
            i++;
        }
        if (InputManager.GetButton("Start", PlayerID.One)) i++;

        if(i > 0)
        {
            player.Stop();
            GameHandler.GHInstance.MainMenu();
            // Once set, later frames return early, so MainMenu is not called again while a key
            // stays held.
            skip = true;
        }
    }
}
