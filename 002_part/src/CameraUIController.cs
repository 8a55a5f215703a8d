/*
 * Fades a camera-mode badge and its "Free" or "Auto" label in over about 1/fadeInSpeed seconds
 * each time UpdateUI is called. In automatic mode it then holds for suspendTime real seconds and
 * fades out over about 1/fadeoutSpeed seconds, while free mode leaves the badge visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CameraUIController : MonoBehaviour {

    [SerializeField]
    private Image CameraUI;
    [SerializeField]
    private TextMeshProUGUI CamText;

   [SerializeField]
   private float fadeInSpeed = 5;
   [SerializeField]
   private float fadeoutSpeed = .3f;
   [SerializeField]
   private float suspendTime = .3f;

    public void UpdateUI(bool free = false)
    {
        // Stopping every running coroutine first cuts off any fade still in progress, so two fades
        // never fight over the alpha.
        StopAllCoroutines();
        StartCoroutine(ChangeCameraUI(free));
    }

    IEnumerator ChangeCameraUI(bool free = false)
    {
        CamText.text = free ? "Free" : "Auto";

        float anim = 0;
        while (anim < 1)
        {
            CameraUI.color = new Color(1, 1, 1, anim);
            CamText.color = CameraUI.color;
            yield return new WaitForEndOfFrame();
            anim += Time.deltaTime * fadeInSpeed;
        }

        if (!free)
        {
            yield return new WaitForSecondsRealtime(suspendTime);
            anim = 1;
            while (anim > 0)
            {
                CameraUI.color = new Color(1, 1, 1, anim);
                CamText.color = CameraUI.color;
                yield return new WaitForEndOfFrame();
                anim -= Time.deltaTime * fadeoutSpeed;
            }
        }
    }



    
}
