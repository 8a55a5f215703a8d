// Stand-in for Post Processing v2's motion blur effect: values only.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class MotionBlur : PostProcessEffectSettings
    {
        public FloatParameter shutterAngle = new FloatParameter();
    }
}
