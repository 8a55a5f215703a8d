using UnityEngine.UI;
using UnityEngine;

public class UI_Handle : MonoBehaviour
{
    public Text timerText;
    public Text speedText;
    public float startTime;
    private float minutes;
    private float seconds;
    private string minutesS;
    private string secondsS;
    private float kmhSpeed;
    public static float GameTimer;

    // Start is called before the first frame update
    void Start()
    {
        // Time.time at startup; elapsed time is Time.time minus this.
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
