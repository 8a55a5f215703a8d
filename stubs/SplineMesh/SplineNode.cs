// Stand-in for SplineMesh's spline node: a point the curve passes through.
using System;
using UnityEngine;

namespace SplineMesh
{
    [Serializable]
    public class SplineNode
    {
        public Vector3 position;

        public SplineNode(Vector3 position)
        {
            this.position = position;
        }
    }
}
