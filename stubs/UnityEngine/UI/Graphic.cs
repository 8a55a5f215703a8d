// Stand-in for the engine's UI Graphic: the base of every UI graphic; it holds a colour and a RectTransform and draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return gameObject.EnsureRectTransform(); }
        }

        // A UI graphic always sits on a RectTransform, as the engine requires.
        protected void Awake()
        {
            gameObject.EnsureRectTransform();
        }
    }
}
