// Stand-in for the engine's BaseEventData: the data handed to selection callbacks; it carries only its EventSystem.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}
