// Stand-in for Post Processing v2's volume: it holds the profile whose effect settings the scripts change; it blends nothing.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile;
    }
}
