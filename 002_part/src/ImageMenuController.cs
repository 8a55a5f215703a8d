/*
 * Fades this object's Image to a new sprite: updateImage restarts the ChangeImage coroutine, which
 * fades any current sprite out, swaps it in, then fades back in.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ImageMenuController : MonoBehaviour
{
    private Sprite ImageToChangeTo;
    private Image ImageUI;
    public float ChangeSpeed;
    private void OnEnable()
    {
        ImageUI = GetComponent<Image>();
        ImageUI.color = new Color(1f,1f,1f,0);
        ImageUI.sprite = null;
    }

    public void updateImage(Sprite image)
    {
        if (image == this.ImageUI.sprite)
            return;

        ImageToChangeTo = image;
        // Stopping by name cancels a fade already in progress, so each new request starts over
        // from the beginning.
        this.StopCoroutine("ChangeImage");
        StartCoroutine("ChangeImage");
    }

    IEnumerator ChangeImage()
    {
        float i;
        if(ImageUI.sprite != null)
        {
            // Alpha drops by deltaTime×ChangeSpeed each frame, so at ChangeSpeed 2 a fade takes
            // about half a second.
            for (i = 1; i > 0; i -= Time.deltaTime * ChangeSpeed)
            {
                ImageUI.color = new Color(1, 1, 1, i);
                yield return new WaitForEndOfFrame();
            }
        }
        ImageUI.sprite = ImageToChangeTo;
        for (i = 0; i < 1; i += Time.deltaTime * ChangeSpeed)
        {
            ImageUI.color = new Color(1, 1, 1, i);
            yield return new WaitForEndOfFrame();
        }
    }
}
