/*
 * Asset that lags a velocity and turns it into a clamped centre-of-mass offset.
 */
using UnityEngine;

namespace Gartatro
{
    [CreateAssetMenu(fileName = "massShift", menuName = "engine/massShift", order = 0)]
    public class MassShiftData : ScriptableObject
    {
        public Vector3 restrictions;
        public float drag;
        public float velocityDrag;
        public Vector3 CurrentVelocity { get; private set; }
        public Vector3 CenterOfMass { get; private set; }

        /// <summary>
        /// Example: with velocityDrag 0.1, CurrentVelocity zero and velocity (0,0,10),
        /// CurrentVelocity becomes (0,0,1).
        /// </summary>
        public void CalculateMassShift(Vector3 velocity)
        {
            var delta = velocity - CurrentVelocity;
            // When the input has nearly stopped changing, CurrentVelocity decays by drag instead
            // of chasing the input.
            if (delta.magnitude < 0.001f)
                delta = CurrentVelocity * -drag;
            else
                delta *= velocityDrag;

            CurrentVelocity += delta;

            // CurrentVelocity is added to the offset on every call, so a steady velocity keeps
            // moving it until it hits the per-axis limit in restrictions.
            var shift = CenterOfMass + CurrentVelocity;
            shift.x = Mathf.Clamp(shift.x, -restrictions.x, restrictions.x);
            shift.y = Mathf.Clamp(shift.y, -restrictions.y, restrictions.y);
            shift.z = Mathf.Clamp(shift.z, -restrictions.z, restrictions.z);
            CenterOfMass = shift;
        }
    }
}
