/*
 * Shows a combo row per claimed combo kind, plus a total counter and a multiplier label, all fed
 * from ComboSystem's static values. Each frame Update copies every claimed row's value into its
 * holder, switching phase names at thresholds. It also takes a free holder from the queue for each
 * kind whose value first exceeds 0.3. ClearCombo ends a run by animating the counter up to the new
 * points and showing a release name, while ResetCombo snaps the counter. Both return every holder
 * to the queue and clear the per-kind flags. The first instance is kept in Instance.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
public class ComboUI : MonoBehaviour
{
    PlayerBhysics Player;
    ComboSystemProfile comboProfile;//for reading combo nnames
    ComboSystemProfileGeneral comboGlobalProfile;//for combo colors

    public static ComboUI Instance;

    /// <summary>
    /// Phase-two and phase-three colours set through SetColors and pushed into a holder each time
    /// AddCombo claims it.
    /// </summary>
    public static Color Color1;
    public static Color Color2;

    public enum ComboType
    {
        Off,
        Speed,
        Rail,
        Enemy,
        Ring,
        Trick
    }
    [System.Serializable]
    public class Combo
    {
        public ComboType ActiveComboType;
        public ComboHolder Holder;
    }
    [SerializeField]
    private Animator ComboHudAnim;
    [SerializeField]
    private TextMeshProUGUI ComboCounter;
    [SerializeField]
    private TextMeshProUGUI ComboText;
    [SerializeField]
    private TextMeshProUGUI ComboMultiplier;
    public Vector3 MultiplierOffSet = new Vector3(360, -15, 0);
    public float lerpSpeedMultiplier = 1f;

    [SerializeField]
    private AnimationCurve HorAxis;
    [SerializeField]
    private AnimationCurve VertAxis;
    public Combo[] ComboHolders;

    /// <summary>
    /// Holders not yet showing a combo, in ComboHolders order; AddCombo takes from the front, and
    /// ClearCombo and ResetCombo refill it.
    /// </summary>
    Queue<Combo> ComboQueue;

    

    //General
    int multiplier = 0;
    /// <summary>
    /// Holder count at the last refill; minus the queue size it gives how many rows are showing,
    /// which places the multiplier label.
    /// </summary>
    int comboUiElements = 0;

    Vector3 multipliernewpos;
    float comboHeight;

    /// <summary>
    /// Points already shown on the counter, the baseline for the next counter animation and
    /// release.
    /// </summary>
    int comboUICoutner = 0;

    Coroutine multiplierFade;
    Coroutine ComboAnimation;

    /// <summary>
    /// Set once a kind's row has been claimed so that kind is added once per run; cleared by
    /// ClearCombo and ResetCombo.
    /// </summary>
    public bool Speed;
    public bool Air;
    public bool Rail;
    public bool Enemy;
    public bool Ring;
    public bool Trick;

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
        else
            Destroy(this);
        // Profiles come from the first PlayerBhysics found, and each holder's second-star divider
        // is overwritten from the global profile so the UI thresholds match it.
        Player = FindObjectOfType<PlayerBhysics>();
        if (Player != null)
        {
            comboProfile = Player.Resources.ComboSystemProfile;
            comboGlobalProfile = Player.Resources.ComboSystemGlobalProfile;
            foreach (var item in ComboHolders)
            {
                item.Holder.SecondStaDivider = comboGlobalProfile.secondStarDivider;
            }
        }
        

        ClearCombo();
        // The first holder's row height is the step used to move the multiplier below each visible
        // row, so ComboHolders must not be empty.
        comboHeight = ComboHolders[0].Holder.GetComponent<RectTransform>().rect.height;

        ComboCounter.text = "00";
    }

    private void Update()
    {

        
        foreach (var item in ComboHolders)
        {
            switch (item.ActiveComboType)
            {
                case ComboType.Speed:
                    // Only claimed rows are updated, each from its own ComboSystem value and phase
                    // names.
                    updateCombo(item, ComboSystem.ComboSpeed, comboProfile.SpeedPh2, comboProfile.SpeedPh3);
                    break;
                case ComboType.Rail:
                    updateCombo(item, ComboSystem.ComboRail, comboProfile.RailPh2, comboProfile.RailPh3);
                    break;
                case ComboType.Enemy:
                    updateCombo(item, ComboSystem.EnemyCombo, comboProfile.EnemyPh2, comboProfile.EnemyPh3);
                    break;
                case ComboType.Ring:
                    updateCombo(item, ComboSystem.RingCombo, comboProfile.RingPh2, comboProfile.RingPh3);
                    break;
                case ComboType.Trick:
                    updateCombo(item, ComboSystem.TrickCombo, comboProfile.TrickPh2, comboProfile.TrickPh3);
                    break;
                default:
                    break;
            }

           
        }
        // A value above 0.3 claims a holder for that kind once; the flag stops repeat claims until
        // the combo is cleared.
        if (ComboSystem.ComboSpeed > .3f && !Speed)
        {
            AddCombo(ComboType.Speed);
            Speed = true;
        }
        if (ComboSystem.ComboRail > .3f && !Rail)
        {
            AddCombo(ComboType.Rail);
            Rail = true;
        }
        if (ComboSystem.EnemyCombo > .3f  && !Enemy)
        {
            AddCombo(ComboType.Enemy);
            Enemy = true;
        }
        if (ComboSystem.RingCombo > .3f  && !Ring)
        {
            AddCombo(ComboType.Ring);
            Ring = true;
        }
        if (ComboSystem.TrickCombo > .3f && !Trick)
        {
            AddCombo(ComboType.Trick);
            Trick = true;
        }

        updateMultiplier();
    }

    public void AddCombo(ComboType Type = ComboType.Off)
    {
        // Holders are handed out in order, and Dequeue throws when every holder is already
        // claimed.
        Combo ChosenCombo = ComboQueue.Dequeue();
        UpdateColors(ChosenCombo);
        ChosenCombo.ActiveComboType = Type;
        switch (Type)
        {
            case ComboType.Speed:
                ChosenCombo.Holder.ComboText.text = comboProfile.SpeedPh1;
                ChosenCombo.Holder.ChangePhase(1);
                ChosenCombo.Holder.Transition(true);
                break;
            case ComboType.Rail:
                ChosenCombo.Holder.ComboText.text = comboProfile.RailPh1;
                ChosenCombo.Holder.ChangePhase(1);
                ChosenCombo.Holder.Transition(true);
                break;
            case ComboType.Enemy:
                ChosenCombo.Holder.ComboText.text = comboProfile.EnemyPh1;
                ChosenCombo.Holder.ChangePhase(1);
                ChosenCombo.Holder.Transition(true);
                break;
            case ComboType.Ring:
                ChosenCombo.Holder.ComboText.text = comboProfile.RingPh1;
                ChosenCombo.Holder.ChangePhase(1);
                ChosenCombo.Holder.Transition(true);
                break;
            case ComboType.Trick:
                ChosenCombo.Holder.ComboText.text = comboProfile.TrickPh1;
                ChosenCombo.Holder.ChangePhase(1);
                ChosenCombo.Holder.Transition(true);
                break;
            default:
                break;
        }
    }

    private void updateCombo(Combo combo, float value, string phase2name, string phase3name)
    {
        combo.Holder.ComboProgression = value;
        // Phase two holds strictly between 3 and 3 + 3 × divider, and phase three from that bound
        // up. With divider 3, a value of 5 gives phase two and 12 gives phase three; values of 3
        // or less change nothing.
        if (value > 3 && value < 3 + combo.Holder.SecondStaDivider * 3)
        {
            // Comparing against the shown name makes the phase change and its pulse fire once per
            // crossing rather than every frame.
            if (combo.Holder.ComboText.text != phase2name)
            {
                combo.Holder.ComboText.text = phase2name;
                combo.Holder.ChangePhase(2);
            }
        }
        else if (value >= 3 + combo.Holder.SecondStaDivider * 3)
        {
            if (combo.Holder.ComboText.text != phase3name)
            {
                combo.Holder.ComboText.text = phase3name;
                combo.Holder.ChangePhase(3);
            }
        }
    }

    public void ClearCombo()
    {

        if (ComboSystem.ComboPoints - comboUICoutner > 0)
        {
            
            if (ComboAnimation != null)
                StopCoroutine(ComboAnimation);
            ComboAnimation = StartCoroutine(AnimateCounter());
        }


        ComboQueue = new Queue<Combo>();
        foreach (var item in ComboHolders)
        {
            ComboQueue.Enqueue(item);
            item.ActiveComboType = ComboType.Off;
            item.Holder.Transition(false);
        }

        comboUiElements = ComboQueue.Count;

        Speed = false;
        Air = false;
        Rail = false;
        Ring = false;
        Enemy = false;
        Trick = false;
    }

    public void ResetCombo()
    {
        if (ComboAnimation != null)
            StopCoroutine(ComboAnimation);
        // Takes the current points as already shown, so the next ClearCombo counts only points
        // gained after this.
        comboUICoutner = ComboSystem.ComboPoints;
        ComboCounter.text = comboUICoutner.ToString("00");
        ComboQueue = new Queue<Combo>();
        foreach (var item in ComboHolders)
        {
            ComboQueue.Enqueue(item);
            item.ActiveComboType = ComboType.Off;
            item.Holder.Transition(false);
        }

        comboUiElements = ComboQueue.Count;

        Speed = false;
        Air = false;
        Rail = false;
        Ring = false;
        Enemy = false;
        Trick = false;
    }

    private void updateMultiplier()
    {
        // Either branch stops the running fade; the hiding one then starts a new one.
        if (multiplierFade != null)
            StopCoroutine(multiplierFade);
        // The label shows only while the multiplier is above 1; once it drops, the stored
        // multiplier resets so the next rise pulses again.
        if (ComboSystem.Multiplier > 1)
        {
            if (multiplier < ComboSystem.Multiplier)
            {
                StartCoroutine(multiplierAnimate());
                multiplier = ComboSystem.Multiplier;
            }


            ComboMultiplier.text = multiplier + "x Multiplier!";

            // Eases toward a spot one row height lower per visible row: two rows with height 40
            // target MultiplierOffSet plus (0, -80, 0).
            ComboMultiplier.rectTransform.anchoredPosition = Vector3.Lerp(ComboMultiplier.rectTransform.anchoredPosition, Vector3.down * comboHeight * (comboUiElements - ComboQueue.Count) + MultiplierOffSet, lerpSpeedMultiplier * Time.deltaTime);

            var multiplierColorAlpha = ComboMultiplier.color;
            multiplierColorAlpha.a = Mathf.Lerp(multiplierColorAlpha.a, 1, lerpSpeedMultiplier * Time.deltaTime);
            ComboMultiplier.color = multiplierColorAlpha;
        }
        else
        {
            multiplier = 0;
            multiplierFade = StartCoroutine(multiplierFadeOut());
        }
    }

    IEnumerator multiplierFadeOut()
    {
        float colorchange = ComboMultiplier.color.a;
        while(colorchange > 0)
        {
            ComboMultiplier.color = new Color(ComboMultiplier.color.r, ComboMultiplier.color.g, ComboMultiplier.color.b, colorchange);
            yield return new WaitForEndOfFrame();
            colorchange -= Time.deltaTime * lerpSpeedMultiplier;
        }

        // After the loop the alpha is forced to 0, and the label returns to its base spot with its
        // number removed.
        ComboMultiplier.color = new Color(ComboMultiplier.color.r, ComboMultiplier.color.g, ComboMultiplier.color.b, 0);
        ComboMultiplier.rectTransform.anchoredPosition = MultiplierOffSet;
        ComboMultiplier.text = "x Multiplier!";
    }

    IEnumerator multiplierAnimate()
    {
        
        float animation = 0;
        while (animation < 1)
        {
            ComboMultiplier.rectTransform.localScale = new Vector3(HorAxis.Evaluate(animation), VertAxis.Evaluate(animation), 1);
            yield return new WaitForEndOfFrame();
            animation += Time.deltaTime * lerpSpeedMultiplier;
        }
    }

    IEnumerator AnimateCounter()
    {
        // With CountOnlyCombos the release uses the whole point total; otherwise it uses only the
        // points gained since the last shown value.
        if (ComboSystem.CountOnlyCombos)
        {
            GetRelease(ComboSystem.ComboPoints);
            if (ComboSystem.ComboPoints > comboUICoutner)
                ComboHudAnim.SetTrigger("DropResult");
            int counterstart = comboUICoutner;
            // The baseline moves to the new total before counting, so a later call starts from it
            // even if this animation is stopped.
            comboUICoutner = ComboSystem.ComboPoints;
            for (int i = counterstart; i < ComboSystem.ComboPoints; i++)
            {
                // Counts up one per frame in two-digit form: going from 7 to 10 shows 08, 09, 10.
                ComboCounter.text = (++counterstart).ToString("00");
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            GetRelease(ComboSystem.ComboPoints - comboUICoutner);
            if ((ComboSystem.ComboPoints - comboUICoutner) > 0)
                ComboHudAnim.SetTrigger("DropResult");
            int counterstart = comboUICoutner;
            comboUICoutner = ComboSystem.ComboPoints;
            for (int i = counterstart; i < ComboSystem.ComboPoints; i++)
            {
                ComboCounter.text = (++counterstart).ToString("00");
                yield return new WaitForEndOfFrame();
            }
        }
    }

    void GetRelease(int count)
    {
        // Needs at least one release entry; counts below the first threshold show only the bare
        // +count.
        if (count >= comboGlobalProfile.ComboReleases[0].Threshold)
        {
            string comboname = "";
            Color comboColor = Color.white;
            // Keeps the last entry whose threshold the count reaches, stopping at the first one
            // above it, so entries must be in ascending order. Thresholds 10, 25 and 50 with a
            // count of 30 pick the second.
            foreach (var item in comboGlobalProfile.ComboReleases)
            {
                if (count < item.Threshold)
                    break;
                comboname = item.Name;
                comboColor = item.EffectColor;
            }
            // Wraps the text in a TextMesh Pro rich-text colour tag built from the release's RGBA
            // colour.
            ComboText.text = "<color=#" + ColorUtility.ToHtmlStringRGBA(comboColor) + ">+" + count + " " + comboname;
        }
        else
        {
            ComboText.text = "+" + count;
        }
    }

    public void UpdateColors(Combo combo)
    {
        combo.Holder.SetColor(Color1, Color2);
    }

    public static void SetColors(Color Phase2, Color Phase3)
    {
        Color1 = Phase2;
        Color2 = Phase3;
    }

}
