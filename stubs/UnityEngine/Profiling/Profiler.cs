// Stand-in for the engine's profiler namespace: the game only imports it, so it holds one empty type that makes the namespace exist.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
    }
}
