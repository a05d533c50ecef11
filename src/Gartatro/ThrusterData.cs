/*
 * Asset that turns a power input into thrust, applying the overdrive multiplier and an air or
 * floor efficiency.
 */
using UnityEngine;

namespace Gartatro
{
    [CreateAssetMenu(fileName = "thruster", menuName = "engine/thruster", order = 0)]
    public class ThrusterData : ScriptableObject
    {
        public float acceleration = 1000f;
        public float maxSpeed = 10000f;

        [Tooltip("How much more power in overdrive mode")]
        public float overdriveFactor = 1.1f;

        [Tooltip("Modifier for acceleration when in air")]
        public float airEfficiency = 0.5f;

        [Tooltip("Modifier for acceleration when on floor (0 = max range of thrust distance | 1 = near floor )")]
        public AnimationCurve floorEfficiency;

        public float Thrust { get; private set; }
        public float Efficiency { get; private set; }

        /// <summary>
        /// Example: power 1, acceleration 1000 and overdrive 1.1 give 1100. A floor efficiency of
        /// 0.8 from the curve then makes Thrust 880.
        /// </summary>
        public void CalculateThrust(float power, bool overdrive, bool inAir, float floorDistance)
        {
            var overdriveImpact = overdrive ? overdriveFactor : 1f;
            var powerThrust = power * acceleration * overdriveImpact;
            // In the air a fixed factor is used. On the floor the curve is evaluated at
            // floorDistance, and Efficiency stays readable for telemetry.
            Efficiency = inAir ? airEfficiency : floorEfficiency.Evaluate(floorDistance);
            Thrust = powerThrust * Efficiency;
        }
    }
}
