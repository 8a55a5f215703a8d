/*
 * Shows the seconds since Start in timerText as minutes and seconds, prefixing a zero when either
 * is below 10.
 */
using UnityEngine.UI;
using UnityEngine;

public class UI_Timer : MonoBehaviour
{
    public Text timerText;
    public Text speedText;
    private float startTime;
    private float minutes;
    private float seconds;
    private string minutesS;
    private string secondsS;
    private float kmhSpeed;
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        float t = Time.time - startTime;
        // The cast comes first, so whole seconds are divided as integers: 125.5 s gives 2.
        minutes = (int)t / 60;
        // Seconds keep their fraction: 125.5 s gives 5.5, displayed as "02:05.5".
        seconds = t % 60;

        if (minutes < 10)
        {
            minutesS = "0" + minutes;
        }
        else
        {
            minutesS = "" + minutes;
        }

        if (seconds < 10)
        {
            secondsS = "0" + seconds;
        }
        else
        {
            secondsS = "" + seconds;
        }
        timerText.text = minutesS + ":" + secondsS;
    }
}
