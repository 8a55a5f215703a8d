// Stand-in for Post Processing v2's TAA settings: values only.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    [Serializable]
    public sealed class TemporalAntialiasing
    {
        public float jitterSpread;
        public float stationaryBlending;
        public float motionBlending;
        public float sharpness;
    }
}
