// Stand-in for the engine's UI Button: a Selectable the scripts only look up, make interactable and select; clicks are the host's calls to the handlers.
namespace UnityEngine.UI
{
    public class Button : Selectable
    {
    }
}
