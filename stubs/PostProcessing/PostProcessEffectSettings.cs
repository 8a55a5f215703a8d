// Stand-in for Post Processing v2's effect settings base: it holds whether the effect is on; it renders nothing.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessEffectSettings : ScriptableObject
    {
        public BoolParameter enabled = new BoolParameter();
    }
}
