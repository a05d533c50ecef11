/*
 * Samples a cubic Bezier curve into points. GetBezierCurve refills the caller's list with points
 * at t steps of 0.1, each computed by nested linear interpolation, then adds the end point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pod
{
    public static class BezierCurve
    {
        public static void GetBezierCurve(
            Vector3 p1,
            Vector3 p2,
            Vector3 p3,
            Vector3 p4,
            List<Vector3> allRopeSections)
        {
            allRopeSections.Clear();

            // The float step may not land exactly on 1, so p4 is appended after the loop to make
            // the last point exact.
            for (float t = 0f; t <= 1; t += 0.1f)
            {
                var bp = DeCasteljausAlgorithm(p1, p2, p3, p4, t);
                allRopeSections.Add(bp);
            }

            allRopeSections.Add(p4);
        }

        /// <summary>
        /// Uses three layers of lerps between neighbours; at t = 0.5 each layer takes midpoints,
        /// giving (p1 + 3p2 + 3p3 + p4) / 8.
        /// </summary>
        private static Vector3 DeCasteljausAlgorithm(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, float t)
        {
            var oneMinusT = 1f - t;
            //Layer 1

            var q1 = oneMinusT * p1 + t * p2;

            var q2 = oneMinusT * p2 + t * p3;

            var q3 = oneMinusT * p3 + t * p4;
            //Layer 2

            var r1 = oneMinusT * q1 + t * q2;

            var r2 = oneMinusT * q2 + t * q3;
            //Final interpolated position 

            return oneMinusT * r1 + t * r2;
        }
    }
}
