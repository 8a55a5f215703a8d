// Stand-in for the engine's audio mixer asset: it stores the exposed parameters set on it and mixes nothing.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private Dictionary<string, float> m_Parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            m_Parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return m_Parameters.TryGetValue(name, out value);
        }
    }
}
