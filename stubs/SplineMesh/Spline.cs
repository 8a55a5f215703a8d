// Stand-in for SplineMesh's spline: its nodes and whether it loops; measuring and sampling the curve are not written yet.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SplineMesh
{
    public class Spline : MonoBehaviour
    {
        public List<SplineNode> nodes = new List<SplineNode>();
        public bool IsLoop;

        public float Length
        {
            get { throw new NotImplementedException("Spline length is not modelled yet."); }
        }

        public CurveSample GetSampleAtDistance(float distance)
        {
            throw new NotImplementedException("Spline sampling is not modelled yet.");
        }
    }
}
