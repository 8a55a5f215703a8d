// Stand-in for Post Processing v2's SMAA settings: values only.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    [Serializable]
    public sealed class SubpixelMorphologicalAntialiasing
    {
        public enum Quality
        {
            Low,
            Medium,
            High
        }

        public Quality quality;
    }
}
