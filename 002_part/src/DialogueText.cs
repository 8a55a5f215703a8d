/*
 * Serializable cutscene data: a Dialogue holds its lines and what happens after the last one, and
 * each Dialog gives one line's text, speaker, timing, box placement, pose sprites, audio and
 * background, which DialogueManager queues and plays in order.
 */
using UnityEngine;


[System.Serializable]
public class Dialogue
{
    public enum Progression { LoadStage, NextScene, End };
    public Progression AfterDialogAction;
    public int NextScene;
    public LevelSelect.LevelName LevelToGo;
    public int MissionToGo;
    public string MissionInfo;
    public bool UnlockCharacter;
    public GameHandler.Character CharToUnlock;
    public Dialog[] sentences;
}
[System.Serializable]
public class Dialog
{
    [TextArea(10, 10)]
    public string Sentence;
    [Tooltip("The name displayed on text")]
    public Characters Actor;
    [Tooltip("Delay before the Window Start Typing")]
    public float ChatDelay;
    [Tooltip("Delay between each char type")]
    public float ChatSpeed = 0.05f;
    [Tooltip("0-center , 1- Left, 2- Right , 4- off")]
    public BoxPosition BoxPlacement;

    [Space]

    [Tooltip("Actor pose")]
    public Sprite ActorPose_L;
    public Sprite ActorPose_R;
    public Sprite ActorPose_C;
    public Sprite ActorPose_CS;
    public Sprite ActorPose_CM;

    [Tooltip("Is the Actor in Frame")]
    public bool ActorOnFrame_L;
    [Tooltip("Is the Actor in Frame")]
    public bool ActorOnFrame_R;
    [Tooltip("Is the Actor in Frame")]
    public bool ActorOnFrame_C;

    public AudioClip VoiceLine;
    public AudioClip Envioriment;
    public AudioClip Music;
    public float MusicStartAt;
    /// <summary>
    /// Zero keeps the current music volume.
    /// </summary>
    public float MusicVolume;
    public bool UseTypeWriterSound;
    public Sprite Background;
    public bool ForcedProgress;
    /// <summary>
    /// DialogueManager casts this to int and switches on the position, so reordering these values
    /// changes box placement.
    /// </summary>
    public enum BoxPosition { Center, Left, Right, Hidden, CenterBig, Transition };
    public enum Characters { Sonic, Tails, Mighty, Ray, Eggman, Shadow, Metal, Char_Secret, Char_Hidden};
}
