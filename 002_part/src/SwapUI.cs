/*
 * Alternates two UI objects every SwapTime seconds. Start shows OnGround and hides InAir, and the
 * coroutine flips each object's active state, so the two stay opposite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwapUI : MonoBehaviour
{
    public GameObject OnGround;
    public GameObject InAir;
    public float SwapTime;

    void Start()
    {
        // The coroutine runs only to its first wait here, so the states set below apply before the
        // first swap.
        StartCoroutine("SwapUi");
        InAir.SetActive(false);
        OnGround.SetActive(true);
    }

    IEnumerator SwapUi()
    {
        while (true)
        {
            yield return new WaitForSeconds(SwapTime);

            if (OnGround.activeSelf)
            {
                OnGround.SetActive(false);
            }
            else
            {
                OnGround.SetActive(true);
            }

            if (InAir.activeSelf)
            {
                InAir.SetActive(false);
            }
            else
            {
                InAir.SetActive(true);
            }
        }
    }
}
