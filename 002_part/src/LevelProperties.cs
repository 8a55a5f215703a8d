/*
 * Configures the chosen mission, plays level music and turns elapsed time into a score. Awake
 * hides every mission's objects, then Start picks the mission from MissionOverride or
 * GameHandler.ChallengeNo and SetupMission shows only that mission's objects and sets the
 * checkpoint, goal ring and timer-wait flags. Update writes the time score into static TimePoints
 * and restarts music once it stops. ChangeMusic and ResetMusic together let a temporary track play
 * and then return to the one it replaced.
 */
using UnityEngine;
using System;

using Random = UnityEngine.Random;

public class LevelProperties : MonoBehaviour {
    PlayerBhysics player;

    /// <summary>
    /// Text form of the mission index, kept static for other scripts to read.
    /// </summary>
    public static string MissionNumber;
    public int MNumber { get; set; }

    public static int TimePoints;

    [Header("Level Config")]
    public GameObject Checkpoints;
    public GameObject GoalRing;
    public LevelOutroItems LevelOutro;

    /// <summary>
    /// Negative means use GameHandler.ChallengeNo; zero or above forces that mission index.
    /// </summary>
    [HideInInspector] public int MissionOverride = -1;

    [System.Serializable]
    public class LevelMission
    {
        public string Name;
        public bool hasCheckpoints;
        public bool hasGoalRing;
        public bool TimerWait;
        public GameObject[] MissionObjects;
    }
    public LevelMission[] Missions;

    public static bool TimerNotStarted;

    [Header("Music")]
    public AudioSource MusicSource;
    public AudioClip StageMusic;
    public AudioClip LevelEndMusic;

    [Header("Score Values")]
    public float Maxpoints;
    public float Mintime;
    public float Maxtime;
    float TimePointFraction;
    float BonusTime;

    AudioClip StoredClip;

    /// <summary>
    /// Runs before Start, so all mission objects are hidden before SetupMission shows the chosen
    /// one.
    /// </summary>
    private void Awake()
    {
        hideMissionObjectsOnStart();
    }

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<PlayerBhysics>();

        MNumber = MissionOverride >= 0 ? MissionOverride : GameHandler.ChallengeNo;
        MissionNumber = MNumber.ToString();

        SetupMission(MNumber);
        ChangeMusic(StageMusic);
    }
	
	// Update is called once per frame
	void Update () {
        // Taken each frame, so the values a mission object puts in count.
        // Points lost per second past Mintime; Maxtime must exceed Mintime. E.g. 10000 points, 60
        // s, 160 s gives 100 per second.
        TimePointFraction = Maxpoints / (Maxtime - Mintime);
        // Elapsed seconds counted from LevelProgressControl.TimeOffset.
        float timer = Time.time - LevelProgressControl.TimeOffset;
        BonusTime = timer - Mintime;

        if (BonusTime > 0)
        {
            // With 10000, 60 s, 160 s and 110 s elapsed, BonusTime is 50 and the score 5000;
            // beyond Maxtime it drops below zero.
            TimePoints = Mathf.RoundToInt(Maxpoints - Mathf.Max(0, BonusTime) * TimePointFraction);
        }
        else
        {
            TimePoints = Mathf.RoundToInt(Maxpoints);
        }

        // A finished non-looping temporary clip falls back to the stored one; the focus check
        // keeps this from firing while the app is in the background.
        if (!MusicSource.isPlaying && Application.isFocused) ResetMusic();
    }

    void hideMissionObjectsOnStart()
    {
        foreach (LevelMission Mission in Missions)
        {
            foreach (GameObject MissionObject in Mission.MissionObjects)
            {
                MissionObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The index must lie inside Missions.
    /// </summary>
    public void SetupMission(int MissionNumber)
    {
        LevelMission Mission = Missions[MissionNumber];

        if (Checkpoints != null)
        {
            Checkpoints.SetActive(Mission.hasCheckpoints);
        }

        if (GoalRing != null)
        {
            GoalRing.SetActive(Mission.hasGoalRing);
        }

        TimerNotStarted = Mission.TimerWait;

        foreach (GameObject MissionObject in Mission.MissionObjects)
        {
            MissionObject.SetActive(true);
        }
    }

    /// <summary>
    /// A null clip or the clip already set changes nothing; a temporary track stores the old clip
    /// only the first time, so chained temporary tracks still return to the first.
    /// </summary>
    public void ChangeMusic(AudioClip music, bool isloop = true, bool tempMusic = false)
    {
        if (music == null)
        {
            return;
        }

        if (MusicSource.clip != music)
        {
            if (tempMusic)
            {
                if (StoredClip == null) StoredClip = MusicSource.clip;
            }
            else
            {
                StoredClip = null;
            }

            MusicSource.clip = music;
            MusicSource.loop = isloop;
            MusicSource.Play();
        }
    }

    /// <summary>
    /// With nothing stored, ChangeMusic returns early and the current clip stays.
    /// </summary>
    public void ResetMusic()
    {
        ChangeMusic(StoredClip);
        StoredClip = null;
    }
}
