/*
 * Checks that the intro video hands over to the main menu: a GameHandler names the menu scene, a
 * one-second clip plays through the video controller, and each test expects that scene to load
 * exactly once, either at the clip's end or on Start.
 */
using UnityEngine;
using UnityEngine.Video;
using Xunit;

namespace Game.Tests
{
    /// <summary>J07 the intro video leads to the main menu.</summary>
    public class IntroTests : GameTest
    {
        VideoPlayer BuildIntro()
        {
            Make<GameHandler>().MainMenuScene = "MainMenu";
            var intro = new GameObject("Intro");
            // The object stays inactive until the controller has its player, so its components
            // wake with the player already set.
            intro.SetActive(false);
            var video = intro.AddComponent<VideoPlayer>();
            video.clip = new VideoClip("Intro", 1.0);
            intro.AddComponent<PreSageVideoController>().player = video;
            intro.SetActive(true);
            return video;
        }

        [Fact]
        public void VideoEndLoadsTheMainMenuOnce()
        {
            BuildIntro();
            EngineHost.RunFor(0.9f);
            Assert.Empty(EngineHost.LoadedScenes);
            // 0.9 s of the 1.0 s clip loads nothing; 0.2 s more passes the end.
            EngineHost.RunFor(0.2f);
            Assert.Equal(new[] { "MainMenu" }, EngineHost.LoadedScenes);
        }

        [Fact]
        public void StartButtonSkipsOnceWhileHeld()
        {
            VideoPlayer video = BuildIntro();
            Frames(2);
            EngineHost.SetButton("Start", true);
            Frames(1);
            Assert.False(video.isPlaying);
            Assert.Equal(new[] { "MainMenu" }, EngineHost.LoadedScenes);
        }
    }
}
