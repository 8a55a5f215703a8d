/*
 * Draws the radar pulse as an Image whose colour and fill follow two animation curves over a given
 * duration, with a sound at the start of each pulse. A pulse in the same colour is never cut
 * short. It also copies the static RadarText into its label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CollecteableRadarUiController : MonoBehaviour
{
  [SerializeField]
  private AudioSource sound;
  [SerializeField]
  private Image radarBlip;
  [SerializeField]
  private AnimationCurve ColorCurve;
  [SerializeField]
  private AnimationCurve FillSpeed;
  [SerializeField]
  private Color currentColor;
  [SerializeField]
  private bool isbliping;
  [SerializeField]
  private TextMeshProUGUI Info;
  // Start is called before the first frame update
  void Start()
  {
    radarBlip.color = Color.black;
    radarBlip.fillAmount = 0f;
    isbliping = false;
    Updatetext();
  }

  /// <summary>
  /// A call in the same colour while a pulse runs is ignored, so repeated calls each frame give
  /// steady pulses. A change of colour cancels the running pulse and starts a new one at once.
  /// </summary>
  public void Blip (Color radarblipcolor, float Speed)
  {
    if (currentColor != radarblipcolor)
    {
      StopAllCoroutines();
      isbliping = false;
    }
    if (!isbliping )
    {
      StartCoroutine(RadarBlip(radarblipcolor, Speed));
    }
  }

  /// <summary>
  /// Speed is the length in seconds: lerp goes from 0 to 1 by deltaTime/Speed each frame, so Speed
  /// 0.5 takes about half a second.
  /// </summary>
  private IEnumerator RadarBlip (Color radarblipcolor, float Speed)
  {
    currentColor = radarblipcolor;
    isbliping = true;
    sound.Play();
    radarBlip.color = Color.black;
    float lerp = 0f;

    while (lerp < 1f)
    {
      radarBlip.color = Color.Lerp(Color.black, radarblipcolor, ColorCurve.Evaluate(lerp));
      radarBlip.fillAmount = FillSpeed.Evaluate(lerp);

      yield return new WaitForEndOfFrame();
      lerp += Time.deltaTime / Speed;
    }
    // Ends black, with the fill at the curve's end value, and clears the flag so the next Blip can
    // start.
    radarBlip.color = Color.black;
    radarBlip.fillAmount = FillSpeed.Evaluate(1f);
    isbliping = false;
  }


  public void Updatetext()
  {
    Info.text = CollecteableRadar.RadarText;
  }

}
