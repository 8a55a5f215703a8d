using UnityEngine;

/// <summary>
/// The race HUD: both racers' icons, their progress along the race path and who leads.
/// </summary>
public class RaceUiControl : MonoBehaviour
{
    public static float ProgressionPlayer;
    public static float ProgressionRacer;

    public void UpdateUI(Sprite playerIcon, Sprite racerIcon)
    {
        throw new System.NotImplementedException();
    }

    public void ChangeLead(bool playerLeads)
    {
        throw new System.NotImplementedException();
    }
}
