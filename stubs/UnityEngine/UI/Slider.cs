// Stand-in for the engine's UI Slider: it keeps its value between minValue and maxValue and raises onValueChanged when the value changes; it draws nothing.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float m_MinValue = 0f;
        private float m_MaxValue = 1f;
        private float m_Value;

        /// <summary>The inspector's "On Value Changed" list: a host or test adds the handlers here.</summary>
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            onValueChanged.Invoke(newValue);
        }
    }
}
