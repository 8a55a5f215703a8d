// Stand-in for SplineMesh's curve sample: a point on the spline, in the spline's local space, and the rotation there.
using UnityEngine;

namespace SplineMesh
{
    public struct CurveSample
    {
        public readonly Vector3 location;

        public CurveSample(Vector3 location, Quaternion rotation)
        {
            this.location = location;
            Rotation = rotation;
        }

        public Quaternion Rotation { get; }
    }
}
