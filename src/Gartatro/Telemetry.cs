/*
 * Asset holding telemetry for display: thrust split into two 2D planes, and averaged floor
 * distance and efficiency. Each averaged value keeps its own 50-slot ring buffer and write index.
 * A new average is only published after every 50th sample.
 */
using System.Linq;
using Gaia;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Rendering;

namespace Gartatro
{
    [CreateAssetMenu(fileName = "telemetry", menuName = "engine/telemetry", order = 0)]
    public class Telemetry : ScriptableObject
    {
        public Vector2 thrustXZ;
        public Vector2 thrustYZ;
        public float efficiency;
        public bool inAir;
        public float floorDistance;

        private float[] _meanFloorDistance = new float[50];
        private float[] _meanEfficiency = new float[50];
        private int _floorDistanceIdx;
        private int _efficiencyIdx;
        
        public void SetThrust(Vector3 thrust)
        {
            // Top view takes x and z, and side view takes z and y.
            thrustXZ.x = thrust.x;
            thrustXZ.y = thrust.z;
            thrustYZ.x = thrust.z;
            thrustYZ.y = thrust.y;
        }

        /// <summary>
        /// The published value only changes when the index wraps to zero. For example, after
        /// samples 1 through 49 it keeps its old value, and the 50th sample publishes the mean of
        /// all 50.
        /// </summary>
        public void UpdateValue(ref float[] meanValues, ref int valueIndex, float currentValue, ref float outputValue)
        {
            meanValues[valueIndex++] = currentValue;
            valueIndex = valueIndex % meanValues.Length;
            if (valueIndex == 0)
            {
                outputValue = meanValues.Average();
            }
        }

        public void UpdateFloorDistance(float curFloorDistance)
        {
            UpdateValue(ref _meanFloorDistance, ref _floorDistanceIdx, curFloorDistance, ref floorDistance);
        }

        public void UpdateEfficiency(float curEfficiency)
        {
            UpdateValue(ref _meanEfficiency, ref _efficiencyIdx, curEfficiency, ref efficiency);
        }
    }
}
