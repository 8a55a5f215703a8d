// Stand-in for the engine's UIBehaviour: the MonoBehaviour base of the UI components and the EventSystem.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
