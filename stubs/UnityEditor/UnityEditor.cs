// Stand-in for the editor's namespace: the scripts only name it (under UNITY_EDITOR), so it holds one empty type that makes the namespace exist.
namespace UnityEditor
{
    internal static class EditorNamespace
    {
    }
}
