// Stand-in for the engine's EventTrigger: the overridable pointer and selection callbacks; the EventSystem calls OnSelect and OnDeselect, a host calls the pointer ones.
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
        }
    }
}
