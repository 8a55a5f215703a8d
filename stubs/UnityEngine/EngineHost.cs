// The stand-in's host: what the engine's player does around the scripts. It resets the engine, runs frames, sets input and points the data path.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Destroys every object and clears time, input, preferences and scenes; the open scene is named <paramref name="firstScene"/>.</summary>
        public static void Reset(string firstScene = "Main")
        {
            Engine.Clear();
            SceneManager.Reset(firstScene);
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Physics.Reset();
            Application.openedUrls.Clear();
            Application.quitRequested = false;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Random.InitState(0);
            Screen.Reset();
            QualitySettings.Reset();
        }

        /// <summary>Runs one frame that lasts <paramref name="seconds"/> of real time.</summary>
        public static void RunFrame(float seconds = 1f / 60f)
        {
            Engine.RunFrame(seconds);
        }

        /// <summary>Runs frames of <paramref name="seconds"/> each until <paramref name="total"/> real seconds have passed.</summary>
        public static void RunFor(float total, float seconds = 1f / 60f)
        {
            for (float t = 0f; t < total - 1e-4f; t += seconds) Engine.RunFrame(seconds);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            Input.SetKey(key, held);
        }

        public static void SetButton(string name, bool held)
        {
            Input.SetButton(name, held);
        }

        public static void SetAxis(string name, float value)
        {
            Input.SetAxis(name, value);
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mousePosition = position;
        }

        /// <summary>Moves the pointer onto a UI object: as the input module does, its active EventTriggers get OnPointerEnter.</summary>
        public static void PointerEnter(GameObject target)
        {
            var data = new EventSystems.PointerEventData();
            foreach (EventSystems.EventTrigger trigger in target.GetComponents<EventSystems.EventTrigger>())
            {
                if (trigger.isActiveAndEnabled) trigger.OnPointerEnter(data);
            }
        }

        /// <summary>The folder behind Application.persistentDataPath.</summary>
        public static string DataPath
        {
            get { return Application.dataFolder; }
            set { Application.dataFolder = value; }
        }

        /// <summary>The scenes the game asked to load, in order.</summary>
        public static IReadOnlyList<string> LoadedScenes
        {
            get { return SceneManager.History; }
        }

        /// <summary>The addresses the game asked to open.</summary>
        public static IReadOnlyList<string> OpenedUrls
        {
            get { return Application.openedUrls; }
        }

        public static bool QuitRequested
        {
            get { return Application.quitRequested; }
        }

        /// <summary>Does what the editor's scene view does on a repaint: calls OnDrawGizmos on every enabled component of the active objects. The drawing itself does nothing here.</summary>
        public static void DrawGizmos()
        {
            foreach (Behaviour b in Engine.FindAll<Behaviour>())
            {
                if (b.enabled) Engine.Invoke(b, "OnDrawGizmos");
            }
        }

        /// <summary>Exceptions the scripts' callbacks threw; the engine logs them and goes on.</summary>
        public static IReadOnlyList<Exception> Exceptions
        {
            get { return Engine.Exceptions; }
        }
    }
}
