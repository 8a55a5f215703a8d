// Stand-in for Post Processing v2's camera layer: it holds the antialiasing mode and settings; it renders nothing.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessLayer : MonoBehaviour
    {
        public enum Antialiasing
        {
            None,
            FastApproximateAntialiasing,
            SubpixelMorphologicalAntialiasing,
            TemporalAntialiasing
        }

        public Antialiasing antialiasingMode;
        public FastApproximateAntialiasing fastApproximateAntialiasing = new FastApproximateAntialiasing();
        public SubpixelMorphologicalAntialiasing subpixelMorphologicalAntialiasing = new SubpixelMorphologicalAntialiasing();
        public TemporalAntialiasing temporalAntialiasing = new TemporalAntialiasing();
    }
}
