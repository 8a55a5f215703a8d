// Stand-in for the engine's legacy UI Text: it holds its string and draws nothing.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}
