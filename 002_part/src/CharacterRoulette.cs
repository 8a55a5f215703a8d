/*
 * Arranges the SelectedChar children of Roulette evenly around a circle, shows only the unlocked
 * ones, and turns Roulette so the current selection faces forward. Update opens and closes the
 * roulette together with CharacterSelectPage. While the page is open it eases the rotation toward
 * currentSelection·DivisorAngle, reads horizontal input and eases the stat bars. changeChar steps
 * the selection with wraparound and reports the new character to GameHandler. Ismoving blocks
 * further steps until the roulette is nearly aligned again. SelectCharacter locks the choice, and
 * the lock holds until the page is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Luminosity.IO;

public class CharacterRoulette : MonoBehaviour
{
    public float CircleRadius = 4;
    public Transform Roulette;
    public GameObject CharacterSelectPage;
    /// <summary>
    /// Dot-product threshold between the target direction and Roulette's forward; 0.9 means within
    /// about 25.8 degrees.
    /// </summary>
    public float InputLimiter = 0.9f;
    [SerializeField] private float BarMovementLerp = 1;

    private AudioSource VoiceSource;

    /// <summary>
    /// AllCharacters holds every character found at Start, including locked ones. Characters is the
    /// unlocked subset in the same order, and currentSelection indexes Characters.
    /// </summary>
    private List<SelectedChar> AllCharacters;
    private List<SelectedChar> Characters;
    public bool[] CharacterUnlocked;
    public float RotatingSpeed;
    /// <summary>
    /// Set by SelectCharacter to stop input and UI updates; cleared when the page is hidden.
    /// </summary>
    bool selected;
    [SerializeField] public int CurCharacters;
    [SerializeField] public int currentSelection;
    /// <summary>
    /// True from a step until the alignment check in Update finds the roulette close to its target.
    /// </summary>
    [SerializeField] public bool Ismoving;
    /// <summary>
    /// Angle between neighbouring characters, 360 divided by the number of unlocked ones.
    /// </summary>
    [SerializeField] private float DivisorAngle;
    [Header("UI Control")]
    [SerializeField] private TextMeshProUGUI CharName;
    [SerializeField] private Image Aceleration;
    [SerializeField] private Image TopSpeed;
    [SerializeField] private Image Slope;
    [SerializeField] private Image Roll;
    [SerializeField] private Image Jump;
    [SerializeField] private TextMeshProUGUI SpecialAbilities;
    // Start is called before the first frame update
    void Start()
    {
        Characters = new List<SelectedChar>();
        AllCharacters = new List<SelectedChar>();
        GetCharacters();
        VoiceSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (CharacterSelectPage != null)
        {
            // The page has just opened. Unlocks are re-read, because they may have changed since
            // Start, and GenerateRoulete resets the selection to 0. Sonic is always unlocked, so
            // Characters[0] exists whenever a Sonic child does.
            if (CharacterSelectPage.activeSelf && !Roulette.gameObject.activeSelf)
            {
                UpdateCharacters();

                Roulette.gameObject.SetActive(true);
                GameHandler.GHInstance.ChangeChar(Characters[0].character, Characters[0].CharacterColor);
            }
            if (!CharacterSelectPage.activeSelf)
            {
                selected = false;
                Roulette.gameObject.SetActive(false);
            }
        }

        if (CharacterSelectPage != null && CharacterSelectPage.activeSelf)
        {
            // With 5 characters and selection 2, the target yaw is 2·72 = 144 degrees.
            Quaternion StartRotation = Quaternion.Euler(0, (currentSelection * DivisorAngle), 0);
            // Quaternion.Lerp clamps its factor, so a RotatingSpeed·deltaTime above 1 snaps
            // straight to the target.
            Roulette.localRotation = Quaternion.Lerp(Roulette.localRotation, StartRotation, RotatingSpeed * Time.deltaTime);
            if (!selected)
            {
                Debug.DrawRay(transform.position, transform.rotation * StartRotation * Vector3.forward * 5, Color.blue);
                Debug.DrawRay(transform.position, Roulette.forward * 5, Color.red);
                // This runs on every aligned frame, so the idle state 1 is set repeatedly on the
                // selected character.
                if (Vector3.Dot(transform.rotation * StartRotation * Vector3.forward, Roulette.forward) > InputLimiter)
                {
                    Ismoving = false;
                    Characters[currentSelection].GetComponent<Animator>().SetInteger("State", 1);
                }
                Inputs();
                UpdateUI();
            }
        }
    }
    void Inputs()
    {
        float Inputs_x = InputManager.GetAxis("Horizontal", PlayerID.One);
        // Inputs within ±0.25 are ignored. Holding the stick steps again on the first frame after
        // alignment, so the roulette keeps scrolling.
        if (Inputs_x > .25f)
        {
            if (!Ismoving)
            {
                // Turn uses the old selection, so it nudges the roulette one degree off its
                // current target before changeChar moves the target.
                Turn(false);
            }
            changeChar(1);
        }
        if (Inputs_x < -.25f)
        {
            if (!Ismoving)
            {
                Turn(true);

            }
            changeChar(-1);
        }
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips inactive objects, so characters must
    /// be active when Start runs. Those hidden here stay in AllCharacters for later rebuilds.
    /// </summary>
    void GetCharacters()
    {
        foreach (SelectedChar Charc in Roulette.GetComponentsInChildren<SelectedChar>())
        {
            AllCharacters.Add(Charc);
            if (CheckUnlockChar(Charc.character))
            {
                Charc.gameObject.SetActive(true);
                Characters.Add(Charc);
            }
            else
            {
                Charc.gameObject.SetActive(false);
            }
        }
        GenerateRoulete();
    }

    /// <summary>
    /// Character i is placed at yaw -DivisorAngle·i, at CircleRadius along -forward. Turning
    /// Roulette by +currentSelection·DivisorAngle cancels that angle for the selected one, putting
    /// it at -forward.
    /// </summary>
    void GenerateRoulete()
    {
        CurCharacters = Characters.Count;
        // Every rebuild returns the selection to the first unlocked character.
        currentSelection = 0;
        DivisorAngle = (360f / CurCharacters);
        for (int i = 0; i < Characters.Count; i++)
        {
            Characters[i].transform.localPosition = new Vector3(0, 0, 0);
            Characters[i].transform.localRotation = Quaternion.Euler(0, (-DivisorAngle * i), 0);
            Characters[i].transform.localPosition = Quaternion.Euler(0, (-DivisorAngle * i), 0) * -Vector3.forward * CircleRadius;

        }
    }
    /// <summary>
    /// Rebuilds the unlocked list from AllCharacters, so characters unlocked after Start appear
    /// when the page opens.
    /// </summary>
    public void UpdateCharacters()
    {
        Debug.Log("Update");
        Characters.Clear();
        foreach (SelectedChar Charc in AllCharacters)
        {

            if (CheckUnlockChar(Charc.character))
            {
                Charc.gameObject.SetActive(true);
                Characters.Add(Charc);
            }
            else
            {
                Charc.gameObject.SetActive(false);
            }
        }
        GenerateRoulete();
    }
    /// <summary>
    /// Outside Story mode, Sonic is always available and six others depend on GameHandler flags. In
    /// Story mode only Sonic and Mighty can be available, and any character not listed gives false.
    /// </summary>
    bool CheckUnlockChar(GameHandler.Character Character)
    {
        if (GameHandler.CurrentGamemode != GameHandler.GameMode.Story)
        {
            switch (Character)
            {
                case GameHandler.Character.Sonic:
                    {
                        return true;
                    }
                case GameHandler.Character.Mighty:
                    {
                        return GameHandler.GHInstance.MightyUnlocked;
                    }
                case GameHandler.Character.Ray:
                    {
                        return GameHandler.GHInstance.RayUnlocked;
                    }
                case GameHandler.Character.Shadow:
                    {
                        return GameHandler.GHInstance.ShadowUnlocked;
                    }
                case GameHandler.Character.Metal:
                    {
                        return GameHandler.GHInstance.MetalUnlocked;
                    }
                case GameHandler.Character.SuperSonic:
                    {
                        return GameHandler.GHInstance.SuperUnlocked;
                    }
                case GameHandler.Character.ClassicSonic:
                    {
                        return GameHandler.GHInstance.ClassicUnlocked;
                    }
            }
            return false;
        }
        else
        {
            switch (Character)
            {
                case GameHandler.Character.Sonic:
                    {
                        return true;
                    }
                case GameHandler.Character.Mighty:
                    {
                        return GameHandler.GHInstance.MightyUnlocked;
                    }
                default:
                    {
                        return false;
                    }
            }
        }
    }
    /// <summary>
    /// Ignored while the roulette is moving. The character being left is set back to animator state
    /// 0 before the index changes.
    /// </summary>
    public void changeChar(int value)
    {
        if (!Ismoving)
        {
            Characters[currentSelection].GetComponent<Animator>().SetInteger("State", 0);

            Ismoving = true;
            currentSelection += value;
            // Wraparound: with 5 characters, 4 + 1 = 5 becomes 0 and 0 - 1 = -1 becomes 4. This
            // handles only steps no larger than the character count.
            if (currentSelection < 0)
            {
                currentSelection += CurCharacters;

            }
            if (currentSelection > CurCharacters - 1)
            {
                currentSelection -= CurCharacters;
            }


            GameHandler.GHInstance.ChangeChar(Characters[currentSelection].character, Characters[currentSelection].CharacterColor);

        }

    }
    public void Turn(bool left)
    {
        if (left)
        {
            Roulette.localRotation = Quaternion.Euler(0, (currentSelection * DivisorAngle) - 1f, 0);
        }
        else
        {
            Roulette.localRotation = Quaternion.Euler(0, (currentSelection * DivisorAngle) + 1f, 0);
        }

    }
    /// <summary>
    /// Repeat calls are ignored until the page closes and clears selected. The voice clip plays
    /// only if the character has one.
    /// </summary>
    public void SelectCharacter()
    {
        if (selected) { return; }
        selected = true;

        Characters[currentSelection].GetComponent<Animator>().SetInteger("State", 2);
        Characters[currentSelection].GetComponent<Animator>().SetTrigger("ChangeState");
        if (Characters[currentSelection].SelectedBanter != null)
        {
            VoiceSource.clip = Characters[currentSelection].SelectedBanter;
            VoiceSource.Play();
        }

    }

    /// <summary>
    /// The texts change at once, while each bar eases toward the character's 0–1 stat at a rate of
    /// BarMovementLerp·deltaTime.
    /// </summary>
    public void UpdateUI()
    {
        CharName.text = Characters[currentSelection].CharName;
        SpecialAbilities.text = Characters[currentSelection].SpecialAbilities;

        Aceleration.fillAmount = Mathf.Lerp(Aceleration.fillAmount, Characters[currentSelection].Aceleration, Time.deltaTime * BarMovementLerp);
        TopSpeed.fillAmount = Mathf.Lerp(TopSpeed.fillAmount, Characters[currentSelection].TopSpeed, Time.deltaTime * BarMovementLerp);
        Slope.fillAmount = Mathf.Lerp(Slope.fillAmount, Characters[currentSelection].Slope, Time.deltaTime * BarMovementLerp);
        Roll.fillAmount = Mathf.Lerp(Roll.fillAmount, Characters[currentSelection].Roll, Time.deltaTime * BarMovementLerp);
        Jump.fillAmount = Mathf.Lerp(Jump.fillAmount, Characters[currentSelection].Jump, Time.deltaTime * BarMovementLerp);
    }
}
