/*
 * Animates an end-of-level rank meter. StartRank runs a coroutine that raises a progress value
 * from 0 to FinalScore, filling five sliders one unit each from D to S and swapping the letter
 * with a scale pop as each whole unit is passed. At the end it triggers the master player's
 * animator with the floored score, then draws the final value exactly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
[ExecuteInEditMode]
public class RankHolder : MonoBehaviour 
{
	[Range(0f, 5f)]
	public float RankProgression;
    public Image RankSSlider;
    public Image RankASlider;
    public Image RankBSlider;
    public Image RankCSlider;
    public Image RankDSlider;
    public Color RankSColor;
    public Color RankAColor;
    public Color RankBColor;
    public Color RankCColor;
    public Color RankDColor;
    public TextMeshProUGUI RankText;
    public AnimationCurve ProgressionSpeed;
    public AnimationCurve RankAnimationCurve;

    public float FinalScore = 4;


    public float RankSpeedAnim = 2;

    private void Start()
    {
        // E is the letter used for progress below 1.
        RankText.text = "E";
        RankSSlider.color = RankSColor;
        RankASlider.color = RankAColor;
        RankBSlider.color = RankBColor;
        RankCSlider.color = RankCColor;
        RankDSlider.color = RankDColor;
    }

    public void StartRank()
    {
        StartCoroutine(RankSliderAnimation());
    }

    /// <summary>
    /// With p = 3.4, D, C and B are full, A is 0.4 and S is empty, and Floor gives 3, so the letter
    /// becomes B; p of 5 or more shows S.
    /// </summary>
    void UpdateUI(float p)
    {
        RankDSlider.fillAmount = Mathf.Clamp(p, 0, 1);
        RankCSlider.fillAmount = Mathf.Clamp(p - 1, 0, 1);
        RankBSlider.fillAmount = Mathf.Clamp(p - 2, 0, 1);
        RankASlider.fillAmount = Mathf.Clamp(p - 3, 0, 1);
        RankSSlider.fillAmount = Mathf.Clamp(p - 4, 0, 1);
        switch (Mathf.Floor(p))
        {
            case 5f:
                if (RankText.text != "S")
                {
                   StartCoroutine(ChangeRank("S", RankSColor));
                }
                break;
            case 4f:
                if (RankText.text != "A")
                {
                    StartCoroutine(ChangeRank("A", RankAColor));
                }
                break;
            case 3f:
                if (RankText.text != "B")
                {
                    StartCoroutine(ChangeRank("B", RankBColor));
                }
                break;
            case 2f:
                if (RankText.text != "C")
                {
                    StartCoroutine(ChangeRank("C", RankCColor));
                }
                break;
            case 1f:
                if (RankText.text != "D")
                {
                    StartCoroutine(ChangeRank("D", RankDColor));
                }
                break;
            default:
                if (RankText.text != "E")
                {
                    StartCoroutine(ChangeRank("E", Color.white));
                }
                break;
        }
    }

    IEnumerator RankSliderAnimation()
    {
        float p = 0;
        while (p < FinalScore)
        {
            UpdateUI(p);
            yield return new WaitForEndOfFrame();
            // Speed comes from the curve sampled at the fraction reached, p / FinalScore, so the
            // curve shapes the pace across the whole meter whatever FinalScore is.
            p += Time.deltaTime * ProgressionSpeed.Evaluate(p / FinalScore);
        }
        SonicPopOff();

        // The loop ends at some step short of or past FinalScore, so the last draw uses the exact
        // value.
        UpdateUI(FinalScore);
    }

    IEnumerator ChangeRank(string newRank, Color color)
    {
        float anim = 0;
        while (anim < 1)
        {
            // The letter and colour swap after a fifth of the pop, which lasts about
            // 1/RankSpeedAnim seconds.
            if (anim > .2f)
            {
                RankText.text = newRank;
                RankText.color = color;
            }
            RankText.rectTransform.localScale = Vector3.one * RankAnimationCurve.Evaluate(anim);        
            yield return new WaitForEndOfFrame();
            anim += Time.deltaTime * RankSpeedAnim;
        }
    }
    public void SonicPopOff()
    {
        // A FinalScore of 4.7 sends Trick 4.
        PlayerBhysics.MasterPlayer.Resources.CharacterAnimator.SetInteger("Trick", Mathf.FloorToInt(FinalScore));
        PlayerBhysics.MasterPlayer.Resources.CharacterAnimator.SetTrigger("GenericT");
    }
}
