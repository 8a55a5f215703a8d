// Stand-in for the engine's MaskableGraphic: the base of Image, Text and TextMesh Pro's text; masking is not modelled.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
