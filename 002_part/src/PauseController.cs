/*
 * Runs the in-level pause menu, the HUD and photo-camera switching, and publishes itself as the
 * static instance that ToogleCam and TooglePhotoCameraUI use. Awake wires scene references and
 * starts a coroutine that retires the loading screen; Start resets time scale and the cursor. Each
 * frame it refreshes the HUD text, turns Start or Escape into a pause toggle, sets cursor
 * visibility by time scale, and flashes the ring counter when no rings are held. Pausing sets
 * Time.timeScale to 0, so anything that must run while paused uses unscaled or realtime timing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Luminosity.IO;


public class PauseController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if more than one controller exists, the last one to wake is used.
    /// </summary>
    public static PauseController instance;
    private PlayerBhysics Player;
    Canvas canvas;
    LevelProgressControl Interaction;
    public GameObject PauseUI;
    public Luminosity.IO.Examples.MainMenu MenuSelecter;
    public GameObject GameUI;
    public GameObject CameraDetailsUI;
    public bool CanPause;
    public GameObject PhotoCamera { get; set; }
    public UnityEngine.EventSystems.EventSystem EventSys;
    public Image Fade;
    public float pausehold = 0.15f;
    void Awake()
    {
        instance = this;
        canvas = GetComponent<Canvas>();
        Player = FindObjectOfType<PlayerBhysics>();
        // The race UI starts hidden until StartRaceUI is called.
        RaceUI.gameObject.SetActive(false);
        if (Player != null)
        {
            // Without a player, PhotoCamera stays null, which Update treats as no photo camera
            // being active.
            PhotoCamera = Player.Resources.PhotoCamera.gameObject;
        }

        if (GameHandler.GHInstance != null)
        {
            ToogleRadar(GameHandler.GHInstance.RadarAvailiable);
        }

        StartCoroutine(initialSetup());
        CanPause = true;
        postprocesses.SetvaluesOnStart();
    }

    void Start()
    {
        EventSys = FindObjectOfType<UnityEngine.EventSystems.EventSystem>();
        Time.timeScale = 1;
        // Time.timeScale is global, so Start restores normal speed in case a previous scene left
        // it paused.
        Cursor.lockState = CursorLockMode.Locked;
        PauseUI.SetActive(false);
        CanPause = true;
        cameraUI.UpdateUI(false);
    }

    void Update()
    {
        if (Player != null)
        {
            HudElements();
        }

        if (EventSys != null)
        {
            if (PhotoCamera == null || !PhotoCamera.activeSelf)
            {
                // Start only counts while the EventSystem is enabled. Escape always counts.
                // Neither does anything while the photo camera is active; a scene with no player
                // has none.
                if ((InputManager.GetButtonDown("Start", PlayerID.One) && EventSys.enabled) || InputManager.GetKeyDown(KeyCode.Escape))
                {
                    Resume();
                }
            }
        }

        // While time runs, the cursor is locked and hidden every frame. While paused, it is freed
        // only once the mouse moves, so menu use without the mouse keeps it hidden.
        if (Time.timeScale != 0)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Time.timeScale == 0)
        {
            if (InputManager.GetAxis("Mouse X", PlayerID.One) != 0 || InputManager.GetAxis("Mouse Y", PlayerID.One) != 0)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }
        if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.G))
        {
            ShowGameUI();
        }
        // Unscaled time keeps the zero-ring flash blinking while paused; the colour swaps between
        // white and red every 0.25 seconds.
        if (Objects_Interaction.RingAmount < 1)
        {
            ringtimer += Time.unscaledDeltaTime;
            if (ringtimer > 0.25f)
            {
                ringtimer = 0;
                RingsCounter.color = RingsCounter.color == Color.white ? Color.red : Color.white;
            }
        }
        else
        {
            if (RingsCounter.color != Color.white)
            {
                RingsCounter.color = Color.white;
            }
            ringtimer = 0;
        }





    }
    public void PauseToggle()
    {
        // Closing waits pausehold seconds of real time, which still passes at timeScale 0. Opening
        // is immediate and only allowed while CanPause is true.
        if (PauseUI.activeSelf)
        {
            StartCoroutine(ResumeDelay(pausehold));
        }
        else
        {
            if (CanPause)
            {
                PauseUI.SetActive(true);
                Time.timeScale = 0;
                MenuSelecter.ChangePage("MainMenu");
            }
        }
    }
    IEnumerator ResumeDelay(float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        PauseUI.SetActive(false);
        // Clearing the page history makes the next pause start from a fresh page stack.
        MenuSelecter.m_previousPages.Clear();
        Time.timeScale = 1;
    }

    public void Resume()
    {
        PauseToggle();
        // This also runs when the menu is closing, resetting the page before ResumeDelay hides it.
        MenuSelecter.ChangePage("MainMenu");
    }

    public void CameraToogle()
    {
        ToogleCam();
    }

    public static void ToogleCam()
    {
        if (instance == null)
        {
            return;
        }
        // Leaving the photo camera returns to the pause menu; entering it hides both the pause
        // menu and the game UI.
        if (instance.PhotoCamera.activeSelf)
        {
            instance.PhotoCamera.SetActive(false);
            instance.PauseUI.SetActive(true);
            instance.MenuSelecter.ChangePage("MainMenu");
            instance.ShowGameUI(1);
            TooglePhotoCameraUI(2);
        }
        else
        {
            instance.PhotoCamera.SetActive(true);
            instance.PauseUI.SetActive(false);
            instance.ShowGameUI(2);
            TooglePhotoCameraUI(1);

        }
    }
    [Header("HUD Elements")]
    [SerializeField]
    TMPro.TextMeshProUGUI RingsCounter;
    [SerializeField]
    TMPro.TextMeshProUGUI timerText;
    [SerializeField]
    TMPro.TextMeshProUGUI speedText;
    [SerializeField]
    TMPro.TextMeshProUGUI lifeCounter;
    public RaceUiControl RaceUI;
    public CameraUIController cameraUI;
    public CollecteableRadarUiController Radar;
    public PP_changer postprocesses;

    void HudElements()
    {
        Rings();
        // The cast applies to GameTimer before the division, so minutes are whole: 125.5 seconds
        // gives 2 and 5.5, shown as 02:05.500.
        float minute = (int) LevelProgressControl.GameTimer/ 60;
        float sec = LevelProgressControl.GameTimer % 60;
        string text_minute = minute.ToString("00");
        string text_sec = sec.ToString("00.000");
        timerText.text = text_minute + ":" + text_sec;

        // Speed and ring count are zero-padded to three digits.
        string text_kmh = Player.SpeedMagnitude.ToString("000");
        speedText.text = text_kmh;
        lifeCounter.text = LevelProgressControl.Lives.ToString();
    }

    void Rings()
    {
        int tempRings = Objects_Interaction.RingAmount;
        RingsCounter.text = tempRings.ToString("000");
    }

    public void StartRaceUI()
    {
        RaceUI.gameObject.SetActive(true);
    }
    float ringtimer;
    /// <summary>
    /// Alpha changes by deltaTime/duration each frame and overshoots to 1.1 or -0.1, so the last
    /// frame reaches full opacity or transparency. It follows scaled time, so it does not advance
    /// at timeScale 0.
    /// </summary>
    public IEnumerator FadeScreen(Color color, float duration, bool Fadein = true)
    {
        Color newcolor = color;
        if (Fadein)
        {
            for (float alpha = 0; alpha <= 1.1f; alpha += Time.deltaTime / duration)
            {
                newcolor.a = alpha;
                Fade.color = newcolor;
                yield return null;
            }
        }
        else
        {
            for (float alpha = 1; alpha >= -0.1f; alpha -= Time.deltaTime / duration)
            {
                newcolor.a = alpha;
                Fade.color = newcolor;
                yield return null;
            }
        }
    }

    public void ChangeCameraModeUI(bool free)
    {
        cameraUI.UpdateUI(free);
    }

    IEnumerator initialSetup()
    {

        // Waits until the scene named by GameHandler.SHLevelFile has loaded before signalling the
        // loading animator; the 5-second wait uses scaled time.
        yield return new WaitUntil(() => SceneManager.GetSceneByName(GameHandler.SHLevelFile).isLoaded);
        if (LoadingScript.LSinstance != null)
        {
            LoadingScript.LSinstance.LoadingAnimator.SetBool("Loaded", true);
            yield return new WaitForSeconds(5);

            Destroy(LoadingScript.LSinstance.gameObject);
        }
    }

    public void ToogleRadar(bool Show = false)
    {
        Radar.gameObject.SetActive(Show);
    }

    public void ShowGameUI(int state = 0)
    {
        // State 1 shows the game UI, state 2 hides it and clears the current hint, and any other
        // value toggles it.
        switch (state)
        {
            case 1:
                GameUI.SetActive(true);
                break;
            case 2:
                GameUI.SetActive(false);
                NotificationSystem.ClearHint();
                break;
            default:
                if (GameUI.activeSelf)
                {
                    GameUI.SetActive(false);
                    NotificationSystem.ClearHint();
                }
                else
                {
                    GameUI.SetActive(true);
                }

                break;
        }
        
    }

    public static void TooglePhotoCameraUI(int State = 0)
    {
        // State 2 hides the camera details but still shows the homing icon; the default toggles
        // the details and makes the icon match them.
        switch (State)
        {
            case 1:
                instance.CameraDetailsUI.gameObject.SetActive(true);
                instance.Player.Resources.HomingIcon.gameObject.SetActive(true);
                break;
            case 2:
                instance.CameraDetailsUI.gameObject.SetActive(false);
                instance.Player.Resources.HomingIcon.gameObject.SetActive(true);
                break;
            default:
                instance.CameraDetailsUI.gameObject.SetActive(!instance.CameraDetailsUI.gameObject.activeSelf);
                instance.Player.Resources.HomingIcon.gameObject.SetActive(instance.CameraDetailsUI.gameObject.activeSelf);
                break;
        }
        
    }
}
