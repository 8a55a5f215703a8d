using System;
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Does the engine's part when the game starts: builds the intro scene's objects, runs frames until
/// the game asks for the next scene, and prints what happened.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.Reset("Intro");
        if (args.Length > 0) EngineHost.DataPath = args[0];

        var handler = new GameObject("GameHandler").AddComponent<GameHandler>();
        handler.StoryModeScene = "StoryMode";
        handler.ResultScreenScene = "ResultScreen";
        handler.MainMenuScene = "MainMenu";
        handler.GameOverScene = "GameOver";

        // Built inactive and then switched on, as a scene load gives the components their values before they wake.
        var intro = new GameObject("IntroVideo");
        intro.SetActive(false);
        var video = intro.AddComponent<VideoPlayer>();
        video.clip = new VideoClip("Intro", 3.0);
        intro.AddComponent<PreSageVideoController>().player = video;
        intro.SetActive(true);

        GameData save = SaveSystem.GetGameSave();
        Console.WriteLine(save == null
            ? "Save: none in " + Application.persistentDataPath
            : "Save: story progression " + GameHandler.SavedStoryProgression + ", radar " + (handler.RadarAvailiable ? "on" : "off"));

        int frames = 0;
        while (EngineHost.LoadedScenes.Count == 0 && frames < 600)
        {
            EngineHost.RunFrame(1f / 60f);
            frames++;
        }
        Console.WriteLine("Intro video played " + Time.time.ToString("0.00") + " s");
        Console.WriteLine("Scene asked for: " + (EngineHost.LoadedScenes.Count > 0 ? EngineHost.LoadedScenes[0] : "none"));
    }
}
