// Stand-in for SplineMesh's example sower: the scripts only read which prefab it places along a spline; it places nothing.
using UnityEngine;

namespace SplineMesh
{
    public class ExampleSower : MonoBehaviour
    {
        public GameObject prefab;
    }
}
