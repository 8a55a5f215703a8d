// Stand-in for the engine's video player: it shows nothing, its time runs while it plays and its end raises loopPointReached.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        private double m_Length;

        // Host side: a clip of the given name and length in seconds.
        public VideoClip(string name, double length)
        {
            this.name = name;
            m_Length = length;
        }

        public double length
        {
            get { return m_Length; }
        }
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        private bool m_Playing;
        private double m_Time;
        public VideoClip clip;
        public float playbackSpeed = 1f;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        // Without a clip there is nothing to play.
        public void Play()
        {
            if (clip != null)
            {
                m_Playing = true;
            }
        }

        public void Stop()
        {
            m_Playing = false;
            m_Time = 0.0;
        }

        private void OnEnable()
        {
            Play();
        }

        private void OnDisable()
        {
            Stop();
        }

        private void Update()
        {
            if (!m_Playing || clip == null)
            {
                return;
            }
            m_Time += Time.deltaTime * playbackSpeed;
            if (m_Time >= clip.length)
            {
                if (loopPointReached != null)
                {
                    loopPointReached(this);
                }
                Stop();
            }
        }
    }
}
