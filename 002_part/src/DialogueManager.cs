/*
 * Plays a cutscene conversation. On Awake it starts the child Cutscene_Dialogue whose SceneID
 * matches the override or the stored story progression. StartDialogue unpacks each Dialog line
 * into a set of parallel queues, and DisplayNextSentence takes one entry from every queue per
 * line, so the queues must stay the same length and in step. Each line crossfades character and
 * background images, switches audio, places the chat box and reveals text through a coroutine that
 * obeys Speed= and Pause= tags. When the queues run out, EndDialogue chains to the next scene,
 * loads a stage or returns to the menu, then saves unless debugging.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using System.Globalization;
using Luminosity.IO;

public class DialogueManager : MonoBehaviour
{
    /// <summary>
    /// When non-zero, Awake starts the cutscene with this SceneID instead of the one from
    /// GameHandler.StoryCurrenProgression; zero means no override.
    /// </summary>
    public int OverideStoryID;
    /// <summary>
    /// When set, EndDialogue only updates progression and chains to NextScene, skipping unlocks,
    /// stage loads, the End action and the save.
    /// </summary>
    public bool debugingStory;
    /// <summary>
    /// en-US culture so Speed= and Pause= values always parse with a dot as the decimal separator,
    /// whatever the player's locale.
    /// </summary>
    System.IFormatProvider format = new CultureInfo("en-US");
    /// <summary>
    /// Voices is replaced in Awake by the AudioSource on this GameObject, so any inspector value is
    /// overwritten.
    /// </summary>
    [Space]
    public AudioSource Voices;
    [Space]
    public AudioSource Music;
    [Space]
    public AudioSource Envioriment;
    /// <summary>
    /// Each slot has an A image and a B image; DisplayNextSentence writes a new pose into whichever
    /// is hidden and crossfades to it, with the char_B*_displayed flags recording which one is
    /// shown.
    /// </summary>
    [Header("Images")]
    public Image Character_L;       
    public Image Character_LB;
    public Image Character_R;
    public Image Character_RB;
    public Image Character_C;
    public Image Character_CB;
    public Image Character_CS;
    public Image Character_CSB;
    public Image Character_CM;
    public Image Character_CMB;
    /// <summary>
    /// The two backgrounds alternate the same way, with bgAnim's DisplayB bool recording which one
    /// is shown.
    /// </summary>
    public Image BackgroungA;
    public Image BackgroungB;
    [Header("Animators")]
    public Animator bgAnim;
    public Animator Char_L_Anim;
    public Animator Char_R_Anim;
    public Animator Char_C_Anim;
    /// <summary>
    /// SwapImages steps its fade value from 1 toward 0 by deltaTime times this, so 1 takes about a
    /// second and 2 about half a second.
    /// </summary>
    public float CharacterSwapSpeed = 1f;
    /// <summary>
    /// Maps the remaining fade value to the outgoing image's alpha; the incoming image uses 1 - f^3
    /// instead.
    /// </summary>
    public AnimationCurve CharacterSwapCurve;
    /// <summary>
    /// Running crossfade per slot, kept so a new line can stop an unfinished fade before starting
    /// another on the same two images.
    /// </summary>
    Coroutine c_Char_L;
    Coroutine c_Char_R;
    Coroutine c_Char_C;
    Coroutine c_Char_CS;
    Coroutine c_Char_CM;
    /// <summary>
    /// The text reveal coroutine; stopped when the player skips and before each new line starts.
    /// </summary>
    Coroutine c_Read;
    /// <summary>
    /// True when the slot's B image is the one shown or being faded in; it persists across
    /// dialogues.
    /// </summary>
    bool char_BL_displayed;
    bool char_BR_displayed;
    bool char_BC_displayed;
    bool char_BCS_displayed;
    bool char_BCM_displayed;
    [Header("Chatbox")]
    public TextMeshProUGUI NameText;
    [Header("Chatbox")]
    public TextMeshProUGUI SentenceText;
    public Animator boxAnim;
    /// <summary>
    /// Seconds since the current reveal finished; held at 0 while text is still appearing.
    /// </summary>
    float timer;
    /// <summary>
    /// Lines advance on their own once timer passes this many seconds after the reveal ends,
    /// without any input.
    /// </summary>
    public float AutoProgressionTimer = 1;
    /// <summary>
    /// Shown only when the reveal is finished and the line is not forced.
    /// </summary>
    public GameObject ButtonPromps;
    public TextMeshProUGUI ProgressInput;
    public AudioClip Tipewritereffect;
    public AudioSource TypeWriter;
    /// <summary>
    /// Colour values put into rich-text colour tags by ColorCode, both for color=Name tags and for
    /// bare character names.
    /// </summary>
    [Header("Color Coding")]
    public string SonicColor;
    public string TailsColor;
    public string MightyColor;
    public string RayColor;
    public string EggmanColor;
    public string ShadowColor;
    public string SecretColor;
    #region Queue
    /// <summary>
    /// Filled with one item per Dialog in StartDialogue and drained one item per line in
    /// DisplayNextSentence; only sentences.Count is checked, so every queue must get exactly one
    /// item per line.
    /// </summary>
    private Queue<string> sentences;
    private Queue<string> names;
    private Queue<float> ChatDelay;
    private Queue<float> ChatTyping;
    private Queue<int> BoxPosition;
    private Queue<Sprite> Character_L_Sprites;
    private Queue<Sprite> Character_R_Sprites;
    private Queue<Sprite> Character_C_Sprites;
    private Queue<Sprite> Character_CS_Sprites;
    private Queue<Sprite> Character_CM_Sprites;
    private Queue<bool> Char_L_Display;
    private Queue<bool> Char_R_Display;
    private Queue<bool> Char_C_Display;
    private Queue<AudioClip> Voice_Line;
    private Queue<AudioClip> EnviorimentClip;
    private Queue<AudioClip> MusicClip;
    private Queue<float> MusicTime;
    private Queue<float> MusicVolume;
    private Queue<Sprite> Background;
    private Queue<bool> UseTypeWriter;
    private Queue<bool> ForceProgress;
    #endregion
    /// <summary>
    /// Characters per second for the current reveal; starts at 1/ChatSpeed and is replaced mid-line
    /// by Speed= tags.
    /// </summary>
    float speed;
    /// <summary>
    /// True while the reveal coroutine runs; input then completes the text instead of advancing.
    /// </summary>
    bool reading;
    /// <summary>
    /// Set once a stage load or the ending begins; stops input handling and makes any later
    /// EndDialogue call return at once.
    /// </summary>
    bool movingLevel;
    /// <summary>
    /// The current line's ForcedProgress flag, read by Inputs for the faster timer and the hidden
    /// prompt.
    /// </summary>
    bool forceProgress;
    /// <summary>
    /// Searched by SceneID in StartSelectedCutscene, so cutscenes must be children of this object.
    /// </summary>
    Cutscene_Dialogue[] Cutscenes;
    Dialogue current_Dialogue;
    /// <summary>
    /// ResetCutscene must run first, because StartSelectedCutscene reaches StartDialogue, which
    /// clears and fills the queues.
    /// </summary>
    void Awake()
    {
        Voices = GetComponent<AudioSource>();
        Cutscenes = GetComponentsInChildren<Cutscene_Dialogue>();
        ResetCutscene();
        StartSelectedCutscene(OverideStoryID == 0 ? GameHandler.StoryCurrenProgression : OverideStoryID);
    }
    public void Update()
    {
        if (!movingLevel)
        {
            Inputs();
        }
    }

    //New Input
    void Inputs()
    {
        // A press during the reveal stops it and shows the whole text; a press after it advances
        // to the next line.
        if (InputManager.GetButtonDown("A-Jump"))
        {
            Debug.Log(reading.ToString() + "&&" + GameHandler.SavedStoryProgression + " < " + GameHandler.StoryCurrenProgression);
            if (reading)
            {
                if (c_Read != null)
                {
                    StopCoroutine(c_Read);
                }
                reading = false;
                // 9999 works as "show all" for any line shorter than that.
                SentenceText.maxVisibleCharacters = 9999;
            }
            else
            {
                        DisplayNextSentence();
            }
        }

        if (reading)
        {
            timer = 0;
        }
        else
        {
            // Example: with AutoProgressionTimer 1, a normal line advances 1 s after its reveal
            // ends and a forced line after 0.05 s.
            timer += forceProgress ? Time.deltaTime * 20 : Time.deltaTime;
            if (timer > AutoProgressionTimer)
            {
                timer = 0;
                DisplayNextSentence();
             }

        }

        // The prompt hides while text is appearing and on forced lines.
        ButtonPromps.SetActive(!reading && !forceProgress);
    }
    /// <summary>
    /// Starts the first child whose SceneID equals ID; if none match, nothing starts and no line is
    /// shown.
    /// </summary>
    void StartSelectedCutscene(int ID)
    {
        foreach (var i in Cutscenes)
        {
            if (i.SceneID == ID)
            {
                  StartDialogue(i.dialogue);
                 return;
            }
        }
    }
    /// <summary>
    /// Creates the empty queues; StartDialogue only clears them, so this has to run before any
    /// dialogue starts.
    /// </summary>
    void ResetCutscene()
    {
        sentences = new Queue<string>();
        names = new Queue<string>();
        ChatDelay = new Queue<float>();
        ChatTyping = new Queue<float>();
        BoxPosition = new Queue<int>();
        Character_L_Sprites = new Queue<Sprite>();
        Character_R_Sprites = new Queue<Sprite>();
        Character_C_Sprites = new Queue<Sprite>();
        Character_CS_Sprites = new Queue<Sprite>();
        Character_CM_Sprites = new Queue<Sprite>();
        Char_L_Display = new Queue<bool>();
        Char_R_Display = new Queue<bool>();
        Char_C_Display = new Queue<bool>();
        Voice_Line = new Queue<AudioClip>();
        EnviorimentClip = new Queue<AudioClip>();
        MusicClip = new Queue<AudioClip>();
        MusicTime = new Queue<float>();
        MusicVolume = new Queue<float>();
        Background = new Queue<Sprite>();
        UseTypeWriter = new Queue<bool>();
        ForceProgress = new Queue<bool>();
    }
    public void EndDialogue()
    {
        Debug.Log("End of Conversation");
        // A second call after a stage load or the ending has begun does nothing.
        if(movingLevel)
        {
            return;
        }
        if (debugingStory)
        {

            // SavedStoryProgression keeps the highest value reached: current 7 and saved 5 give 7,
            // current 3 and saved 9 keep 9.
            GameHandler.SavedStoryProgression = Mathf.Max(GameHandler.StoryCurrenProgression, GameHandler.SavedStoryProgression);
            GameHandler.StoryCurrenProgression = current_Dialogue.NextScene;

            // Chaining reuses StartDialogue on the cutscene with the next SceneID; if none match,
            // the conversation just stops.
            StartSelectedCutscene(current_Dialogue.NextScene);
            return;
        }
        else
        {

            if (current_Dialogue.UnlockCharacter)
            {
                GameHandler.UnlockCharacter(current_Dialogue.CharToUnlock);
            }
            switch (current_Dialogue.AfterDialogAction)
            {
                case Dialogue.Progression.NextScene:
                    GameHandler.SavedStoryProgression = Mathf.Max(GameHandler.StoryCurrenProgression, GameHandler.SavedStoryProgression);
                    GameHandler.StoryCurrenProgression = current_Dialogue.NextScene;
                    StartSelectedCutscene(current_Dialogue.NextScene);
                    break;
                // Writes the stage and mission into GameHandler and loads that scene; progression
                // then points at NextScene, which Awake reads the next time this manager loads.
                case Dialogue.Progression.LoadStage:
                    movingLevel = true;
                    GameHandler.ChallengeNo = current_Dialogue.MissionToGo;
                    GameHandler.SHLevelFile = current_Dialogue.LevelToGo.ToString();
                    GameHandler.CurrentLevel = current_Dialogue.LevelToGo;
                    GameHandler.SHLevelInfo = current_Dialogue.MissionInfo;
                    Debug.Log(GameHandler.ChallengeNo);
                    GameHandler.GHInstance.LoadScene(current_Dialogue.LevelToGo.ToString());
                    GameHandler.SavedStoryProgression = Mathf.Max(GameHandler.StoryCurrenProgression, GameHandler.SavedStoryProgression);
                    GameHandler.StoryCurrenProgression = current_Dialogue.NextScene;
                    break;
                // Pins both progression values to 50, unlocks the radar, clears the game mode and
                // returns to the main menu.
                case Dialogue.Progression.End:
                    movingLevel = true;
                    GameHandler.SavedStoryProgression = 50;
                    GameHandler.StoryCurrenProgression = 50;
                    GameHandler.UnlockRadar();
                    GameHandler.CurrentGamemode = GameHandler.GameMode.None;
                    GameHandler.GHInstance.MainMenu();
                    break;
            }
        }

        // Reached after the NextScene, LoadStage and End branches; the earlier returns skip
        // saving.
        SaveSystem.SaveGame();
    }
    /// <summary>
    /// Replaces any lines still queued, so a dialogue started mid-conversation, for example through
    /// Cutscene_Dialogue, takes over at once.
    /// </summary>
    public void StartDialogue(Dialogue dialogue)
    {
        current_Dialogue = dialogue;

        sentences.Clear();
        names.Clear();
        ChatDelay.Clear();
        ChatTyping.Clear();
        BoxPosition.Clear();
        Character_L_Sprites.Clear();
        Character_R_Sprites.Clear();
        Character_C_Sprites.Clear();
        Character_CS_Sprites.Clear();
        Character_CM_Sprites.Clear();
        Char_L_Display.Clear();
        Char_R_Display.Clear();
        Char_C_Display.Clear();
        Voice_Line.Clear();
        EnviorimentClip.Clear();
        MusicClip.Clear();
        MusicTime.Clear();
        MusicVolume.Clear();
        UseTypeWriter.Clear();
        Background.Clear();
        ForceProgress.Clear();

        // Opens the box before the first line; DisplayNextSentence then sets its placement.
        boxAnim.SetBool("IsOpen", true);

        foreach (Dialog sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence.Sentence);
            // The Actor enum name becomes the name text and later goes through ColorCode.
            names.Enqueue(sentence.Actor.ToString());
            ChatDelay.Enqueue(sentence.ChatDelay);
            ChatTyping.Enqueue(sentence.ChatSpeed);
            // The enum is cast to its position; DisplayNextSentence switches on that number.
            BoxPosition.Enqueue((int)sentence.BoxPlacement);
            Character_L_Sprites.Enqueue(sentence.ActorPose_L);
            Character_R_Sprites.Enqueue(sentence.ActorPose_R);
            Character_C_Sprites.Enqueue(sentence.ActorPose_C);
            Character_CS_Sprites.Enqueue(sentence.ActorPose_CS);
            Character_CM_Sprites.Enqueue(sentence.ActorPose_CM);
            Char_L_Display.Enqueue(sentence.ActorOnFrame_L);
            Char_R_Display.Enqueue(sentence.ActorOnFrame_R);
            Char_C_Display.Enqueue(sentence.ActorOnFrame_C);
            Voice_Line.Enqueue(sentence.VoiceLine);
            EnviorimentClip.Enqueue(sentence.Envioriment);
            MusicClip.Enqueue(sentence.Music);
            MusicTime.Enqueue(sentence.MusicStartAt);
            MusicVolume.Enqueue(sentence.MusicVolume);
            UseTypeWriter.Enqueue(sentence.UseTypeWriterSound);
            Background.Enqueue(sentence.Background);
            ForceProgress.Enqueue(sentence.ForcedProgress);
        }
        // The first line's non-null sprites go straight onto the A images; the dialogue needs at
        // least one sentence for this indexing.
        if (dialogue.sentences[0].ActorPose_L != null)
        {
            Character_L.sprite = dialogue.sentences[0].ActorPose_L;
        }
        if (dialogue.sentences[0].ActorPose_R != null)
        {
            Character_R.sprite = dialogue.sentences[0].ActorPose_R;
        }
        if (dialogue.sentences[0].ActorPose_C != null)
        {
            Character_C.sprite = dialogue.sentences[0].ActorPose_C;
        }
        if (dialogue.sentences[0].ActorPose_CS != null)
        {
            Character_CS.sprite = dialogue.sentences[0].ActorPose_CS;
        }
        if (dialogue.sentences[0].ActorPose_CM != null)
        {
            Character_CM.sprite = dialogue.sentences[0].ActorPose_CM;
        }
        if (dialogue.sentences[0].Background != null)
        {
            BackgroungA.sprite = dialogue.sentences[0].Background;
        }
        DisplayNextSentence();
    }
    public void DisplayNextSentence()
    {
        // An empty queue means the last line has been shown, so the end action runs instead.
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }
        updateInputs();


        string sentence = sentences.Dequeue();
        string name = ColorCode(names.Dequeue());
        float delay = ChatDelay.Dequeue();
        float typing = ChatTyping.Dequeue();
        int boxpos = BoxPosition.Dequeue();
        Sprite poseL = Character_L_Sprites.Dequeue();
        Sprite poseR = Character_R_Sprites.Dequeue();
        Sprite poseC = Character_C_Sprites.Dequeue();
        Sprite poseCS = Character_CS_Sprites.Dequeue();
        Sprite poseCM = Character_CM_Sprites.Dequeue();
        bool displayL = Char_L_Display.Dequeue();
        bool displayR = Char_R_Display.Dequeue();
        bool displayC = Char_C_Display.Dequeue();
        AudioClip Voice = Voice_Line.Dequeue();
        AudioClip Enviorimentsound = EnviorimentClip.Dequeue();
        AudioClip Musicsound = MusicClip.Dequeue();
        float Songtime = MusicTime.Dequeue();
        float SongVolume = MusicVolume.Dequeue();
        bool usesTypewriter = UseTypeWriter.Dequeue();
        Sprite bg = Background.Dequeue();
        // Stored in a field so Inputs can use it for the timer and the prompt.
        forceProgress = ForceProgress.Dequeue();

        // BoxPosition values map to the animator's Place: Left 1 to 1, Right 2 to 2, Hidden 3
        // closes the box, CenterBig 4 to 3, Transition 5 to 4, and Center 0 or any other value
        // opens at 0.
        switch (boxpos)
        {
            case 1:
                boxAnim.SetBool("IsOpen", true);
                boxAnim.SetInteger("Place", 1);
                break;
            case 2:
                boxAnim.SetBool("IsOpen", true);
                boxAnim.SetInteger("Place", 2);
                break;
            case 3:
                boxAnim.SetBool("IsOpen", false);
                boxAnim.SetInteger("Place", 0);
                break;
            case 4:
                boxAnim.SetBool("IsOpen", true);
                boxAnim.SetInteger("Place", 3);
                break;
            case 5:
                boxAnim.SetBool("IsOpen", true);
                boxAnim.SetInteger("Place", 4);
                break;
            default:
                boxAnim.SetBool("IsOpen", true);
                boxAnim.SetInteger("Place", 0);
                break;
        }

        // Character images
        if (poseL != null)
        {
            // A null pose leaves the slot as it is. Otherwise any unfinished fade is stopped and
            // the pose goes into the hidden image, which fades in over the shown one; R, C, CS and
            // CM repeat this pattern.
            if (c_Char_L != null)
                StopCoroutine(c_Char_L);
            // Example: if B is shown, the pose goes into the A image, the flag turns false and A
            // fades in over B.
            if (char_BL_displayed)
            {
                Debug.Log("Change to Display L A");
                Character_L.sprite = poseL;
                char_BL_displayed = false;
                c_Char_L = StartCoroutine(SwapImages(Character_L, Character_LB, CharacterSwapSpeed, CharacterSwapCurve));
            }
            else
            {
                Debug.Log("Change to Display L B");
                Character_LB.sprite = poseL;
                char_BL_displayed = true;
                c_Char_L = StartCoroutine(SwapImages(Character_LB, Character_L, CharacterSwapSpeed, CharacterSwapCurve));
            }
        }
        if (poseR != null)
        {
            if (c_Char_R != null)
                StopCoroutine(c_Char_R);
            if (char_BR_displayed)
            {
                Debug.Log("Change to Display R A");
                Character_R.sprite = poseR;
                char_BR_displayed = false;
                c_Char_R = StartCoroutine(SwapImages(Character_R, Character_RB, CharacterSwapSpeed, CharacterSwapCurve));
            }
            else
            {
                Debug.Log("Change to Display R B");
                Character_RB.sprite = poseR;
                char_BR_displayed = true;
                c_Char_R = StartCoroutine(SwapImages(Character_RB, Character_R, CharacterSwapSpeed, CharacterSwapCurve));
            }
        }
        if (poseC != null)
        {
            if (c_Char_C != null)
                StopCoroutine(c_Char_C);
            if (char_BC_displayed)
            {
                Debug.Log("Change to Display C A");
                Character_C.sprite = poseC;
                char_BC_displayed = false;
                c_Char_C = StartCoroutine(SwapImages(Character_C, Character_CB, CharacterSwapSpeed, CharacterSwapCurve));
            }
            else
            {
                Debug.Log("Change to Display C B");
                Character_CB.sprite = poseC;
                char_BC_displayed = true;
                c_Char_C = StartCoroutine(SwapImages(Character_CB, Character_C, CharacterSwapSpeed, CharacterSwapCurve));
            }
        }
        if (poseCS != null)
        {
            if (c_Char_CS != null)
                StopCoroutine(c_Char_CS);
            if (char_BCS_displayed)
            {
                Debug.Log("Change to Display CS A");
                Character_CS.sprite = poseCS;
                char_BCS_displayed = false;
                c_Char_CS = StartCoroutine(SwapImages(Character_CS, Character_CSB, CharacterSwapSpeed, CharacterSwapCurve));
            }
            else
            {
                Debug.Log("Change to Display CS B");
                Character_CSB.sprite = poseCS;
                char_BCS_displayed = true;
                c_Char_CS = StartCoroutine(SwapImages(Character_CSB, Character_CS, CharacterSwapSpeed, CharacterSwapCurve));
            }
        }
        if (poseCM != null)
        {
            if (c_Char_CM != null)
                StopCoroutine(c_Char_CM);
            if (char_BCM_displayed)
            {
                Debug.Log("Change to Display CM A");
                Character_CM.sprite = poseCM;
                char_BCM_displayed = false;
                c_Char_CM = StartCoroutine(SwapImages(Character_CM, Character_CMB, CharacterSwapSpeed, CharacterSwapCurve));
            }
            else
            {
                Debug.Log("Change to Display CM B");
                Character_CMB.sprite = poseCM;
                char_BCM_displayed = true;
                c_Char_CM = StartCoroutine(SwapImages(Character_CMB, Character_CM, CharacterSwapSpeed, CharacterSwapCurve));
            }
        }
        //Animation for chars
        Char_L_Anim.SetBool("Display", displayL);
        // The Display bools are set on every line, so false hides a character even when its pose
        // is null; CS and CM have no display flag.
        Char_R_Anim.SetBool("Display", displayR);
        Char_C_Anim.SetBool("Display", displayC);

        //Background
        if (bg != null)
        {
            // The hidden background gets the new sprite and DisplayB flips so the animator shows
            // it.
            if (bgAnim.GetBool("DisplayB"))
            {
                BackgroungA.sprite = bg;
                bgAnim.SetBool("DisplayB", false);
            }
            else
            {
                BackgroungB.sprite = bg;
                bgAnim.SetBool("DisplayB", true);
            }
        }

        //Audios


        Voices.Stop();
        // The previous voice line always stops; a null clip leaves this line without voice.
        if (Voice != null)
        {
            Voices.clip = Voice;
            Voices.Play();
        }

        // A null music clip keeps the current track; a new clip restarts playback.
        if (Musicsound != null)
        {
            Music.Stop();
            // A MusicVolume of 0 keeps the previous volume rather than muting.
            if (SongVolume != 0)
            {
                Music.volume = SongVolume;
            }
            Music.clip = Musicsound;
            Music.Play();
            // Playback is moved to MusicStartAt seconds once the clip is playing.
            Music.time = Songtime;
        }

        if (Enviorimentsound != null)
        {
            // The ambient clip restarts only when it differs from the assigned one, so repeating
            // the same clip across lines keeps it playing without a restart.
            if(Enviorimentsound != Envioriment.clip)
            {
                Envioriment.Stop();
                Envioriment.clip = Enviorimentsound;
                Envioriment.Play();
            }
        }

        Debug.Log(name + " : " + sentence);
       
        // Stops the previous reveal so two coroutines never write maxVisibleCharacters together.
        if (c_Read != null)
        {
            StopCoroutine(c_Read);
        }
        // The sentence is colour-coded like the name before its custom tags are stripped.
        ReadText(ColorCode(sentence), typing, delay, usesTypewriter);

        NameText.text = name;

    }
    /// <summary>
    /// Builds the displayed string without custom tags and starts a coroutine that reveals it
    /// character by character, using the same split array to find tags and text along the way.
    /// </summary>
    public void ReadText(string newText, float startspeed, float initialDelay,bool TpEffect)
    {
        bool isCustomTag(string tag)
        {
            return tag.StartsWith("Speed=") || tag.StartsWith("Pause=") || tag.StartsWith("Nocolor");
        }
        SentenceText.text = "";
        speed = 1 / startspeed; // ChatSpeed is the delay between characters; speed counts them per second.
        // Splitting on both brackets puts text at even indices and tag contents at odd ones: "Hi
        // <Speed=5>there" gives ["Hi ", "Speed=5", "there"]; brackets must only appear as tag
        // pairs for this to hold.
        var subTexts = newText.Split(new char[] { '<', '>' });
        {
            string tempStr = "";
            for (int i = 0; i < subTexts.Length; ++i)
            {
                // Rich-text tags are rebuilt for TextMeshPro, while Speed=, Pause= and Nocolor,
                // checked with spaces removed, are left out of the shown text.
                if (i % 2 == 0)
                    tempStr += subTexts[i];
                else if (!isCustomTag(subTexts[i].Replace(" ", "")))
                    tempStr = tempStr + "<" + subTexts[i] + ">";
            }

            SentenceText.text = tempStr;
        }
        // The full text is set but hidden; the coroutine raises this count one character at a
        // time.
        SentenceText.maxVisibleCharacters = 0;
        IEnumerator ReadingA(float InitialDelay, bool Tp)
        {
            //Delay before start reading
            reading = true;
            int subCounter = 0, visibleCounter = 0;
            yield return new WaitForSeconds(InitialDelay);
            while (subCounter < subTexts.Length)
            {
                // Every tag piece is yielded: Pause= waits its seconds and any other tag returns
                // null, which waits one frame.
                if (subCounter % 2 == 1)
                {
                    yield return startTag(subTexts[subCounter].Replace(" ", ""));

                }
                else
                {
                    while (visibleCounter < subTexts[subCounter].Length)
                    {
                        visibleCounter++;
                        //The Fun Starts
                        if (Tp)
                        {
                            // Each revealed character replays the typewriter clip at a random
                            // pitch from 0.8 to 1.2.
                            TypeWriter.loop = false;
                            TypeWriter.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                            TypeWriter.Stop();
                            TypeWriter.clip = Tipewritereffect;
                            TypeWriter.Play();
                        }
                        else
                        {
                            TypeWriter.Stop();
                        }
                       
                        SentenceText.maxVisibleCharacters++;
                        // Example: ChatSpeed 0.05 gives speed 20 and a 0.05 s wait; a later
                        // Speed=40 tag shortens it to 0.025 s.
                        yield return new WaitForSeconds(1 / speed);
                    }
                    visibleCounter = 0;
                }
                subCounter += 1;
            }
            // Once reading is false, Inputs starts the auto-advance timer.
            reading = false;
            yield return null;
            
        }
        c_Read = StartCoroutine(ReadingA(initialDelay, TpEffect));
    }
    /// <summary>
    /// Speed= replaces the character rate and returns null; Pause= returns a wait of that many
    /// seconds; empty and other tags return null. Values parse in en-US format, so "Pause=0.5" is
    /// half a second, and a value that is not a number makes float.Parse throw.
    /// </summary>
    WaitForSeconds startTag(string tag)
    {
        if (tag.Length > 0)
        {
            if (tag.StartsWith("Speed="))
            {
                speed = float.Parse(tag.Split('=')[1], format);
            }
            else if (tag.StartsWith("Pause="))
            {
                return new WaitForSeconds(float.Parse(tag.Split('=')[1], format));
            }

        }
        return null;
    }
    /// <summary>
    /// Unless the text contains &lt;Nocolor&gt;, first turns color=Name tags into the set colours,
    /// then wraps each bare name in a colour tag; Char_Secret becomes a coloured "? ? ?" and
    /// Char_Hidden becomes empty. Example: "Hi Tails" becomes "Hi
    /// &lt;color=X&gt;Tails&lt;/color&gt;" with X as TailsColor.
    /// </summary>
    string ColorCode(string sentence)
    {
        var tempStr = sentence;
        if (!sentence.Contains("<Nocolor>"))
        {
            tempStr = tempStr.Replace("color=Sonic", "color=" + SonicColor);
            tempStr = tempStr.Replace("color=Tails", "color=" + TailsColor);
            tempStr = tempStr.Replace("color=Mighty", "color=" + MightyColor);
            tempStr = tempStr.Replace("color=Ray", "color=" + RayColor);
            tempStr = tempStr.Replace("color=Eggman", "color=" + EggmanColor);
            tempStr = tempStr.Replace("color=Shadow", "color=" + ShadowColor);
            tempStr = tempStr.Replace("Sonic", "<color=" + SonicColor + ">Sonic</color>");
            tempStr = tempStr.Replace("Tails", "<color=" + TailsColor + ">Tails</color>");
            tempStr = tempStr.Replace("Mighty", "<color=" + MightyColor + ">Mighty</color>");
            tempStr = tempStr.Replace("Ray", "<color=" + RayColor + ">Ray</color>");
            tempStr = tempStr.Replace("Eggman", "<color=" + EggmanColor + ">Eggman</color>");
            tempStr = tempStr.Replace("Shadow", "<color=" + ShadowColor + ">Shadow</color>");
            tempStr = tempStr.Replace("Char_Secret", "<color=" + SecretColor + ">? ? ?</color>");
            tempStr = tempStr.Replace("Char_Hidden", "");
        }

        return tempStr;
    }
    /// <summary>
    /// Puts the incoming image last among its siblings so it draws on top, then fades it in as 1 -
    /// f^3 while the outgoing image follows the curve at f, ending fully opaque and fully clear; at
    /// f = 0.5 the incoming alpha is 0.875. Both colours are also reset to white.
    /// </summary>
    IEnumerator SwapImages(Image ImageToFadeIn, Image ImageToFadeOut, float SwapSpeed, AnimationCurve curve)
    {
        ImageToFadeIn.transform.SetAsLastSibling();
        for (float f = 1f; f > 0; f -= Time.deltaTime * SwapSpeed)
        {
            float fadeOutAlpha = curve.Evaluate(f);
            ImageToFadeIn.color = new Color(1, 1, 1, 1 - Mathf.Pow(f, 3));
            ImageToFadeOut.color = new Color(1, 1, 1, fadeOutAlpha);
            
            // Runs one step per frame until f reaches 0.
            yield return new WaitForEndOfFrame();
        }
        ImageToFadeIn.color = new Color(1, 1, 1, 1);
        ImageToFadeOut.color = new Color(1, 1, 1, 0);
    }
    /// <summary>
    /// Sets the prompt text from the current A-Jump binding at the start of each line.
    /// </summary>
    void updateInputs()
    {
        ProgressInput.text = InputTextReplacer.GetInputImage("A-Jump");
    }
}
