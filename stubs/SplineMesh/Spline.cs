// Stand-in for SplineMesh's spline: the curve through its nodes, drawn as straight segments, measured and sampled by distance.
using System.Collections.Generic;
using UnityEngine;

namespace SplineMesh
{
    public class Spline : MonoBehaviour
    {
        public List<SplineNode> nodes = new List<SplineNode>();
        public bool IsLoop;

        // A loop closes with a segment from the last node back to the first.
        int SegmentCount
        {
            get { return nodes.Count < 2 ? 0 : IsLoop ? nodes.Count : nodes.Count - 1; }
        }

        Vector3 Node(int i)
        {
            return nodes[i % nodes.Count].position;
        }

        public float Length
        {
            get
            {
                float length = 0f;
                for (int i = 0; i < SegmentCount; i++) length += Vector3.Distance(Node(i), Node(i + 1));
                return length;
            }
        }

        // The point at that distance from the first node, in the spline's local space, facing along
        // the curve; distances outside 0..Length give the ends.
        public CurveSample GetSampleAtDistance(float distance)
        {
            int count = SegmentCount;
            if (count == 0) return new CurveSample(nodes.Count > 0 ? Node(0) : Vector3.zero, Quaternion.identity);
            for (int i = 0; ; i++)
            {
                float segment = Vector3.Distance(Node(i), Node(i + 1));
                if (distance <= segment || i == count - 1)
                {
                    float t = segment > 0f ? Mathf.Clamp01(distance / segment) : 0f;
                    return new CurveSample(Vector3.Lerp(Node(i), Node(i + 1), t), Quaternion.LookRotation(Node(i + 1) - Node(i)));
                }
                distance -= segment;
            }
        }
    }
}
