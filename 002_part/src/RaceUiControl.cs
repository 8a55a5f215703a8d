using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The race HUD: both racers' icons, their progress along the race path and who leads.
/// </summary>
public class RaceUiControl : MonoBehaviour
{
    // Fractions of the path, 0 at the start and 1 at its end; RaceControl writes them each frame.
    public static float ProgressionPlayer;
    public static float ProgressionRacer;

    [SerializeField]
    private Image playerIcon;
    [SerializeField]
    private Image racerIcon;
    [SerializeField]
    private Image playerProgress;
    [SerializeField]
    private Image racerProgress;
    [SerializeField]
    private TextMeshProUGUI leadText;

    void Update()
    {
        playerProgress.fillAmount = ProgressionPlayer;
        racerProgress.fillAmount = ProgressionRacer;
    }

    public void UpdateUI(Sprite playerIcon, Sprite racerIcon)
    {
        this.playerIcon.sprite = playerIcon;
        this.racerIcon.sprite = racerIcon;
    }

    public void ChangeLead(bool playerLeads)
    {
        leadText.text = playerLeads ? "1st" : "2nd";
    }
}
