// Stand-in for the engine's Selectable: the base of the UI controls; it holds whether it is interactable and can take the EventSystem's selection.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>Makes this object the current EventSystem's selection; does nothing without an EventSystem.</summary>
        public virtual void Select()
        {
            EventSystem eventSystem = EventSystem.current;
            if (eventSystem == null)
            {
                return;
            }
            eventSystem.SetSelectedGameObject(gameObject);
        }
    }
}
