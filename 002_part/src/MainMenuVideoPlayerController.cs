/*
 * Eases a video player's playback speed toward a target every frame; SetVideoSpeed only moves the
 * target, so speed changes glide instead of jumping.
 */
using UnityEngine;
using UnityEngine.Video;

public class MainMenuVideoPlayerController : MonoBehaviour
{
    VideoPlayer videoPlayer;
    public float SpeedLerp = 5f;
    public Material videoMaterial;
    float TargetSpeed;

    private void Start()
    {
        videoPlayer = GetComponent<VideoPlayer>();
        TargetSpeed = 1f;
    }

    void Update()
    {
        // Mathf.Lerp clamps t to 1; with SpeedLerp 5 and a 0.02 s frame, speed covers 10% of the
        // remaining gap each frame.
        videoPlayer.playbackSpeed = Mathf.Lerp(videoPlayer.playbackSpeed, TargetSpeed, Time.deltaTime * SpeedLerp);
    }

    public void SetVideoSpeed(float playbackSpeed = 1f)
    {
        if (TargetSpeed != playbackSpeed)
        {
            TargetSpeed = playbackSpeed;
        }
    }
}
