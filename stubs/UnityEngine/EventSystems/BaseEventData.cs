// Stand-in for the engine's BaseEventData: the data handed to selection callbacks; it carries only its EventSystem.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        private readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }
    }
}
