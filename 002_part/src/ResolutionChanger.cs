/*
 * Backs a display settings menu: Start fills one dropdown with the screen's supported resolutions
 * and another with quality level names, OnEnable refreshes the labels and controls from the
 * current screen and quality state, and ApplyRes applies the chosen resolution, fullscreen,
 * quality and vsync. Unity runs OnEnable before Start, so Qualitylvls is already filled when
 * PopulateQualityList reads it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResolutionChanger : MonoBehaviour
{
    public TextMeshProUGUI CurrentQual, CurrentRes, CurrentFullscreen, CurrentVsync;
    public Resolution[] Resolutions;
    public string[] Qualitylvls;
    public Dropdown QualityDropDownMenu, ResolutionDropDownMenu;
    public Toggle Fullscreen, Vsync;

    // Start is called before the first frame update
    void Start()
    {

        PopulateRESList();
        PopulateQualityList();

    }

    private void OnEnable()
    {
        Qualitylvls = QualitySettings.names;
        CurrentQual.text = Qualitylvls[QualitySettings.GetQualityLevel()];
        QualityDropDownMenu.value = QualitySettings.GetQualityLevel();

        CurrentRes.text = Screen.currentResolution.ToString();
        CurrentFullscreen.text = Screen.fullScreen ? "Yes" : "No";
        Fullscreen.isOn = Screen.fullScreen;
        CurrentVsync.text = QualitySettings.vSyncCount > 0 ? "Yes" : "No";
        Vsync.isOn = QualitySettings.vSyncCount > 0;
    }

    private void PopulateRESList()
    {
        Resolutions = Screen.resolutions;
        for (int i = 0; i < Resolutions.Length; i++)
        {
            // Options are appended, so index i matches Resolutions[i] only when the dropdown
            // starts empty; the placeholder text is overwritten on the next line.
            ResolutionDropDownMenu.options.Add(new Dropdown.OptionData("0"));
            ResolutionDropDownMenu.options[i].text = Resolutions[i].ToString();
            if (ResTest(Resolutions[i]) == ResTest(Screen.currentResolution))
            {
                ResolutionDropDownMenu.value = i;
            }
        }
    }

    private void PopulateQualityList()
    {

        for (int i = 0; i < Qualitylvls.Length; i++)
        {
            QualityDropDownMenu.options.Add(new Dropdown.OptionData("0"));
            QualityDropDownMenu.options[i].text = Qualitylvls[i];
            QualityDropDownMenu.value = i;
        }
        // The assignments made in the loop are superseded here, so the dropdown ends on the active
        // level.
        QualityDropDownMenu.value = QualitySettings.GetQualityLevel();
    }

    private void fullscreenCheck()
    {

    }

    public void ApplyRes()
    {
        // The dropdown index picks from the same array that filled it in Start.
        Resolution rs = Resolutions[ResolutionDropDownMenu.value];



        Screen.SetResolution(rs.width, rs.height, Fullscreen.isOn);

        // Passing true applies expensive changes, such as anti-aliasing, right away.
        QualitySettings.SetQualityLevel(QualityDropDownMenu.value, true);

        // On means one vertical blank per frame; off turns vsync off.
        QualitySettings.vSyncCount = Vsync.isOn ? 1 : 0;

        CurrentRes.text = Resolutions[ResolutionDropDownMenu.value].ToString();
        CurrentQual.text = Qualitylvls[QualityDropDownMenu.value];
        CurrentFullscreen.text = Fullscreen.isOn ? "Yes" : "No";
        CurrentVsync.text = Vsync.isOn ? "Yes" : "No";
    }

    private long ResTest(Resolution res)
    {
        return ((long)res.width * res.width) * res.height + res.refreshRate;
    }
}
