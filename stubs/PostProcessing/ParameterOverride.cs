// Stand-in for Post Processing v2's effect parameters: each holds one value.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    [Serializable]
    public class ParameterOverride<T>
    {
        public T value;
    }

    [Serializable]
    public sealed class BoolParameter : ParameterOverride<bool>
    {
    }

    [Serializable]
    public sealed class FloatParameter : ParameterOverride<float>
    {
    }
}
