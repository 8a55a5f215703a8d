// Stand-in for Post Processing v2's ambient occlusion effect: values only.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class AmbientOcclusion : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }
}
