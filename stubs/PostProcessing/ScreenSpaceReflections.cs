// Stand-in for Post Processing v2's screen-space reflections effect, its quality presets and their parameter: values only.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    public enum ScreenSpaceReflectionPreset
    {
        Lower,
        Low,
        Medium,
        High,
        Higher,
        Ultra,
        Overkill
    }

    [Serializable]
    public sealed class ScreenSpaceReflectionPresetParameter : ParameterOverride<ScreenSpaceReflectionPreset>
    {
    }

    public sealed class ScreenSpaceReflections : PostProcessEffectSettings
    {
        public ScreenSpaceReflectionPresetParameter preset = new ScreenSpaceReflectionPresetParameter();
    }
}
