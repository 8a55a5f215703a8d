// Stand-in for the engine's media and rendering components (curves, animator, audio, particles, lights, lines, cameras, materials): they hold what is set and play nothing.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;

        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
        }

        public float time
        {
            get { return m_Time; }
        }

        public float value
        {
            get { return m_Value; }
        }
    }

    // Evaluates straight lines between its keys and holds the first and last values outside them.
    [System.Serializable]
    public class AnimationCurve
    {
        [SerializeField]
        private Keyframe[] m_Keys;

        // The serializer's default: a curve without keys, which evaluates to 0.
        public AnimationCurve()
        {
            m_Keys = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = (Keyframe[])keys.Clone();
            System.Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0)
            {
                return 0f;
            }
            if (time <= m_Keys[0].time)
            {
                return m_Keys[0].value;
            }
            int last = m_Keys.Length - 1;
            if (time >= m_Keys[last].time)
            {
                return m_Keys[last].value;
            }
            for (int i = 1; i <= last; i++)
            {
                if (time <= m_Keys[i].time)
                {
                    Keyframe a = m_Keys[i - 1];
                    Keyframe b = m_Keys[i];
                    float span = b.time - a.time;
                    if (span <= 0f)
                    {
                        return b.value;
                    }
                    return a.value + (b.value - a.value) * ((time - a.time) / span);
                }
            }
            return m_Keys[last].value;
        }
    }

    public struct AnimatorStateInfo
    {
        private string m_Name;
        private float m_NormalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_Name = name;
            m_NormalizedTime = normalizedTime;
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        public bool IsName(string name)
        {
            return m_Name != null && m_Name == name;
        }
    }

    // Stores its parameters and the state the host puts it in with SetState; it runs no state machine, so a trigger stays set until reset.
    public class Animator : Behaviour
    {
        private Dictionary<string, int> m_Integers = new Dictionary<string, int>();
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private Dictionary<int, AnimatorStateInfo> m_States = new Dictionary<int, AnimatorStateInfo>();

        public void SetInteger(string name, int value)
        {
            m_Integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return m_Integers.TryGetValue(name, out value) ? value : 0;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        // For a trigger, tells whether it is set.
        public bool GetBool(string name)
        {
            bool value;
            return m_Bools.TryGetValue(name, out value) && value;
        }

        public void SetTrigger(string name)
        {
            m_Bools[name] = true;
        }

        public void ResetTrigger(string name)
        {
            m_Bools[name] = false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            return m_States.TryGetValue(layerIndex, out info) ? info : new AnimatorStateInfo(null, 0f);
        }

        // Host side: puts a layer in the named state at the given normalized time.
        public void SetState(string name, float normalizedTime, int layerIndex = 0)
        {
            m_States[layerIndex] = new AnimatorStateInfo(name, normalizedTime);
        }
    }

    public sealed class AudioClip : Object
    {
        private float m_Length;

        // Host side: a clip of the given name and length in seconds.
        public AudioClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }

        public float length
        {
            get { return m_Length; }
        }
    }

    // Plays nothing: while playing, its time runs with real time times pitch; a clip that does not loop stops at its end.
    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private bool m_Playing;
        private float m_Time;
        public bool loop;
        public float pitch = 1f;
        public float volume = 1f;

        // A new clip stops the one playing.
        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (value != m_Clip)
                {
                    m_Playing = false;
                    m_Time = 0f;
                }
                m_Clip = value;
            }
        }

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public float time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        // Restarts a playing clip; a disabled source or one without a clip does not play.
        public void Play()
        {
            if (m_Clip == null || !isActiveAndEnabled)
            {
                return;
            }
            if (m_Playing)
            {
                m_Time = 0f;
            }
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Time = 0f;
        }

        private void Update()
        {
            if (!m_Playing)
            {
                return;
            }
            m_Time += Time.unscaledDeltaTime * pitch;
            if (m_Time >= m_Clip.length)
            {
                if (loop && m_Clip.length > 0f)
                {
                    m_Time = Mathf.Repeat(m_Time, m_Clip.length);
                }
                else
                {
                    Stop();
                }
            }
        }

        private void OnDisable()
        {
            Stop();
        }
    }

    // Simulates no particles: it holds whether it plays and counts what Emit asked for.
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;
        private int m_EmittedCount;
        private MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);

        public struct MinMaxCurve
        {
            private float m_Constant;

            public MinMaxCurve(float constant)
            {
                m_Constant = constant;
            }

            public float constant
            {
                get { return m_Constant; }
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }

        // Like the engine's, a handle: writing through a copy changes the system.
        public struct MainModule
        {
            private ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxCurve startLifetime
            {
                get { return m_System.m_StartLifetime; }
                set { m_System.m_StartLifetime = value; }
            }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        // Host side: how many particles Emit has been asked for in all.
        public int emittedCount
        {
            get { return m_EmittedCount; }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void Emit(int count)
        {
            m_EmittedCount += count;
        }
    }

    public sealed class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f) };

        public void SetPosition(int index, Vector3 position)
        {
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return m_Positions[index];
        }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        // The first active and enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public sealed class Canvas : Behaviour
    {
    }

    public class Material : Object
    {
        public void SetTextureOffset(string name, Vector2 value)
        {
        }
    }

    public sealed class Sprite : Object
    {
    }

    public static class ColorUtility
    {
        public static string ToHtmlStringRGBA(Color color)
        {
            return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2")
                + ToByte(color.b).ToString("X2") + ToByte(color.a).ToString("X2");
        }

        private static int ToByte(float channel)
        {
            return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f);
        }
    }

    // Renders nothing: it writes a blank 1x1 PNG where the screenshot would go.
    public static class ScreenCapture
    {
        private static readonly byte[] BlankPng =
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
            0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
            0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00,
            0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
            0xAE, 0x42, 0x60, 0x82
        };

        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, BlankPng);
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
    }
}
