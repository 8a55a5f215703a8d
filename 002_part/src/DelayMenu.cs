/*
 * Waits DelayS seconds of scaled time after Start, then moves MainMenu to the start page, or to
 * the page named in CustomPageOnComeback, and disables itself so the switch happens once.
 * CustomPageOnComeback is static, so it keeps its value across scene loads and is cleared once
 * used.
 */
using UnityEngine;
using Luminosity.IO;
using Luminosity.IO.Examples;

public class DelayMenu : MonoBehaviour
{
    public MainMenu Menu;
    [SerializeField] private MenuPage m_startPage;
    [SerializeField] private MenuPage m_MainMenu;
    public static string CustomPageOnComeback;
    [SerializeField] public float DelayS;
    private float timing;
    public bool forceTutorial;

    // Start is called before the first frame update
    void Start()
    {
       int checkOffTutorial = PlayerPrefs.GetInt("CharacterHistory", 1);
       // The timer uses the scaled Time.deltaTime, so a time scale left at 0 would stop it.
       Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        timing += Time.deltaTime;

        if (timing > DelayS)
        {
            
            if(CustomPageOnComeback == null)
            {
                Menu.ChangePage(m_startPage.ID);
                Menu.m_previousPages.Clear();
                Debug.Log("MainMenu");
            }
            else
            {
                Menu.ChangePage(CustomPageOnComeback);
                Menu.m_previousPages.Clear();
                // The back history is left with only the main menu, so going back from the custom
                // page returns there.
                Menu.m_previousPages.Add(m_MainMenu);
                CustomPageOnComeback = null;
                Debug.Log("Custom");
            }
            this.enabled = false;
        }
    }
}
