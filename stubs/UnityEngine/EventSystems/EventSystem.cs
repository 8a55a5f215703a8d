// Stand-in for the engine's EventSystem: it holds the selected UI object and tells the EventTriggers on the old and new selection; it reads no input.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;

        private GameObject m_CurrentSelected;

        /// <summary>The last EventSystem enabled; null once it is disabled or destroyed.</summary>
        public static EventSystem current
        {
            get { return s_Current; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == m_CurrentSelected)
            {
                return;
            }

            BaseEventData eventData = new BaseEventData();
            m_CurrentSelected = selected;
            if (selected != null)
            {
                foreach (EventTrigger trigger in selected.GetComponents<EventTrigger>())
                {
                    if (trigger.isActiveAndEnabled)
                    {
                        trigger.OnSelect(eventData);
                    }
                }
            }
        }

        private void OnEnable()
        {
            s_Current = this;
        }

        private void OnDisable()
        {
            if (ReferenceEquals(s_Current, this))
            {
                s_Current = null;
            }
        }
    }
}
