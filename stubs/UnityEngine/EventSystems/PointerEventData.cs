// Stand-in for the engine's PointerEventData: the data handed to pointer callbacks; it carries nothing of its own.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
    }
}
