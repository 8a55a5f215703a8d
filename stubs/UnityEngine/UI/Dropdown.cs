// Stand-in for the engine's UI Dropdown: it holds its options and the selected index and draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            private string m_Text;

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }
        }

        private List<OptionData> m_Options = new List<OptionData>();
        private int m_Value;

        public List<OptionData> options
        {
            get { return m_Options; }
        }

        /// <summary>As in the engine, a value set while there are no options is ignored, and otherwise it is kept within the options.</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (m_Options.Count == 0)
                {
                    return;
                }
                m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
            }
        }
    }
}
