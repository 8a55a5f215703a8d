/*
 * Drives one combo row. Update turns ComboProgression into star fills and spins, ChangePhase swaps
 * the label's material and colour and replays a scale pulse, and Transition fades the label in or
 * out. The fade-out also drains ComboProgression. Callers set ComboProgression and call these
 * methods, and ExecuteInEditMode lets the fills be previewed in the editor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[ExecuteInEditMode]
public class ComboHolder : MonoBehaviour
{
    
    
    public TextMeshProUGUI ComboText;

    public float SecondStaDivider = 3;
    public float PinSpeedRotation = 1;
    
    [SerializeField]
    private float ChangeSpeed = 3;
    [SerializeField]
    private float FadeSpeed = .5f;
    


    [System.Serializable]
    public class TrickStar
    {
        public GameObject Pin;
        public Image FirstStar;
        public Image SecondStar;
    }

    public TrickStar[] Stars;

    [Range(0f, 12f)]
    public float ComboProgression = 0;



    private void Update() 
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            // Each first star takes one unit in turn: with three stars and a progression of 1.4,
            // star 0 is full, star 1 is 0.4 and star 2 is empty with its pin hidden.
            float starValue = Mathf.Clamp(ComboProgression - i, 0, 1);
            Stars[i].Pin.SetActive(starValue > 0);
            Stars[i].FirstStar.fillAmount = starValue;
            // Spins at PinSpeedRotation degrees per second times the fill, so empty stars stand
            // still.
            Stars[i].FirstStar.rectTransform.rotation = Quaternion.Euler(0, 0, Stars[i].FirstStar.rectTransform.rotation.eulerAngles.z + PinSpeedRotation * starValue * Time.deltaTime);
            Stars[i].SecondStar.rectTransform.rotation = Stars[i].FirstStar.rectTransform.rotation;

            // Second stars begin past the star count and take SecondStaDivider units each: three
            // stars, divider 3 and progression 7.5 give star 0 (7.5-3)/3 = 1.5, clamped to 1, star
            // 1 gets 0.5 and star 2 nothing.
            starValue = Mathf.Clamp((ComboProgression - Stars.Length) / SecondStaDivider - i, 0, 1);
            Stars[i].SecondStar.fillAmount = starValue;
        }
    }

    [Header("Phases")]
    [SerializeField]
    private Material matPhase1;
    [Header("Phases")]
    [SerializeField]
    private Material matPhase2;
    [Header("Phases")]
    [SerializeField]
    private Material matPhase3;
    [SerializeField]
    private Color colorPhase1;
    [SerializeField]
    private Color colorPhase2;
    [SerializeField]
    private Color colorPhase3;

    public void ChangePhase(int phase = 1)
    {

        switch (phase)
        {
            case 2:
                ComboText.fontMaterial = matPhase2;
                ComboText.color = colorPhase2;
                // Started by name so this string StopCoroutine can cancel a running pulse and
                // restart it from zero.
                StopCoroutine("animate");
                StartCoroutine("animate");
                return;
            case 3:
                ComboText.fontMaterial = matPhase3;
                ComboText.color = colorPhase3;
                StopCoroutine("animate");
                StartCoroutine("animate");
                return;
            default:
                ComboText.fontMaterial = matPhase1;
                ComboText.color = colorPhase1;
                StopCoroutine("animate");
                StartCoroutine("animate");
                return;
        }

        
    }

    [SerializeField]
    private AnimationCurve HorAxis;

    [SerializeField]
    private AnimationCurve VertAxis;

    private IEnumerator animate()
    {
        float animation = 0;
        while (animation < 1)
        {
            ComboText.rectTransform.localScale = new Vector3(HorAxis.Evaluate(animation), VertAxis.Evaluate(animation), 1);
            yield return new WaitForEndOfFrame();
            animation += Time.deltaTime * ChangeSpeed;
        }
    }

    private Coroutine FadeInCoroutine;
    private Coroutine FadeOutnCoroutine;

    public void Transition(bool fadeIn = false)
    {
        // While the object is inactive or this component is disabled, calls do nothing and the
        // label keeps its alpha; Unity cannot start coroutines on inactive objects.
        if (gameObject.activeInHierarchy && enabled)
        {
            if (fadeIn)
            {
                if (FadeInCoroutine != null)
                    StopCoroutine(FadeInCoroutine);
                if (FadeOutnCoroutine != null)
                    StopCoroutine(FadeOutnCoroutine);
                FadeInCoroutine = StartCoroutine(Fadein());
            }
            else
            {
                if (FadeInCoroutine != null)
                    StopCoroutine(FadeInCoroutine);
                if (FadeOutnCoroutine != null)
                    StopCoroutine(FadeOutnCoroutine);
                FadeOutnCoroutine = StartCoroutine(FadeOut());
            }
        }


    }

    private IEnumerator Fadein()
    {
        float _alpha = 0;
        // Counting to 1.1 makes the last written alpha exceed 1 whenever a frame's step is under
        // 0.1, e.g. ChangeSpeed 3 with frames under 33 ms.
        while (_alpha < 1.1f)
        {
            ComboText.color = new Color(ComboText.color.r, ComboText.color.g, ComboText.color.b, _alpha);
            yield return new WaitForEndOfFrame();
            _alpha += Time.deltaTime * ChangeSpeed;
        }
    }

    

    private IEnumerator FadeOut()
    {
        float _alpha = ComboText.color.a;
        while (_alpha > -.1f)
        {
            ComboText.color = new Color(ComboText.color.r, ComboText.color.g, ComboText.color.b, _alpha);
            // Each frame multiplies the progression by alpha, so it falls faster than the alpha: 6
            // at alpha 0.9 becomes 5.4. At 0.3 or less it snaps to 0, and Mathf.Lerp clamps a
            // negative alpha to give 0.
            ComboProgression = ComboProgression > .3f ? Mathf.Lerp(0, ComboProgression, _alpha) : 0;
            yield return new WaitForEndOfFrame();
            _alpha -= Time.deltaTime * FadeSpeed;
        }
    }

    /// <summary>
    /// Stored phase colours reach the label on the next ChangePhase, while the star images change
    /// at once.
    /// </summary>
    public void SetColor(Color Phase2, Color Phase3)
    {
        foreach (var item in Stars)
        {
            item.FirstStar.color = Phase2;
            item.SecondStar.color = Phase3;
        }

        colorPhase2 = Phase2;
        colorPhase3 = Phase3;
       
    }

}
