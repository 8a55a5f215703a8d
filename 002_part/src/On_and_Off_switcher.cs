/*
 * Cycles a barrier on a timer in FixedUpdate: the charge effect shows once SleepTime passes, the
 * barrier joins after ChargingTime more, and both hide on reset.
 */
using UnityEngine;

public class On_and_Off_switcher : MonoBehaviour
{
    public GameObject m_ParentObject;
    public GameObject Barrier;
    public GameObject chargeEffect;
    public float SleepTime = 2;
    public float ChargingTime = 1;
    public float Discharge = 1;
    private float Timer;
    void Start()
    {
        chargeEffect.SetActive(false);
        Barrier.SetActive(false);
    }

    void FixedUpdate()
    {
        if (Timer > SleepTime)
            chargeEffect.SetActive(true);
        else chargeEffect.SetActive(false);

        if (Timer > SleepTime + ChargingTime)
            Barrier.SetActive(true);
        else Barrier.SetActive(false);

        // With defaults 2, 1 and 1 the timer resets after 4 seconds, and both objects switch off
        // on the next step.
        if (Timer > SleepTime + ChargingTime + Discharge)
        {
            Timer = 0;
        }
        else
        {
            Timer += Time.deltaTime;
        }
    }
}
