// Stand-in for the engine's time, input state and coroutine yield instructions, as the host drives them frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta, unscaledDelta;
        internal static bool inFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float smoothDeltaTime { get; private set; }

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : frameDelta; }
        }

        public static float unscaledDeltaTime
        {
            get { return unscaledDelta; }
        }

        internal static void BeginFrame(float seconds)
        {
            unscaledDelta = seconds;
            frameDelta = seconds * timeScale;
            smoothDeltaTime = frameCount == 0 ? frameDelta : Mathf.Lerp(smoothDeltaTime, frameDelta, 0.2f);
            time += frameDelta;
            unscaledTime += seconds;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            time = unscaledTime = frameDelta = unscaledDelta = smoothDeltaTime = 0f;
            frameCount = 0;
            inFixedStep = false;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }

        internal static void SetKey(KeyCode key, bool held)
        {
            if (held && keys.Add(key)) keysDown.Add(key);
            if (!held) keys.Remove(key);
        }

        internal static void SetButton(string name, bool held)
        {
            if (held && buttons.Add(name)) buttonsDown.Add(name);
            if (!held) buttons.Remove(name);
        }

        internal static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }

        internal static void Reset()
        {
            keys.Clear();
            keysDown.Clear();
            buttons.Clear();
            buttonsDown.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>
        /// A button name that was never set gives false here. Unity throws an ArgumentException for
        /// a button not set up in its input settings, and GetButtonDown behaves the same way.
        /// </summary>
        public static bool GetButton(string buttonName)
        {
            return buttons.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        /// <summary>
        /// An axis name that was never set gives 0 here. Unity throws an ArgumentException for an
        /// axis not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetMouseButton(int button)
        {
            return keys.Contains(KeyCode.Mouse0 + button);
        }

    }

    /// <summary>
    /// These members take the default numbers 0, 1, 2 and so on. Unity's numbers differ: Backspace
    /// is 8, Return is 13 and Space is 32. So casting an int to KeyCode names a different key here
    /// than in Unity.
    /// </summary>
    public enum KeyCode
    {
        None,
        Backspace,
        Return,
        Escape,
        Space,
        G,
        I,
        O,
        LeftControl,
        LeftAlt,
        Mouse0, Mouse1, Mouse2
    }

    public class YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float seconds;
        float resumeAt;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }

        internal void Begin()
        {
            resumeAt = Time.unscaledTime + seconds;
        }

        public override bool keepWaiting
        {
            get { return Time.unscaledTime < resumeAt; }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }
}
