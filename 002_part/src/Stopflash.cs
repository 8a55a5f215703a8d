/*
 * Hides its object after more than frames unpaused Update calls, counting again from zero on every
 * enable.
 */
using UnityEngine;

public class Stopflash : MonoBehaviour
{
    public int frames;
    int timer;
    private void OnEnable()
    {
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale != 0)
            timer++;
        if (timer > frames)
            gameObject.SetActive(false);
    }
}
