// Stand-in for the engine's UI Toggle: it holds isOn and raises onValueChanged when the value changes; it draws nothing.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        private bool m_IsOn;

        /// <summary>The inspector's "On Value Changed" list: a host or test adds the handlers here.</summary>
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }
    }
}
