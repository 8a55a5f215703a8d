using UnityEngine;

public class SecretsHolder : MonoBehaviour
{
    /// <summary>
    /// Zero means no clear has been requested yet. One means the warning hint has been shown and
    /// the next Control+Backspace will clear the data. Only a completed clear resets it, so the
    /// confirming press can come at any later time.
    /// </summary>
    int areyousureaboutthat = 0;
    void Update()
    {
        if(Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.I))
        {
            GameHandler.StoryCurrenProgression = 50;
            GameHandler.SavedStoryProgression = 50;
            GameHandler.UnlockCharacter(GameHandler.Character.Mighty);
            GameHandler.UnlockCharacter(GameHandler.Character.Shadow);
            GameHandler.UnlockCharacter(GameHandler.Character.Ray);
            GameHandler.UnlockCharacter(GameHandler.Character.ClassicSonic);
            GameHandler.UnlockCharacter(GameHandler.Character.SuperSonic);
            GameHandler.GHInstance.RadarAvailiable = true;
            GameHandler.GHInstance.Level_Ocean_Paradise_Unlock[0] = true;
            GameHandler.GHInstance.Level_Hill_Top_Zone_Unlock[0] = true;
            GameHandler.GHInstance.Level_Sunset_Boulevard_Unlock[0] = true;
            GameHandler.GHInstance.Level_Hidden_Base_Unlock[0] = true;
            NotificationSystem.SendNotification("Hey That's no Fair!!", "Story,Radar,Might and Ray Unlocked", 4f);
            SaveSystem.SaveGame();
        }

        if(Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.O))
        {
            for(int i = 0; i < GameHandler.GHInstance.Level_Ocean_Paradise_Unlock.Length; i++)
            {
                GameHandler.GHInstance.Level_Ocean_Paradise_Unlock[i] = true;
            }
            for (int i = 0; i < GameHandler.GHInstance.Level_Hill_Top_Zone_Unlock.Length; i++)
            {
                GameHandler.GHInstance.Level_Hill_Top_Zone_Unlock[i] = true;
            }
            for (int i = 0; i < GameHandler.GHInstance.Level_Sunset_Boulevard_Unlock.Length; i++)
            {
                GameHandler.GHInstance.Level_Sunset_Boulevard_Unlock[i] = true;
            }
            for (int i = 0; i < GameHandler.GHInstance.Level_Hidden_Base_Unlock.Length; i++)
            {
                GameHandler.GHInstance.Level_Hidden_Base_Unlock[i] = true;
            }
            NotificationSystem.SendNotification("Snooping As Usual I see!", "All Levels and Challenges have been unlocked", 4f);
            SaveSystem.SaveGame();
        }

        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Backspace))
        {
            if (areyousureaboutthat == 0)
            {
                NotificationSystem.Showhint("Are you Sure about that?!", "Do it again to Clear Game Data!", 4f, false, false);
                areyousureaboutthat++;
                return;
            }
            NotificationSystem.ClearHint();
            NotificationSystem.SendNotification("So longue data!", "All progression has been cleared!", 4f);
            SaveSystem.ClearGameData();
            // Reset after clearing, so the next Control+Backspace starts again with the warning.
            areyousureaboutthat = 0;
        }


    }
}
