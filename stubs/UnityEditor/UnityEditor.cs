// Stand-in for the editor's namespace: the scripts only name it (under UNITY_EDITOR), so it is empty.
namespace UnityEditor
{
}
