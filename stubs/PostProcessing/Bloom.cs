// Stand-in for Post Processing v2's bloom effect: values only.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class Bloom : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }
}
