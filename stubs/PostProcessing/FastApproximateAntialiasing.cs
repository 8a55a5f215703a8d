// Stand-in for Post Processing v2's FXAA settings: values only.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    [Serializable]
    public sealed class FastApproximateAntialiasing
    {
        public bool fastMode;
    }
}
