/*
 * Keeps one loading screen alive across scene loads. When it starts, it fills its title, mission
 * text and spinner colour from GameHandler's static level data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;


public class LoadingScript : MonoBehaviour {


    public static LoadingScript LSinstance;
    

    [SerializeField]
    private TextMeshProUGUI TitleText;
    [SerializeField]
    private TextMeshProUGUI MissionInfo;
    [SerializeField]
    private Image SpinnyBoi;

    public Animator LoadingAnimator;

    private void Start()
    {
        // A newer screen replaces an older one by destroying the previous object.
        if (LSinstance != null)
            Destroy(LSinstance.gameObject);
        LSinstance = this;
        DontDestroyOnLoad(gameObject);

        // "Level_Test_Zone" becomes "Test Zone".
        TitleText.text = GameHandler.SHLevelFile.Replace("Level_", "").Replace("_", " ");
        MissionInfo.text = GameHandler.SHLevelInfo;
        SpinnyBoi.color = GameHandler.CharacterColor;
    }
}
